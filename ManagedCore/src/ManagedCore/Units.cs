using System.ComponentModel;
using ManagedLocale;

namespace ManagedCore
{
    /// <summary>
    /// The units the user sees. Values are kept in system units (metres, degrees Celsius) and
    /// converted for display: distances by the metric or imperial choice, temperatures by the
    /// chosen temperature unit.
    /// </summary>
    public class Units : INotifyPropertyChanged
    {
        /// <summary>
        /// A unit of one kind: a value in this unit is the value in system units times Scale plus
        /// Offset.
        /// </summary>
        public class Unit
        {
            private readonly string mAbbreviationKey;
            private readonly string mAbbreviation;
            private readonly double mScale;
            private readonly double mOffset;

            internal Unit(string abbreviationKey, string abbreviation, double scale, double offset)
            {
                mAbbreviationKey = abbreviationKey;
                mAbbreviation = abbreviation;
                mScale = scale;
                mOffset = offset;
            }

            public string Abbreviation
            {
                get { return Locale.LoadString(mAbbreviationKey, mAbbreviation); }
            }

            internal double FromSystem(double value)
            {
                return value * mScale + mOffset;
            }

            internal double ToSystem(double value)
            {
                return (value - mOffset) / mScale;
            }
        }

        public static readonly DistanceUnit DistanceMeters = new DistanceUnit("IDS_UnitsMetersAbbreviation", "m", 1);
        public static readonly DistanceUnit DistanceMilliMeter = new DistanceUnit("IDS_UNitsMilliMeterAbbreviation", "mm", 1000);
        public static readonly DistanceUnit DistanceKilometers = new DistanceUnit("IDS_UnitsKilometersAbbreviation", "km", 0.001);
        public static readonly DistanceUnit DistanceFeet = new DistanceUnit("IDS_UnitsFeetAbbreviation", "ft", 1 / 0.3048);
        public static readonly DistanceUnit DistanceInch = new DistanceUnit("IDS_UnitsInchAbbreviation", "in", 1 / 0.0254);
        public static readonly DistanceUnit DistanceMiles = new DistanceUnit("IDS_UnitsMilesAbbreviation", "mi", 1 / 1609.344);
        public static readonly Unit TemperatureCelcius = new Unit("IDS_UnitsCelciusSymbol", "\u00B0C", 1, 0);
        public static readonly Unit TemperatureFahrenheit = new Unit("IDS_UnitsFahrenheitSymbol", "\u00B0F", 1.8, 32);

        private static readonly Units mInstance = new Units();

        private UnitSystem mUnitSystem = UnitSystem.Metric;
        private Unit mTemperatureUserUnit = TemperatureCelcius;

        public event PropertyChangedEventHandler PropertyChanged;

        public static Units Instance
        {
            get { return mInstance; }
        }

        /// <summary>
        /// A change also changes the preferred metric or imperial units and the displayed distance
        /// unit, which listeners watch under those names.
        /// </summary>
        public UnitSystem UnitSystem
        {
            get { return mUnitSystem; }
            set
            {
                mUnitSystem = value;
                OnPropertyChanged("UnitSystem");
                OnPropertyChanged("PreferredMetricOrImperialUnits");
                OnPropertyChanged("DisplayUnit");
            }
        }

        public Unit TemperatureUserUnit
        {
            get { return mTemperatureUserUnit; }
            set
            {
                mTemperatureUserUnit = value;
                OnPropertyChanged("TemperatureUserUnit");
            }
        }

        public double ConvertFrom(UnitType type, Unit from, Unit to, double value)
        {
            return to.FromSystem(from.ToSystem(value));
        }

        /// <summary>
        /// A temperature in the user's temperature unit, a distance in metres or feet as the unit
        /// system says; other kinds are returned as they are.
        /// </summary>
        public double ConvertFromSystem(UnitType type, double value)
        {
            switch (type)
            {
                case UnitType.Temperature:
                    return TemperatureUserUnit.FromSystem(value);
                case UnitType.Distance:
                    return MetricOrImperialConverter(DistanceMeters).FromSystem(value);
                default:
                    return value;
            }
        }

        public double ConvertFromSystem(UnitType type, Unit to, double value)
        {
            return to.FromSystem(value);
        }

        /// <summary>
        /// The given metric unit, or under the imperial system its imperial counterpart (metres to
        /// feet, kilometres to miles, millimetres to inches).
        /// </summary>
        public Unit MetricOrImperialConverter(Unit metricUnit)
        {
            if (mUnitSystem == UnitSystem.Metric)
            {
                return metricUnit;
            }
            if (metricUnit == DistanceMeters)
            {
                return DistanceFeet;
            }
            if (metricUnit == DistanceKilometers)
            {
                return DistanceMiles;
            }
            if (metricUnit == DistanceMilliMeter)
            {
                return DistanceInch;
            }
            return metricUnit;
        }

        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }

    public class DistanceUnit : Units.Unit
    {
        internal DistanceUnit(string abbreviationKey, string abbreviation, double scale)
            : base(abbreviationKey, abbreviation, scale, 0)
        {
        }
    }
}

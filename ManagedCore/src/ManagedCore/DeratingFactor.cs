using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using ManagedLocale;

namespace ManagedCore
{
    /// <summary>
    /// Holds the fractional loss factors that multiply together into an overall derate; each factor
    /// has a MIN/MAX pair, though only Mismatch is checked against its range.
    /// </summary>
    public class DeratingFactor : IDataErrorInfo
    {
        /// <summary>
        /// Leaves every factor at 0 and PvInverters null, so the overall product computed before
        /// the factors are set comes out as 0, and a per-inverter factor as the neutral 1.
        /// </summary>
        public DeratingFactor() { }

        /// <summary>
        /// Create a new derating factor object.
        /// </summary>
        /// <param name="pvInverters">
        /// The collection of inverters in the scenario.
        /// </param>
        public DeratingFactor(ObservableCollection<PvInverter> pvInverters)
        {
            PvInverters = pvInverters;

            // Defaults all fall inside their MIN/MAX ranges; their product without inverter
            // efficiency is about 0.8175.
            DiodesAndConnections = 0.995;
            DcWiring = 0.98;
            AcWiring = 0.99;
            Soiling = 0.95;
            SystemAvailability = 0.98;
            PvModuleNameplateDcRating = 0.95;
            Mismatch = 0.98;

        }

        /// <summary>
        /// A copy with the same factors and inverters, to edit without changing this one.
        /// </summary>
        public DeratingFactor Clone()
        {
            return (DeratingFactor)MemberwiseClone();
        }

        /// <summary>
        /// A collection of the Scenario's PV inverters.
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<PvInverter> PvInverters
        {
            get { return _pvInverters; }
            set { _pvInverters = value; }
        }
        private ObservableCollection<PvInverter> _pvInverters = null;

        public const double PV_MODULE_NAMEPLATE_DC_RATING_MIN = 0.800;
        public const double PV_MODULE_NAMEPLATE_DC_RATING_MAX = 1.050;
        private double _pvModuleNameplateDcRating;
        public double PvModuleNameplateDcRating
        {
            get { return _pvModuleNameplateDcRating; }
            set { _pvModuleNameplateDcRating = value; }
        }

        public const double MISMATCH_MIN = 0.970;
        public const double MISMATCH_MAX = 0.995;
        private double _mismatch;
        /// <summary>
        /// The mismatch between production (DC) and battery power output.
        /// </summary>
        public double Mismatch
        {
            get { return _mismatch; }
            set
            {
                _mismatch = value;
            }
        }

        public const double DIODES_AND_CONNECTIONS_MIN = 0.990;
        public const double DIODES_AND_CONNECTIONS_MAX = 0.997;
        private double _diodesAndConnections;
        public double DiodesAndConnections
        {
            get { return _diodesAndConnections; }
            set { _diodesAndConnections = value; }
        }

        public const double DC_WIRING_MIN = 0.970;
        public const double DC_WIRING_MAX = 0.990;
        private double _dcWiring;
        public double DcWiring
        {
            get { return _dcWiring; }
            set { _dcWiring = value; }
        }

        public const double AC_WIRING_MIN = 0.980;
        public const double AC_WIRING_MAX = 0.993;
        private double _acWiring;
        public double AcWiring
        {
            get { return _acWiring; }
            set { _acWiring = value; }
        }

        public const double SOILING_MIN = 0.300;
        public const double SOILING_MAX = 0.995;
        private double _soiling;
        public double Soiling
        {
            get { return _soiling; }
            set { _soiling = value; }
        }

        public const double SYSTEM_AVAILABILITY_MIN = 0.000;
        public const double SYSTEM_AVAILABILITY_MAX = 0.995;
        private double _systemAvailability;
        public double SystemAvailability
        {
            get { return _systemAvailability; }
            set { _systemAvailability = value; }
        }

        /// <summary>
        /// IDataErrorInfo lookup used by binding; only "Mismatch" is validated, and every other
        /// name yields null, which binding treats as valid.
        /// </summary>
        public string this[string name]
        {
            get
            {
                string result = null;

                if (name == "Mismatch" && (Mismatch < MISMATCH_MIN || Mismatch > MISMATCH_MAX))
                {
                    result = Locale.LoadString("String229");
                }

                return result;

            }
        }

        public string Error
        {
            // Returning null means the object never reports an object-level error.
            get { return null; }
        }

        /// <summary>
        /// Compute and return the overall AC to DC derate factor for a specific inverter.
        /// </summary>
        /// <param name="inverter">
        /// An inverter from the Scenario inverters list.
        /// </param>
        /// <returns>
        /// The overall AC to DC derate factor for the inverter.  Returns 1 if the inveter
        /// is not found in the inverters list.
        /// </returns>
        public double ComputeAcToDcDerateFactorForInverter(PvInverter inverter)
        {
            // Contains uses reference or Equals equality, so an equal but separate inverter
            // instance gets the neutral factor 1 instead of a derate.
            if (PvInverters == null || !PvInverters.Contains(inverter))
            {
                return 1;
            }
            else
            {
                // EtaWeightedEff is a percentage, so dividing by 100 turns it into a fraction; for
                // example 96 gives 0.96, and with the default factors the result is about 0.785.
                return Mismatch                                                         // Mismatch between production (DC) and battery power output
                        * PvInverters[PvInverters.IndexOf(inverter)].Definition.EtaWeightedEff.Value  / 100          // c3: Inverter efficiency
                        * PvModuleNameplateDcRating                                     // c4: PV Module nameplate DC rating
                        * DiodesAndConnections                                          // c5: Diodes and connections
                        * DcWiring                                                      // c6: DC Wiring
                        * Soiling                                                       // c7: Soiling
                        * AcWiring                                                      // c8: AC wiring
                        * SystemAvailability;                                           // c9: System availability
            }
        }

        /// <summary>
        /// Same product as the per-inverter factor but with the mean efficiency of all inverters,
        /// so the displayed value can differ from every individual inverter's factor.
        /// </summary>
        public double ComputeOverallDisplayedAcToDcDerateFactor()
        {
            return Mismatch                                                      // Mismatch between production (DC) and battery power output
                    * ComputeInverterEfficencyAverage()                          //  Inverter efficiency
                    * PvModuleNameplateDcRating                                  // c4: PV Module nameplate DC rating
                    * DiodesAndConnections                                          // c5: Diodes and connections
                    * DcWiring                                                      // c6: DC Wiring
                    * Soiling                                                       // c7: Soiling
                    * AcWiring                                                      // c8: AC wiring
                    * SystemAvailability;                                           // c9: System availability
        }

        /// <summary>
        /// Returns a fraction in (0, 1]-style units; null, empty or non-positive averages fall back
        /// to 1 so the overall product is never zeroed by missing inverters.
        /// </summary>
        public double ComputeInverterEfficencyAverage()
        {
            if (PvInverters == null)
            {
                return 1;
            }

            if (PvInverters.Count <= 0)
            {
                return 1;                                                       
            }

            // Each efficiency is converted from percent before averaging; for example 95 and 97
            // average to 0.96.
            double average = PvInverters.Average(a => a.Definition.EtaWeightedEff.Value / 100);

            // A zero or negative mean would zero or flip the derate product, so it is replaced by
            // the neutral factor 1.
            if (average <= 0)
            {
                average = 1;
            }

            return average;
        }
    }
}

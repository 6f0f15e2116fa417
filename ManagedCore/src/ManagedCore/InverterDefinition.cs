/*
 * Holds one inverter's parameters as string slots indexed by the Field enum, and exposes them as
 * typed EquipmentData values through the base GetValue and SetValue. Each slot also has default
 * text and header metadata (label, unit and a flag) built in InitHeaderFields from mDefaultValues.
 * InverterDatabase fills these objects by parsing database lines whose column order must follow
 * Field. The EuroEta weighted efficiency is the only value with a read-time fallback.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace ManagedCore
{
    /// <summary>
    /// This class holds the parameters for an inverter.
    /// </summary>
    [Serializable]
    public class InverterDefinition : Equipment, PvEngineInterface.IPvInverterDef
    {
        #region Constructors

        public InverterDefinition()
        {
            // Entries are positional and must follow Field order one for one (15 entries for 15
            // fields); InitHeaderFields indexes this array by Field, so adding a field means
            // adding an entry at the same position.
            mDefaultValues = new[]
                              {
                                  string.Empty,     // Model
                                  string.Empty,     // Manufacturer
                                  string.Empty,     // MaxDcInputPower
                                  string.Empty,     // NominalPowerDc
                                  string.Empty,     // MaxDcVoltage
                                  string.Empty,     // MinOperatingVoltage
                                  string.Empty,     // MaxOperatingVoltage
                                  string.Empty,     // MaxCurrentDc
                                  string.Empty,     // MaxPowerAc
                                  string.Empty,     // NominalPowerAC
                                  string.Empty,     // MaxEfficiency
                                  StringTable.Get(2840),     // EuroEtaWeightedEfficiency
                                  StringTable.Get(2840),     // CecWeightedEfficieny
                                  StringTable.Get(2852),     // NumberOfInputsDc
                                  string.Empty,     // NumberOfMppTrackers
                              };
        }

        #endregion

        #region Inherited

        /// <summary>
        /// Reports 15, the size InverterDatabase checks its database line against.
        /// </summary>
        [XmlIgnore]
        public override int NumberFields { get { return (int)Field.N_FIELDS; } }

        /// <summary>
        /// Tells the base class which slot holds the manufacturer text.
        /// </summary>
        public override int ManufacturerIndex { get { return (int)Field.Manufacturer; } }
        /// <summary>
        /// Reads and writes slot MaxCurrentDc; the header gives its unit as A.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> MaxCurrentDC
        {
            get
            {
                return GetValue((int)Field.MaxCurrentDc);
            }
            set
            {
                SetValue(value, (int)Field.MaxCurrentDc);
            }
        }

        /// <summary>
        /// Despite the name, this maps to the MaxDcInputPower slot, in W.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> MaxPowerDC
        {
            get
            {

                return GetValue((int)Field.MaxDcInputPower);
            }
            set
            {
                SetValue(value, (int)Field.MaxDcInputPower);
            }
        }

        /// <summary>
        /// Stored as a double like every other numeric slot; its default text comes from the string
        /// table rather than being empty.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> NumberOfInputsDc
        {
            get
            {
                return GetValue((int)Field.NumberOfInputsDc);
            }
            set
            {
                SetValue(value, (int)Field.NumberOfInputsDc);
            }
        }

        /// <summary>
        /// Maps to the NumberOfMppTrackers slot, which has no unit and an empty default.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> MppTracker
        {
            get
            {
                return GetValue((int)Field.NumberOfMppTrackers);
            }
            set
            {
                SetValue(value, (int)Field.NumberOfMppTrackers);
            }
        }

        /// <summary>
        /// Maps to MaxEfficiency, a percentage according to its header.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> MaximumEff
        {
            get
            {
                return GetValue((int)Field.MaxEfficiency);
            }
            set
            {
                SetValue(value, (int)Field.MaxEfficiency);
            }
        }

        /// <summary>
        /// Exposes the base dictionary that InitHeaderFields fills, keyed by the int value of each
        /// Field member.
        /// </summary>
        [XmlIgnore]
        public override Dictionary<int, EquipmentFieldInfo> HeaderFields { get { return mHeaderFields; } }

        #endregion

        #region Fields

        /// <summary>
        /// The order of equipment in the database and in the dictionary
        /// </summary>
        public enum Field
        {
            /// <summary>
            /// Numeric values are indexes into mDataFields, mHeaderFields and mDefaultValues, and
            /// follow the column order of the database line. Reordering members changes which
            /// column feeds which property.
            /// </summary>
            Model = 0,
            Manufacturer,
            MaxDcInputPower,
            NominalPowerDc,
            MaxDcVoltage,
            MinOperatingVoltage,
            MaxOperatingVoltage,
            MaxCurrentDc,
            MaxPowerAc,
            NominalPowerAc,
            MaxEfficiency,
            EuroEtaWeightedEfficiency,
            CecWeightedEfficieny,
            NumberOfInputsDc,
            NumberOfMppTrackers,
            N_FIELDS, // This is always the last item in the enum - it's used to size the data arrays.
        }

        #endregion

        #region Properties

        /// <summary>
        /// Reading maps both null and empty to an empty string, so callers and the manufacturer
        /// dictionary never get null; writing stores the value as given, null included.
        /// </summary>
        public override string Manufacturer
        {
            get
            {
                string manufacturer = mDataFields[(int)Field.Manufacturer];
                return (string.IsNullOrEmpty(manufacturer) == true) ? string.Empty : manufacturer;
            }
            set
            {
                mDataFields[(int)Field.Manufacturer] = value;
            }
        }

        /// <summary>
        /// Same null-to-empty rule as Manufacturer, which keeps the model sort in InverterDatabase
        /// free of null receivers.
        /// </summary>
        public override string Model
        {
            get
            {
                string name = mDataFields[(int)Field.Model];
                return (string.IsNullOrEmpty(name) == true) ? string.Empty : name;
            }
            set
            {
                mDataFields[(int)Field.Model] = value;
            }
        }

        /// <summary>
        /// The rating returned here is the NominalPowerDc slot, not the AC nominal power.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> PowerRating
        {
            get
            {
                return GetValue((int)Field.NominalPowerDc);
            }
            set
            {
                SetValue(value, (int)Field.NominalPowerDc);
            }
        }

        /// <summary>
        /// Maps to MaxDcVoltage, the absolute DC voltage limit, which is separate from the
        /// operating window in MinInputV and MaxInputV.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> MaxVoltDC
        {
            get
            {
                return GetValue((int)Field.MaxDcVoltage);
            }
            set
            {
                SetValue(value, (int)Field.MaxDcVoltage);
            }
        }

        /// <summary>
        /// Lower end of the operating voltage window (MinOperatingVoltage slot, V).
        /// </summary>
        public PvEngineInterface.EquipmentData<double> MinInputV
        {
            get
            {
                return GetValue((int)Field.MinOperatingVoltage);
            }
            set
            {
                SetValue(value, (int)Field.MinOperatingVoltage);
            }
        }

        /// <summary>
        /// Upper end of the operating voltage window (MaxOperatingVoltage slot, V).
        /// </summary>
        public PvEngineInterface.EquipmentData<double> MaxInputV
        {
            get
            {
                return GetValue((int)Field.MaxOperatingVoltage);
            }
            set
            {
                SetValue(value, (int)Field.MaxOperatingVoltage);
            }
        }

        /// <summary>
        /// AC maximum power in W, kept apart from NominalPowerAc in the next slot.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> MaxPowerAC
        {
            get
            {
                return GetValue((int)Field.MaxPowerAc);
            }
            set
            {
                SetValue(value, (int)Field.MaxPowerAc);
            }
        }

        /// <summary>
        /// Its header entry is the only one here besides CecWeightedEfficieny whose boolean flag is
        /// false.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> NominalPowerAc
        {
            get
            {
                return GetValue((int)Field.NominalPowerAc);
            }
            set
            {
                SetValue(value, (int)Field.NominalPowerAc);
            }
        }
        /// <summary>
        /// A stored zero counts as unspecified: the header default is parsed with invariant culture
        /// so a decimal point works under any locale, and the value is marked DefaultData.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> EtaWeightedEff
        {
            // If the stored value reads back as 0, the getter returns the parsed default from the
            // header and tags it as default data. Any nonzero stored value is returned unchanged
            // with whatever type GetValue gave it.
            get
            {
                int index = (int)Field.EuroEtaWeightedEfficiency;
                PvEngineInterface.EquipmentData<double> result = GetValue(index);
                // An exact comparison: only a value of exactly 0 triggers the fallback, while tiny
                // nonzero values do not.
                if (result.Value == 0)
                {
                    // If we didn't get a valid value, we will default to the header's defualt value.
                    result.Value = Convert.ToDouble(mHeaderFields[index].DefaultValue, CultureInfo.InvariantCulture.NumberFormat);
                    result.Type = PvEngineInterface.EquipmentData<double>.DataType.DefaultData;
                }
                return result;
            }
            set
            {
                SetValue(value, (int)Field.EuroEtaWeightedEfficiency);
            }
        }

        /// <summary>
        /// No fallback here, although this slot has the same default text as the EuroEta field; a
        /// stored 0 is returned as 0.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> CecWeightedEff
        {
            get
            {
                return GetValue((int)Field.CecWeightedEfficieny);
            }
            set
            {
                SetValue(value, (int)Field.CecWeightedEfficieny);
            }
        }

        #endregion

        #region EquipmentValue Definitions

        /// <summary>
        /// Fills one header entry per Field member, each with a string-table label, a unit, a flag
        /// and the matching default from mDefaultValues. mDefaultValues must already be assigned
        /// when this runs.
        /// </summary>
        protected override void InitHeaderFields()
        {     
            mHeaderFields[(int)Field.Model] = new EquipmentFieldInfo(StringTable.Get(920), string.Empty, true, mDefaultValues[(int)Field.Model]);
            mHeaderFields[(int)Field.Manufacturer] = new EquipmentFieldInfo(StringTable.Get(984),
                                                                            string.Empty, true,
                                                                            mDefaultValues[(int)Field.Manufacturer]);

            
            mHeaderFields[(int)Field.MaxDcInputPower] = new EquipmentFieldInfo(StringTable.Get(2858), "W", true, mDefaultValues[(int)Field.MaxDcInputPower]);
            mHeaderFields[(int)Field.NominalPowerDc] = new EquipmentFieldInfo(
                StringTable.Get(2998), "W", true, mDefaultValues[(int)Field.NominalPowerDc]);
            mHeaderFields[(int)Field.MaxDcVoltage] = new EquipmentFieldInfo(
                StringTable.Get(3080), "V", true, mDefaultValues[(int)Field.MaxDcVoltage]);
            mHeaderFields[(int)Field.MinOperatingVoltage] = new EquipmentFieldInfo(StringTable.Get(3158),"V", true, mDefaultValues[(int)Field.MinOperatingVoltage]);
            mHeaderFields[(int)Field.MaxOperatingVoltage] = new EquipmentFieldInfo(
                StringTable.Get(3250), "V", true, mDefaultValues[(int)Field.MaxOperatingVoltage]);
            mHeaderFields[(int)Field.MaxCurrentDc] = new EquipmentFieldInfo(
                StringTable.Get(3342), "A", true, mDefaultValues[(int)Field.MaxCurrentDc]);
            mHeaderFields[(int)Field.MaxPowerAc] = new EquipmentFieldInfo(
                StringTable.Get(3420), "W", true, mDefaultValues[(int)Field.MaxPowerAc]);
            // The flag is false here, unlike the neighbouring power fields.
            mHeaderFields[(int)Field.NominalPowerAc] = new EquipmentFieldInfo(
                StringTable.Get(3494), "W", false, mDefaultValues[(int)Field.NominalPowerAc]);
            mHeaderFields[(int)Field.MaxEfficiency] = new EquipmentFieldInfo(
                StringTable.Get(3576), "%", true, mDefaultValues[(int)Field.MaxEfficiency]);
            mHeaderFields[(int)Field.EuroEtaWeightedEfficiency] = new EquipmentFieldInfo(StringTable.Get(3656), "%", true, mDefaultValues[(int)Field.EuroEtaWeightedEfficiency]);
            // This entry alone has no label and no unit, besides a false flag.
            mHeaderFields[(int)Field.CecWeightedEfficieny] = new EquipmentFieldInfo(
                string.Empty, string.Empty, false, mDefaultValues[(int)Field.CecWeightedEfficieny]);
            mHeaderFields[(int)Field.NumberOfInputsDc] = new EquipmentFieldInfo(
                StringTable.Get(3760), string.Empty, true, mDefaultValues[(int)Field.NumberOfInputsDc]);
            mHeaderFields[(int)Field.NumberOfMppTrackers] = new EquipmentFieldInfo(
                StringTable.Get(3846), string.Empty, true, mDefaultValues[(int)Field.NumberOfMppTrackers]);
        }

        /// <summary>
        /// Per-instance default text for each slot, indexed by Field and passed into the header
        /// entries.
        /// </summary>
        private readonly string[] mDefaultValues;
        #endregion
    }
}

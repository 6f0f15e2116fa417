/*
 * Holds one PV module's parameters as string slots indexed by the Field enum and exposes them as
 * EquipmentData values through the base GetValue and SetValue. Some properties convert units on
 * the way through: lengths are stored in mm but exposed in m. The open-circuit voltage temperature
 * coefficient is stored as a percentage but can also be read or written in volts using the current
 * Voc. InitHeaderFields pairs each slot with a label, a unit, a flag and its default from
 * mDefaultValues.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ManagedCore
{
    /// <summary>
    /// This class holds the parameters for a module.
    /// </summary>
    [Serializable]
    public class ModuleDefinition : Equipment, PvEngineInterface.IPvModuleDef
    {
        #region Constructors

        public ModuleDefinition()
        {
            // Positional defaults that must match Field order one for one (17 entries for 17
            // fields); the comments name older field labels, but position decides which slot each
            // applies to.
            mDefaultValues = new[]
                {
                    string.Empty,             // Model
                    string.Empty,             // Manufacturer
                    StringTable.Get(846),     // Pmpp
                    string.Empty,             // Vmpp
                    string.Empty,             // Impp
                    string.Empty,             // Voc
                    string.Empty,             // Isc
                    StringTable.Get(860),     // MaxSystemVoltage
                    StringTable.Get(876),     // MaxSystemCurrent
                    string.Empty,             // PmppTolerance
                    string.Empty,             // PmppToleranceNeg
                    StringTable.Get(888),     // GammaPmpp
                    string.Empty,             // BetaVoc
                    string.Empty,             // Length
                    string.Empty,             // Width
                    StringTable.Get(900),     // ModuleDepth
                    StringTable.Get(912),     // NOCT
                };
        }

        #endregion

        #region Inherited

        [XmlIgnore]
        public override int NumberFields { get { return (int) Field.N_FIELDS; } }

        public override int ManufacturerIndex { get { return (int) Field.Manufacturer; } }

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
            /// The member order is the database column order and the index into every per-field
            /// array; N_FIELDS (17) is what ModuleDatabase checks against.
            /// </summary>
            Model = 0,
            Manufacturer,
            Pmpp,
            Vmpp,
            Impp,
            Voc,
            Isc,
            MaxSystemVoltage,
            MaxSystemCurrent,
            PmppToleranceHighPercent,
            PmppToleranceLowPercent,
            GammaPmppPercent,
            BetaVocPercent,
            Length,
            Width,
            Depth,
            Noct,
            N_FIELDS, // This is always the last item in the enum - it's used to size the data arrays.
        }

        #endregion

        #region Properties

        /// <summary>
        /// Reading returns an empty string for null or empty, so this value is always usable as a
        /// dictionary key; writing stores the value unchanged.
        /// </summary>
        public override string Manufacturer
        {
            get
            {
                string manufacturer = mDataFields[(int) Field.Manufacturer];
                return (string.IsNullOrEmpty(manufacturer) == true) ? string.Empty : manufacturer;
            }
            set
            {
                mDataFields[(int) Field.Manufacturer] = value;
            }
        }

        /// <summary>
        /// Same null-to-empty rule, so sorting by model never hits a null string.
        /// </summary>
        public override string Model
        {
            get
            {
                string name = mDataFields[(int) Field.Model];
                return (string.IsNullOrEmpty(name) == true) ? string.Empty : name;
            }
            set
            {
                mDataFields[(int) Field.Model] = value;
            }
        }
        /// <summary>
        /// Maps to the Pmpp slot in W, the one power slot here with a string-table default.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> ModulePowerWattPeak
        {
            get
            {
                return GetValue((int)Field.Pmpp);
            }
            set
            {
                SetValue(value, (int)Field.Pmpp);
            }
        }

        /// <summary>
        /// Maps to Vmpp, the voltage at maximum power, in V.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> ModuleMaxPowerVolt
        {
            get
            {
                return GetValue((int)Field.Vmpp);
            }
            set
            {
                SetValue(value, (int)Field.Vmpp);
            }
        }

        /// <summary>
        /// Maps to Impp, the current at maximum power, in A.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> ModuleMaxPowerCurrent
        {
            get
            {
                return GetValue((int)Field.Impp);
            }
            set
            {
                SetValue(value, (int)Field.Impp);
            }
        }

        /// <summary>
        /// Maps to Voc in V; OpenCircuitVoltTemp reads this value to convert between % and volts.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> OpenCircuitVolt
        {
            get
            {
                return GetValue((int)Field.Voc);
            }
            set
            {
                SetValue(value, (int)Field.Voc);
            }
        }

        /// <summary>
        /// Maps to Isc, the short-circuit current, in A.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> ShortCircuitCurrent
        {
            get
            {
                return GetValue((int)Field.Isc);
            }
            set
            {
                SetValue(value, (int)Field.Isc);
            }
        }

        /// <summary>
        /// Maps to MaxSystemVoltage, whose header flag is false.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> MaxSysVolt
        {
            get
            {
                return GetValue((int)Field.MaxSystemVoltage);
            }
            set
            {
                SetValue(value, (int)Field.MaxSystemVoltage);
            }
        }

        /// <summary>
        /// Maps to MaxSystemCurrent, which also has a false header flag.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> MaxSysCurrent
        {
            get
            {
                return GetValue((int)Field.MaxSystemCurrent);
            }
            set
            {
                SetValue(value, (int)Field.MaxSystemCurrent);
            }
        }

        /// <summary>
        /// Maps to PmppToleranceHighPercent, in %.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> ModulePowerToleranceUpper
        {
            get
            {
                return GetValue((int)Field.PmppToleranceHighPercent);
            }
            set
            {
                SetValue(value, (int)Field.PmppToleranceHighPercent);
            }
        }

        /// <summary>
        /// Maps to PmppToleranceLowPercent, in %.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> ModulePowerToleranceLower
        {
            get
            {
                return GetValue((int)Field.PmppToleranceLowPercent);
            }
            set
            {
                SetValue(value, (int)Field.PmppToleranceLowPercent);
            }
        }

        /// <summary>
        /// Maps to GammaPmppPercent, in %/C according to its header.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> MaxPowerTempCoef
        {
            get
            {
                return GetValue((int)Field.GammaPmppPercent);
            }
            set
            {
                SetValue(value, (int)Field.GammaPmppPercent);
            }
        }

        /// <summary>
        /// Reads and writes the raw BetaVocPercent slot in %/C with no conversion;
        /// OpenCircuitVoltTemp shares this slot.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> TemperatureCoefficientOpenCircuitVoltage
        {
            get
            {
                return GetValue((int)Field.BetaVocPercent);
            }

            set
            {
                SetValue(value, (int)Field.BetaVocPercent);
            }
        }

        /// <summary>
        /// A volts-per-degree view of the same BetaVocPercent slot, so writing through either
        /// property changes both.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> OpenCircuitVoltTemp
        {
            get
            {
                PvEngineInterface.EquipmentData<double> result = GetValue((int)Field.BetaVocPercent);
                // Converts % to volts using the current Voc: with beta -0.3 and Voc 40, -0.3 / 100
                // * 40 gives -0.12.
                result.Value = (result.Value / 100) * OpenCircuitVolt;
                return result;
            }
            set
            {
                //We do not store this field directly- it is a calculated quantity. (The stored value is in %, not Volts)
                value.Value = (value.Value * 100) / (double)OpenCircuitVolt;
                SetValue(value, (int)Field.BetaVocPercent);
            }
        }

        /// <summary>
        /// Not backed by any slot: the getter always returns a new value of 0, and the setter
        /// discards its input.
        /// </summary>
        [XmlIgnore]
        public PvEngineInterface.EquipmentData<double> InstallationHeight
        {
            get
            {
                return new PvEngineInterface.EquipmentData<double>(0);
            }
            set
            {
            }
        }
        /// <summary>
        /// Stored in mm as the header unit says, exposed in m: a stored 1650 reads back as 1.65,
        /// and writing 1.65 stores 1650.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> ModuleLength
        {
            get
            {
                PvEngineInterface.EquipmentData<double> result = GetValue((int)Field.Length);
                result.Value = result.Value / 1000;	// mm to m
                return result;
            }
            set
            {
                value.Value = value.Value * 1000;	// m to mm
                SetValue(value, (int)Field.Length);
            }
        }

        /// <summary>
        /// Same mm-to-m conversion as ModuleLength, applied to the Width slot.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> ModuleWidth
        {
            get
            {
                PvEngineInterface.EquipmentData<double> result = GetValue((int)Field.Width);
                result.Value = result.Value / 1000;	// mm to m
                return result;
            }
            set
            {
                value.Value = value.Value * 1000;	// m to mm
                SetValue(value, (int)Field.Width);
            }
        }

        /// <summary>
        /// Exposed as height, but it reads and writes the Depth slot with the same mm-to-m
        /// conversion.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> ModuleHeight
        {
            get
            {
                PvEngineInterface.EquipmentData<double> result = GetValue((int)Field.Depth);
                result.Value = result.Value / 1000;	// mm to m
                return result;
            }
            set
            {
                value.Value = value.Value * 1000;	// m to mm
                SetValue(value, (int)Field.Depth);
            }
        }

        /// <summary>
        /// Passed through without conversion; its header carries no unit.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> NominalOperCellTemp
        {
            get
            {
                return GetValue((int)Field.Noct);   // C
            }
            set
            {
                SetValue(value, (int)Field.Noct);
            }
        }

        #endregion

        #region EquipmentValue Definitions

        /// <summary>
        /// Builds one header entry per Field member from a string-table label, a unit, a flag and
        /// the default at the same index in mDefaultValues. mDefaultValues must be assigned before
        /// this runs.
        /// </summary>
        protected override void InitHeaderFields()
        {            
            mHeaderFields[(int) Field.Model] = new EquipmentFieldInfo(StringTable.Get(920), string.Empty, true, mDefaultValues[(int) Field.Model]);
            mHeaderFields[(int) Field.Manufacturer] =
                new EquipmentFieldInfo(StringTable.Get(984), string.Empty, true, mDefaultValues[(int) Field.Manufacturer]);
            mHeaderFields[(int) Field.Pmpp] = new EquipmentFieldInfo(StringTable.Get(1062), "W", true, mDefaultValues[(int) Field.Pmpp]);
            mHeaderFields[(int) Field.Vmpp] = new EquipmentFieldInfo(StringTable.Get(1208), "V", true, mDefaultValues[(int) Field.Vmpp]);
            mHeaderFields[(int) Field.Impp] = new EquipmentFieldInfo(StringTable.Get(1352), "A", true, mDefaultValues[(int) Field.Impp]);
            mHeaderFields[(int) Field.Voc] = new EquipmentFieldInfo(StringTable.Get(1496), "V", true, mDefaultValues[(int) Field.Voc]);
            mHeaderFields[(int) Field.Isc] = new EquipmentFieldInfo(StringTable.Get(1586), "A", true, mDefaultValues[(int) Field.Isc]);
            // The two system-limit entries are the only ones here with a false flag.
            mHeaderFields[(int) Field.MaxSystemVoltage] =
                new EquipmentFieldInfo(StringTable.Get(1678), "V", false, mDefaultValues[(int) Field.MaxSystemVoltage]);
            mHeaderFields[(int) Field.MaxSystemCurrent] =
                new EquipmentFieldInfo(StringTable.Get(1764), "A", false, mDefaultValues[(int) Field.MaxSystemCurrent]);
            mHeaderFields[(int) Field.PmppToleranceHighPercent] =
                new EquipmentFieldInfo(StringTable.Get(1850), "%", true, mDefaultValues[(int) Field.PmppToleranceHighPercent]);
            mHeaderFields[(int) Field.PmppToleranceLowPercent] =
                new EquipmentFieldInfo(StringTable.Get(2020), "%", true, mDefaultValues[(int) Field.PmppToleranceLowPercent]);
            // Both temperature coefficients carry the unit %/C, which is why OpenCircuitVoltTemp
            // divides by 100.
            mHeaderFields[(int) Field.GammaPmppPercent] =
                new EquipmentFieldInfo(StringTable.Get(2112), "%/C", true, mDefaultValues[(int) Field.GammaPmppPercent]);
            mHeaderFields[(int) Field.BetaVocPercent] =
                new EquipmentFieldInfo(StringTable.Get(2332), "%/C", true, mDefaultValues[(int)Field.BetaVocPercent]);
            // The three dimension headers say mm, matching the stored scale that ModuleLength,
            // ModuleWidth and ModuleHeight convert from.
            mHeaderFields[(int) Field.Length] = new EquipmentFieldInfo(StringTable.Get(2466), "mm", true, mDefaultValues[(int) Field.Length]);
            mHeaderFields[(int) Field.Width] = new EquipmentFieldInfo(StringTable.Get(2600), "mm", true, mDefaultValues[(int) Field.Width]);
            mHeaderFields[(int) Field.Depth] = new EquipmentFieldInfo(StringTable.Get(2664), "mm", true, mDefaultValues[(int) Field.Depth]);
            mHeaderFields[(int) Field.Noct] =
                new EquipmentFieldInfo(StringTable.Get(2728), string.Empty, true, mDefaultValues[(int) Field.Noct]);
        }

        /// <summary>
        /// Default text for each slot, indexed by Field and used only to build the header entries.
        /// </summary>
        private readonly string[] mDefaultValues;
        #endregion
    }
}

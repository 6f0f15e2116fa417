using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace ManagedCore
{
    /// <summary>
    /// Base of the module and inverter definitions: one record of the equipment catalogue, held as
    /// the text fields of its database line (indexed by the derived class's Field enum) with a
    /// header entry (label, unit, required, default) for each field.
    /// </summary>
    [Serializable]
    public abstract class Equipment
    {
        /// <summary>
        /// The placeholder manufacturer name that is shown as a localized word.
        /// </summary>
        public const string ARBITRARY_OPTION_NAME = "Arbitrary";

        public enum EquipmentType
        {
            Module,
            Inverter
        }

        /// <summary>
        /// Database: a record of the catalogue; Custom: a record the user made and saved to a file.
        /// </summary>
        public enum EquipmentSource
        {
            Database,
            Custom
        }

        protected string[] mDataFields;
        private Dictionary<int, EquipmentFieldInfo> mHeaderFieldsTable;

        protected Equipment()
        {
            mDataFields = new string[NumberFields];
        }

        [XmlIgnore]
        public abstract int NumberFields { get; }

        public abstract int ManufacturerIndex { get; }

        [XmlIgnore]
        public abstract Dictionary<int, EquipmentFieldInfo> HeaderFields { get; }

        public abstract string Manufacturer { get; set; }

        public abstract string Model { get; set; }

        /// <summary>
        /// The header entries are made on first use, once the derived constructor has set the
        /// defaults that InitHeaderFields reads.
        /// </summary>
        protected Dictionary<int, EquipmentFieldInfo> mHeaderFields
        {
            get
            {
                if (mHeaderFieldsTable == null)
                {
                    mHeaderFieldsTable = new Dictionary<int, EquipmentFieldInfo>();
                    InitHeaderFields();
                }
                return mHeaderFieldsTable;
            }
        }

        public string[] DataFields
        {
            get { return mDataFields; }
            set { mDataFields = value; }
        }

        public string Notes { get; set; }

        public EquipmentSource Source { get; set; }

        /// <summary>
        /// The file a custom record was saved to.
        /// </summary>
        public string EquipmentPath { get; set; }

        protected abstract void InitHeaderFields();

        /// <summary>
        /// The field as a number (invariant culture). An empty or unreadable field gives zero
        /// marked NoData.
        /// </summary>
        public PvEngineInterface.EquipmentData<double> GetValue(int index)
        {
            double value;
            if (double.TryParse(mDataFields[index], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return new PvEngineInterface.EquipmentData<double>(value, PvEngineInterface.EquipmentData<double>.DataType.Data);
            }
            return new PvEngineInterface.EquipmentData<double>(0, PvEngineInterface.EquipmentData<double>.DataType.NoData);
        }

        /// <summary>
        /// Stores the value as invariant text; a value marked NoData leaves the field empty, so a
        /// record read back from XML keeps its empty fields.
        /// </summary>
        public void SetValue(PvEngineInterface.EquipmentData<double> value, int index)
        {
            mDataFields[index] = value.Type == PvEngineInterface.EquipmentData<double>.DataType.NoData
                ? string.Empty
                : value.Value.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads a ';'-separated database line (see EquipmentDbLineBuilder) into the fields.
        /// </summary>
        public void ParseDbLine(string line)
        {
            mDataFields = line.Split(';');
        }

        /// <summary>
        /// Gives each empty field its header's default value.
        /// </summary>
        public void AdjustParameters()
        {
            for (int i = 0; i < NumberFields; i++)
            {
                if (string.IsNullOrEmpty(mDataFields[i]))
                {
                    mDataFields[i] = HeaderFields[i].DefaultValue;
                }
            }
        }

        /// <summary>
        /// True when a required field is empty and its header has no default to stand in.
        /// </summary>
        public bool DataIncomplete()
        {
            for (int i = 0; i < NumberFields; i++)
            {
                EquipmentFieldInfo header = HeaderFields[i];
                if (header.Required && string.IsNullOrEmpty(mDataFields[i]) && string.IsNullOrEmpty(header.DefaultValue))
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Describes one equipment field: its label, unit, whether a record needs it, and the default
    /// that stands in when the record leaves it empty.
    /// </summary>
    public class EquipmentFieldInfo
    {
        public EquipmentFieldInfo(string label, string unit, bool required, string defaultValue)
        {
            Label = label;
            Unit = unit;
            Required = required;
            DefaultValue = defaultValue;
        }

        public string Label { get; private set; }

        public string Unit { get; private set; }

        public bool Required { get; private set; }

        public string DefaultValue { get; private set; }
    }
}

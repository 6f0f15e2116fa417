/*
 * Loads PV module records from a database file into one shared instance, keyed by manufacturer,
 * with each group sorted by model. The flow mirrors the inverter database: check the field count,
 * open the reader, convert each ModuleData row to a semicolon-separated line and parse it into a
 * ModuleDefinition. It closes the connection in a finally block. Unlike the inverter loader, it
 * does not call AdjustParameters on parsed records.
 */
using System;
using System.Collections.Generic;
using Lanlevio.Equipment;

namespace ManagedCore
{
    public class ModuleDatabase : EquipmentDatabase
    {
        #region Constructors

        private ModuleDatabase(string filePath)
            : base()
        {
            mManufacturerDictionary.Clear();

            EquipmentModuleDatabaseReader reader = new EquipmentModuleDatabaseReader(filePath);

            // An empty ModuleData must produce exactly 17 semicolon-separated parts, the
            // ModuleDefinition field count, or loading throws before the file is opened.
            if (EquipmentDbLineBuilder.GetModuleDbLine(new ModuleData()).Split(new char[] { ';' }).Length !=
                NumberFields)
            {
                throw new Exception(StringTable.Get(2790));
            }

            if (reader.OpenConnection() == false)
            {
                // The instance is kept with mLoaded false, so Instantiate returns false now and on
                // every later call.
                return;
            }

            mLoaded = true;

            try
            {
                List<ModuleData> modules = reader.GetModules();

                foreach (ModuleData module in modules)
                {
                    // Any exception while parsing a row drops only that row; the loop continues
                    // with the next one.
                    try
                    {
                        Equipment equipment = CreateEquipment();
                        equipment.ParseDbLine(EquipmentDbLineBuilder.GetModuleDbLine(module));

                        // Manufacturer is never null here because ModuleDefinition maps null to an
                        // empty string, so such rows land in the empty-string group.
                        if (mManufacturerDictionary.ContainsKey(equipment.Manufacturer) == false)
                        {
                            mManufacturerDictionary[equipment.Manufacturer] = new List<Equipment>();
                        }

                        mManufacturerDictionary[equipment.Manufacturer].Add(equipment);
                    }
                    catch (Exception)
                    {
                    }
                }

                foreach (List<Equipment> equipmentByManufacturer in mManufacturerDictionary.Values)
                {
                    // Sorts each group by Model with string CompareTo, which is culture-sensitive;
                    // Model never returns null.
                    equipmentByManufacturer.Sort(delegate(Equipment x, Equipment y)
                                                   {
                                                   return (x.Model.CompareTo(y.Model));
                    });
                }
            }
            finally
            {
                reader.CloseConnection();
            }
        }

        #endregion

        #region Static Members

        public static ModuleDatabase Instance
        {
            get
            {
                return mInstance;
            }
        }

        /// <summary>
        /// Returns EquipmentType that this database holds - Module or Inverter.
        /// </summary>
        public override Equipment.EquipmentType EquipmentType { get { return Equipment.EquipmentType.Module; } }

        public override int NumberFields { get { return (int) ModuleDefinition.Field.N_FIELDS; } }

        /// <summary>
        /// Only the first call constructs the database and later file paths are ignored. A
        /// constructor exception leaves mInstance null, so the next call retries.
        /// </summary>
        public static bool Instantiate(string filePath)
        {
            if (mInstance == null)
            {
                mInstance = new ModuleDatabase(filePath);
            }

            return mLoaded;
        }

        #endregion

        protected override Equipment CreateEquipment()
        {
            return new ModuleDefinition();
        }

        #region ModuleDefinition

        /// <summary>
        /// Stays null until Instantiate succeeds in constructing the database.
        /// </summary>
        private static ModuleDatabase mInstance;

        /// <summary>
        /// True once the connection opened, even when every row then failed to parse.
        /// </summary>
        private static bool mLoaded;
        #endregion
    }
}

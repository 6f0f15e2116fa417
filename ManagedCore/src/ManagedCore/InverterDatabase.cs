/*
 * Loads inverter records from a database file into one shared instance, grouped by manufacturer
 * and sorted by model within each group. Instantiate must be called before Instance returns
 * anything but null. The constructor checks that the field count matches, opens the reader, and
 * turns each row into a semicolon-separated line. It parses that line into a new
 * InverterDefinition and closes the connection even if reading throws.
 */
using System;
using System.Collections.Generic;
using Lanlevio.Equipment;

namespace ManagedCore
{
    public class InverterDatabase : EquipmentDatabase
    {
        #region Constructors

        private InverterDatabase(string filePath)
            : base()
        {
            mManufacturerDictionary.Clear();

            EquipmentInverterDatabaseReader reader = new EquipmentInverterDatabaseReader(filePath);

            // Builds a line from an empty InverterData and counts its semicolon-separated parts;
            // if the builder's layout and the Field enum (15 fields) disagree, loading throws
            // before any connection is opened.
            if (EquipmentDbLineBuilder.GetInverterDbLine(new InverterData()).Split(new char[] { ';' }).Length !=
                NumberFields)
            {
                throw new Exception(StringTable.Get(2790));
            }

            if (reader.OpenConnection() == false)
            {
                // The instance still exists here but mLoaded stays false, so Instantiate reports
                // failure and later calls do not try to load again.
                return;
            }

            mLoaded = true;
            try
            {
                List<InverterData> inverters = reader.GetInverters();

                foreach (InverterData inverter in inverters)
                {
                    // A row that fails to parse is skipped silently. AdjustParameters runs after
                    // the add, so a throw there skips nothing: the record stays in its group.
                    try
                    {
                        Equipment equipment = CreateEquipment();
                        equipment.ParseDbLine(EquipmentDbLineBuilder.GetInverterDbLine(inverter));

                        // Manufacturer returns an empty string instead of null, so it is always a
                        // usable dictionary key; rows with no manufacturer share the empty-string
                        // group.
                        if (mManufacturerDictionary.ContainsKey(equipment.Manufacturer) == false)
                        {
                            mManufacturerDictionary[equipment.Manufacturer] = new List<Equipment>();
                        }

                        mManufacturerDictionary[equipment.Manufacturer].Add(equipment);
                        equipment.AdjustParameters();
                    }
                    catch (Exception)
                    {
                    }
                }

                foreach (List<Equipment> equipmentByManufacturer in mManufacturerDictionary.Values)
                {
                    // Model also maps null to an empty string, so CompareTo is never called on a
                    // null reference.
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

        public static InverterDatabase Instance
        {
            get
            {
                return mInstance;
            }
        }

        /// <summary>
        /// Returns EquipmentType that this database holds - Module or Inverter.
        /// </summary>
        public override Equipment.EquipmentType EquipmentType { get { return Equipment.EquipmentType.Inverter; } }


        public override int NumberFields { get { return (int) InverterDefinition.Field.N_FIELDS; } }

        /// <summary>
        /// Only the first call builds the database; later calls ignore filePath and return the
        /// first call's result. If the constructor throws, mInstance stays null and the next call
        /// tries again.
        /// </summary>
        public static bool Instantiate(string filePath)
        {
            if (mInstance == null)
            {
                mInstance = new InverterDatabase(filePath);
            }

            return mLoaded;
        }

        #endregion

        protected override Equipment CreateEquipment()
        {
            return new InverterDefinition();
        }

        #region InverterDefinition

        /// <summary>
        /// Set once by Instantiate and never replaced afterwards.
        /// </summary>
        private static InverterDatabase mInstance;

        /// <summary>
        /// Set to true only once the connection has opened, before any row is read, so it is true
        /// even if no rows parse.
        /// </summary>
        private static bool mLoaded;
        #endregion
    }
}

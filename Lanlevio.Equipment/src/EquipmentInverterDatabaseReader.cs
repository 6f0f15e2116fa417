using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;

namespace Lanlevio.Equipment
{
    /// <summary>
    /// Reads inverter rows joined to their manufacturer and model names, and groups them per model
    /// by data source.
    /// </summary>
    public class EquipmentInverterDatabaseReader : EquipmentDatabaseReader
    {
        public EquipmentInverterDatabaseReader(string filePath) : base(filePath)
        {
        }

        /// <summary>
        /// The outer key is ModelId. The inner key is the source name from the Equipment column,
        /// and each inner value holds that source's row unmerged.
        /// </summary>
        public Dictionary<int, Dictionary<string, InverterData>> GetEquipmentInverterMap()
        {
            return ReadInvertersWithEquipment();
        }

        public List<InverterData> GetInverters()
        {
            var equipmentInverterMap = ReadInvertersWithEquipment();
            return ConvertToList(equipmentInverterMap);
        }

        /// <summary>
        /// Models with no entries are skipped. Every other model yields exactly one merged record,
        /// built with PVXchange taking priority.
        /// </summary>
        private List<InverterData> ConvertToList(Dictionary<int, Dictionary<string, InverterData>> equipmentInverterMap)
        {
            var inverters = new List<InverterData>();
            foreach (var equipmentInverterList in equipmentInverterMap.Values)
            {
                if (equipmentInverterList.Count > 0)
                {
                    inverters.Add(GetFilteredInverter(equipmentInverterList));
                }
            }
            return inverters;
        }

        /// <summary>
        /// Merges one model's rows. PVXchange supplies MaxPowerAc and EuroEtaWeightedEfficiency.
        /// CEC 5 Parameter fills those two only where PVXchange left them null, and it supplies all
        /// the other specs. Without a CEC 5 Parameter entry, those other specs stay null. Other
        /// sources contribute only the names. An empty dictionary makes ElementAt throw.
        /// </summary>
        public static InverterData GetFilteredInverter(Dictionary<string, InverterData> equipmentInverter)
        {
            var filteredInverter = new InverterData();
            // The names come from whichever entry enumerates first. Every entry shares the same
            // Model, because rows are grouped by ModelId.
            filteredInverter.Model = equipmentInverter.Values.ElementAt(0).Model;
            filteredInverter.Manufacturer = equipmentInverter.Values.ElementAt(0).Manufacturer;

            if (equipmentInverter.Keys.Contains(DataProvider.PVXchange))
            {
                filteredInverter.MaxPowerAc = equipmentInverter[DataProvider.PVXchange].MaxPowerAc;
                filteredInverter.EuroEtaWeightedEfficiency = equipmentInverter[DataProvider.PVXchange].EuroEtaWeightedEfficiency;
            }

            // This block must run after the PVXchange block, so the null checks below see
            // PVXchange's values.
            if (equipmentInverter.Keys.Contains(DataProvider.CEC5Parameter))
            {
                InverterData cecParamInverter = equipmentInverter[DataProvider.CEC5Parameter];
                // Example: PVXchange gives 5000 and CEC gives 4800, so the result is 5000. If
                // PVXchange gives null, the result is 4800.
                filteredInverter.MaxPowerAc = filteredInverter.MaxPowerAc == null ? cecParamInverter.MaxPowerAc : filteredInverter.MaxPowerAc;
                filteredInverter.EuroEtaWeightedEfficiency = filteredInverter.EuroEtaWeightedEfficiency == null ? cecParamInverter.EuroEtaWeightedEfficiency : filteredInverter.EuroEtaWeightedEfficiency;
                filteredInverter.MaxDcInputPower = cecParamInverter.MaxDcInputPower;
                filteredInverter.NominalPowerDc = cecParamInverter.NominalPowerDc;
                filteredInverter.MaxDcVoltage = cecParamInverter.MaxDcVoltage;
                filteredInverter.MinOperatingVoltage = cecParamInverter.MinOperatingVoltage;
                filteredInverter.MaxOperatingVoltage = cecParamInverter.MaxOperatingVoltage;
                filteredInverter.MaxCurrentDc = cecParamInverter.MaxCurrentDc;
                filteredInverter.NominalPowerAc = cecParamInverter.NominalPowerAc;
                filteredInverter.MaxEfficiency = cecParamInverter.MaxEfficiency;
                filteredInverter.CecWeightedEfficieny = cecParamInverter.CecWeightedEfficieny;
                filteredInverter.NumberOfInputsDc = cecParamInverter.NumberOfInputsDc;
                filteredInverter.NumberOfMppTrackers = cecParamInverter.NumberOfMppTrackers;
            }

            return filteredInverter;
        }

        /// <summary>
        /// Reverse priority to GetFilteredInverter. CEC 5 Parameter values are copied first, and
        /// PVXchange then fills every field that is still null. If neither source is present, only
        /// the names are set.
        /// </summary>
        public static InverterData GetPVAFilteredInverter(Dictionary<string, InverterData> equipmentInverter)
        {
            var pva = new InverterData();
            pva.Model = equipmentInverter.Values.ElementAt(0).Model;
            pva.Manufacturer = equipmentInverter.Values.ElementAt(0).Manufacturer;

            if (equipmentInverter.Keys.Contains(DataProvider.CEC5Parameter))
            {
                InverterData cecParamInverter = equipmentInverter[DataProvider.CEC5Parameter];
                pva.MaxDcInputPower = cecParamInverter.MaxDcInputPower;
                pva.NominalPowerDc = cecParamInverter.NominalPowerDc;
                pva.MaxDcVoltage = cecParamInverter.MaxDcVoltage;
                pva.MinOperatingVoltage = cecParamInverter.MinOperatingVoltage;
                pva.MaxOperatingVoltage = cecParamInverter.MaxOperatingVoltage;
                pva.MaxCurrentDc = cecParamInverter.MaxCurrentDc;
                pva.MaxPowerAc = cecParamInverter.MaxPowerAc;
                pva.NominalPowerAc = cecParamInverter.NominalPowerAc;
                pva.MaxEfficiency = cecParamInverter.MaxEfficiency;
                pva.EuroEtaWeightedEfficiency = cecParamInverter.EuroEtaWeightedEfficiency;
                pva.CecWeightedEfficieny = cecParamInverter.CecWeightedEfficieny;
                pva.NumberOfInputsDc = cecParamInverter.NumberOfInputsDc;
                pva.NumberOfMppTrackers = cecParamInverter.NumberOfMppTrackers;
            }

            // Must follow the CEC block. Each field keeps a non-null CEC value and takes
            // PVXchange's value only where CEC had none.
            if (equipmentInverter.Keys.Contains(DataProvider.PVXchange))
            {
                InverterData pvxchangeInverter = equipmentInverter[DataProvider.PVXchange];
                pva.MaxDcInputPower = pva.MaxDcInputPower == null ? pvxchangeInverter.MaxDcInputPower : pva.MaxDcInputPower;
                pva.NominalPowerDc = pva.NominalPowerDc == null ? pvxchangeInverter.NominalPowerDc : pva.NominalPowerDc;
                pva.MaxDcVoltage = pva.MaxDcVoltage == null ? pvxchangeInverter.MaxDcVoltage : pva.MaxDcVoltage;
                pva.MinOperatingVoltage = pva.MinOperatingVoltage == null ? pvxchangeInverter.MinOperatingVoltage : pva.MinOperatingVoltage;
                pva.MaxOperatingVoltage = pva.MaxOperatingVoltage == null ? pvxchangeInverter.MaxOperatingVoltage : pva.MaxOperatingVoltage;
                pva.MaxCurrentDc = pva.MaxCurrentDc == null ? pvxchangeInverter.MaxCurrentDc : pva.MaxCurrentDc;
                pva.MaxPowerAc = pva.MaxPowerAc == null ? pvxchangeInverter.MaxPowerAc : pva.MaxPowerAc;
                pva.NominalPowerAc = pva.NominalPowerAc == null ? pvxchangeInverter.NominalPowerAc : pva.NominalPowerAc;
                pva.MaxEfficiency = pva.MaxEfficiency == null ? pvxchangeInverter.MaxEfficiency : pva.MaxEfficiency;
                pva.EuroEtaWeightedEfficiency = pva.EuroEtaWeightedEfficiency == null ? pvxchangeInverter.EuroEtaWeightedEfficiency : pva.EuroEtaWeightedEfficiency;
                pva.CecWeightedEfficieny = pva.CecWeightedEfficieny == null ? pvxchangeInverter.CecWeightedEfficieny : pva.CecWeightedEfficieny;
                pva.NumberOfInputsDc = pva.NumberOfInputsDc == null ? pvxchangeInverter.NumberOfInputsDc : pva.NumberOfInputsDc;
                pva.NumberOfMppTrackers = pva.NumberOfMppTrackers == null ? pvxchangeInverter.NumberOfMppTrackers : pva.NumberOfMppTrackers;
            }

            return pva;
        }

        /// <summary>
        /// Builds the ModelId to source to row map. A second row with the same source for one model
        /// makes Dictionary.Add throw ArgumentException, which aborts the whole read.
        /// </summary>
        private Dictionary<int, Dictionary<string, InverterData>> ReadInvertersWithEquipment()
        {
            const string query = "SELECT Inverter.ModelId, Inverter.Equipment, Inverter.MaxDcInputPower, Inverter.NominalPowerDc, Inverter.MaxDcVoltage, Inverter.MinOperatingVoltage, Inverter.MaxOperatingVoltage, Inverter.MaxCurrentDc, Inverter.MaxPowerAc, Inverter.NominalPowerAc, Inverter.MaxEfficiency, Inverter.EuroEtaWeightedEfficiency, Inverter.CecWeightedEfficieny, Inverter.NumberOfInputsDc, Inverter.NumberOfMPPTrackers, Manufacturer.Manufacturer, Model.Model FROM Model INNER JOIN (Manufacturer INNER JOIN Inverter ON Manufacturer.ManufacturerId = Inverter.ManufacturerId) ON Model.ModelId = Inverter.ModelId";
            var inverterMap = new Dictionary<int, Dictionary<string, InverterData>>();
            using (var dataReader = Execute(query))
            {
                while (dataReader.Read())
                {
                    var inverter = new InverterData();

                    // GetValueOrNull turns database nulls into null rather than zero, so the merge
                    // steps can tell a missing value from a real zero.
                    inverter.Model = dataReader.GetValueOrNull<string>("Model");
                    inverter.Manufacturer = dataReader.GetValueOrNull<string>("Manufacturer");
                    inverter.MaxDcInputPower = dataReader.GetValueOrNull<double?>("MaxDcInputPower");
                    inverter.NominalPowerDc = dataReader.GetValueOrNull<double?>("NominalPowerDc");
                    inverter.MaxDcVoltage = dataReader.GetValueOrNull<double?>("MaxDcVoltage");
                    inverter.MinOperatingVoltage = dataReader.GetValueOrNull<double?>("MinOperatingVoltage");
                    inverter.MaxOperatingVoltage = dataReader.GetValueOrNull<double?>("MaxOperatingVoltage");
                    inverter.MaxCurrentDc = dataReader.GetValueOrNull<double?>("MaxCurrentDc");
                    inverter.MaxPowerAc = dataReader.GetValueOrNull<double?>("MaxPowerAc");
                    inverter.NominalPowerAc = dataReader.GetValueOrNull<double?>("NominalPowerAc");
                    inverter.MaxEfficiency = dataReader.GetValueOrNull<double?>("MaxEfficiency");
                    inverter.EuroEtaWeightedEfficiency = dataReader.GetValueOrNull<double?>("EuroEtaWeightedEfficiency");
                    inverter.CecWeightedEfficieny = dataReader.GetValueOrNull<double?>("CecWeightedEfficieny");
                    inverter.NumberOfInputsDc = dataReader.GetValueOrNull<short?>("NumberOfInputsDc");
                    inverter.NumberOfMppTrackers = dataReader.GetValueOrNull<short?>("NumberOfMPPTrackers");

                    int modelId = (int)(double)dataReader["ModelId"];
                    string equipment = (string)dataReader["Equipment"];
                    // The first row seen for a model creates its inner dictionary. Later rows for
                    // the same model add to it.
                    if (!inverterMap.Keys.Contains(modelId))
                    {
                        inverterMap.Add(modelId, new Dictionary<string, InverterData>());
                    }

                    inverterMap[modelId].Add(equipment, inverter);
                }
            }

            return inverterMap;
        }
    }
}

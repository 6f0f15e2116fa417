/*
 * Reads solar module records from an OLE DB database and merges the several records each module
 * can have, one per equipment type string, into a single ModuleData. GetModuleMap runs one joined
 * query and groups the rows into a map keyed by module ID, with an inner map keyed by equipment
 * type. GetEquipmentModuleMap hands that grouped map back unmerged. GetModules passes each
 * non-empty group through GetFilteredModule, which picks each group of fields from the first type,
 * in a fixed preference order, that has the needed values. GetPVASimpleMixedParameters is a
 * separate static merge over a different type order; no state is kept between calls, so each map
 * request runs the query again.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;

namespace Lanlevio.Equipment
{
    /// <summary>
    /// Holds no fields of its own; every public instance method builds its result from a fresh
    /// query sent through the inherited Execute.
    /// </summary>
    public class EquipmentModuleDatabaseReader : EquipmentDatabaseReader
    {
        public EquipmentModuleDatabaseReader(string filePath) : base(filePath)
        {
            // The file path is handed to the base reader; nothing else is set up here.
            return;
        }

        //makes a list of module data 
        public List<ModuleData> GetModules()
        {
            // The result has one merged ModuleData per module ID that had at least one row, in the
            // order the map's Values enumerate.
            Dictionary<int, Dictionary<string, ModuleData>> equipmentModuleMap = GetModuleMap();
            return ConvertEquipMapToModuleList(equipmentModuleMap);
        }

        //makes a master list of all modules in the database
        public Dictionary<int, Dictionary<string, ModuleData>> GetEquipmentModuleMap()
        {
            // Unlike GetModules, this keeps every type's record, so callers can see values that
            // the merge would drop.
            return GetModuleMap();
        }

        private List<ModuleData> ConvertEquipMapToModuleList(
                Dictionary<int, Dictionary<string, ModuleData>> equipMap)
        {
            List<ModuleData> modules = new List<ModuleData>();
            foreach (Dictionary<string, ModuleData> equipmentModule in equipMap.Values)
            {
                // GetFilteredModule reads ElementAt(0), which throws on an empty dictionary, so
                // empty groups are skipped rather than merged.
                if (equipmentModule.Count != 0)
                {
                    modules.Add(GetFilteredModule(equipmentModule));
                }
            }
            return modules;
        }

        public static ModuleData GetPVASimpleMixedParameters(Dictionary<string, ModuleData> equipmentModule)
        {
            // Only these five type keys are read, in this order; any other key in the dictionary
            // is ignored.
            string[] checkvalues = { "PVA_Simple", "PVA_Mixed", "PVA_Std", "PVC_Std", "PVA_EPRI_Draft" };

            ModuleData filteredModule = new ModuleData();

            // When the dictionary comes from GetModuleMap, all records under one ID join to the
            // same CECMod row, so whichever record enumerates first gives the same Model and
            // Manufacturer.
            filteredModule.Model = equipmentModule.Values.ElementAt(0).Model;
            filteredModule.Manufacturer = equipmentModule.Values.ElementAt(0).Manufacturer;

            // Each field is filled independently from the first listed type that has it. Example:
            // PVA_Simple with Pmpp 300 and null Voc, plus PVA_Std with Voc 40, gives Pmpp 300 and
            // Voc 40.
            foreach (string type in checkvalues)
            {
                if (equipmentModule.Keys.Contains(type))
                {
                    // The HasValue guard is what gives earlier types priority; without it the last
                    // listed type present would overwrite every field.
                    if (!filteredModule.Pmpp.HasValue)
                    {
                        filteredModule.Pmpp = equipmentModule[type].Pmpp;
                    }
                    if (!filteredModule.Voc.HasValue)
                    {
                        filteredModule.Voc = equipmentModule[type].Voc;
                    }
                    if (!filteredModule.Isc.HasValue)
                    {
                        filteredModule.Isc = equipmentModule[type].Isc;
                    }
                    if (!filteredModule.GammaPmppPercent.HasValue)
                    {
                        filteredModule.GammaPmppPercent = equipmentModule[type].GammaPmppPercent;
                    }
                    if (!filteredModule.BetaVocPercent.HasValue)
                    {
                        filteredModule.BetaVocPercent = equipmentModule[type].BetaVocPercent;
                    }
                    if (!filteredModule.AlphaIscPercent.HasValue)
                    {
                        filteredModule.AlphaIscPercent = equipmentModule[type].AlphaIscPercent;
                    }
                }
            }
            
            return filteredModule;
        }

        //filters out the parochial characteristics as given by the filter system
        public static ModuleData GetFilteredModule(Dictionary<string, ModuleData> equipmentModule)
        {
            // Width, length and the electrical values prefer PVA_Mixed, then PVC_Mixed, then
            // PVC_Std; depth uses its own order below.
            string[] commonFilter = { "PVA_Mixed", "PVC_Mixed", "PVC_Std" };

            string[] depthFilter = { "PVA_EPRI_Draft", "PVC_Std" };

            ModuleData filteredModule = new ModuleData();

            filteredModule.Model = equipmentModule.Values.ElementAt(0).Model;
            filteredModule.Manufacturer = equipmentModule.Values.ElementAt(0).Manufacturer;

            // Tolerances come only from PVC_Std; without that record they stay null whatever other
            // types hold.
            if(equipmentModule.Keys.Contains("PVC_Std"))
            {
                filteredModule.PmppToleranceHighPercent = equipmentModule["PVC_Std"].PmppToleranceHighPercent;
                filteredModule.PmppToleranceLowPercent = equipmentModule["PVC_Std"].PmppToleranceLowPercent;
            }

            //depth has its own filter
            foreach (string type in depthFilter)
            {
                // Depth is taken from the first type that has it, but PVC_Std, the last, is taken
                // even when its Depth is null. If only PVA_EPRI_Draft is present and its Depth is
                // null, nothing is assigned and Depth stays null.
                if (equipmentModule.Keys.Contains(type))
                {
                    bool valueexists = equipmentModule[type].Depth.HasValue;
                    bool lastelement = type == depthFilter.Last();
                    if (valueexists || lastelement) 
                    {
                        filteredModule.Depth = equipmentModule[type].Depth;
                        break;
                    }
                }
            }

            //width and length are taken together
            foreach (string type in commonFilter)
            {
                if (equipmentModule.Keys.Contains(type))
                {
                    // Width and Length are copied as a pair from one type so the two never come
                    // from different records. Example: PVA_Mixed with Length 1.6 but no Width, and
                    // PVC_Mixed with both, gives both from PVC_Mixed.
                    bool valueexists = equipmentModule[type].Length.HasValue && equipmentModule[type].Width.HasValue;
                    // This literal is the same string as commonFilter.Last(), so PVC_Std is
                    // accepted even with missing dimensions.
                    bool lastelement = type == "PVC_Std";
                    if (valueexists || lastelement)
                    {
                        filteredModule.Width = equipmentModule[type].Width;
                        filteredModule.Length = equipmentModule[type].Length;
                        break;
                    }
                }
            }

            foreach (string type in commonFilter)
            {
                if (equipmentModule.Keys.Contains(type))
                {
                    // A type is used only when all eight values are present, so Pmpp, Vmpp, Impp,
                    // Voc, Isc, Noct and both coefficients come from one record. If no type is
                    // complete and PVC_Std is absent, all eight stay null.
                    bool valuesexist = equipmentModule[type].Pmpp.HasValue && equipmentModule[type].Vmpp.HasValue && equipmentModule[type].Impp.HasValue
                        && equipmentModule[type].Voc.HasValue &&equipmentModule[type].Isc.HasValue &&equipmentModule[type].Noct.HasValue
                        && equipmentModule[type].GammaPmppPercent.HasValue && equipmentModule[type].BetaVocPercent.HasValue;
                    bool lastelement = type == commonFilter.Last();

                    if (valuesexist || lastelement)
                    {
                        filteredModule.Pmpp = equipmentModule[type].Pmpp;
                        filteredModule.Vmpp = equipmentModule[type].Vmpp;
                        filteredModule.Impp = equipmentModule[type].Impp;
                        filteredModule.Voc = equipmentModule[type].Voc;
                        filteredModule.Isc = equipmentModule[type].Isc;
                        filteredModule.Noct = equipmentModule[type].Noct;
                        filteredModule.GammaPmppPercent = equipmentModule[type].GammaPmppPercent;
                        filteredModule.BetaVocPercent = equipmentModule[type].BetaVocPercent;
                        break;
                    }
                }
            }
            // This loop has no break, so each later type with a value overwrites the earlier one
            // and the last listed type wins. Example: PVA_Mixed 0.05 and PVC_Std 0.04 give 0.04.
            foreach (string type in commonFilter)
            {
                if (equipmentModule.Keys.Contains(type))
                {
                    if (equipmentModule[type].AlphaIscPercent.HasValue)
                    {
                        filteredModule.AlphaIscPercent = equipmentModule[type].AlphaIscPercent.Value;
                    }
                }
            }
            
            return filteredModule;
        }
        //creates a master map
        private Dictionary<int, Dictionary<string, ModuleData>> GetModuleMap()
        {
            // Returns one row per CECModData row joined to its module and manufacturer; the inner
            // join on Manufacturer drops modules with no matching manufacturer, and DISTINCT
            // removes only rows equal in every selected column.
            string query = "SELECT DISTINCT CECMod.Module, CECMod.Manufacturer, CECModData.Pmpp, CECModData.Vmpp, CECModData.Impp, CECModData.Voc, " +
            "CECModData.Isc, CECModData.MaxSeriesFuse, CECModData.MaxBackfuse, CECModData.PmppTolP, CECModData.PmppTolN, CECModData.Gpmpp, CECModData.Bvoc, " +
            "CECModData.L, CECModData.W, CECModData.D, CECModData.NOCT, CECModData.NCell, CECModData.CellType, CECModData.Aisc, " +
            "CECModData.Bipv, CECModData.MDate, CECModData.aref, CECModData.IL, CECModData.IO, CECModData.Rs, " +
            "CECModData.Rsh, CECModData.Adj, CECModData.PTC, CECModData.ManD, CECModData.Nser, CECModData.Aimp, CECModData.C0, " +
            "CECModData.C1, CECModData.BVmpp, CECModData.N, CECModData.C2, CECModData.C3, CECModData.A0, CECModData.A1, " +
            "CECModData.A2, CECModData.A3, CECModData.A4, CECModData.B0, CECModData.B1, CECModData.B2, CECModData.B3, " +
            "CECModData.B4, CECModData.B5, CECModData.DTC, CECModData.FD, CECModData.A, CECModData.B, CECModData.C4, " +
            "CECModData.C5, CECModData.IX, CECModData.IXX, CECModData.C6, CECModData.C7, CECModData.Idx, CECModData.ImpIdx, CECModData.CECModID, CECModData.EquipmentType FROM " +
            "CECModData INNER JOIN CECMod ON CECModData.CECModID = CECMod.ID  " +
            "INNER JOIN Manufacturer ON CECMod.ManufacturerID = Manufacturer.ID";

            Dictionary<int, Dictionary<string, ModuleData>> equipmentModuleMap = new Dictionary<int, Dictionary<string, ModuleData>>();

            // The using block disposes the reader once the loop ends, including when a cast or Add
            // below throws.
            using (OleDbDataReader dataReader = Execute(query))
            {
                while (dataReader.Read())
                {
                    // Property names differ from column names in places, and the BVmpp column
                    // fills three properties; the column string in each call is what is actually
                    // read.
                    var equipmentModule = new ModuleData
                    {
                        Model = dataReader.GetValueOrNull<string>("Module"),
                        Manufacturer = dataReader.GetValueOrNull<string>("Manufacturer"),
                        Pmpp = dataReader.GetValueOrNull<double?>("Pmpp"),
                        Vmpp = dataReader.GetValueOrNull<double?>("Vmpp"),
                        Impp = dataReader.GetValueOrNull<double?>("Impp"),
                        Voc = dataReader.GetValueOrNull<double?>("Voc"),
                        Isc = dataReader.GetValueOrNull<double?>("Isc"),
                        MaxSystemVoltage = dataReader.GetValueOrNull<double?>("MaxSeriesFuse"),
                        MaxSystemCurrent = dataReader.GetValueOrNull<double?>("MaxBackfuse"),
                        PmppToleranceHighPercent = dataReader.GetValueOrNull<double?>("PmppTolP"),
                        PmppToleranceLowPercent = dataReader.GetValueOrNull<double?>("PmppTolN"),
                        GammaPmppPercent = dataReader.GetValueOrNull<double?>("Gpmpp"),
                        BetaVocPercent = dataReader.GetValueOrNull<double?>("Bvoc"),
                        Length = dataReader.GetValueOrNull<double?>("L"),
                        Width = dataReader.GetValueOrNull<double?>("W"),
                        Depth = dataReader.GetValueOrNull<double?>("D"),
                        Noct = dataReader.GetValueOrNull<double?>("NOCT"),
                        CellCount = dataReader.GetValueOrNull<short?>("NCell"),
                        CellTechnology = dataReader.GetValueOrNull<string>("CellType"),
                        AlphaIscPercent = dataReader.GetValueOrNull<double?>("Aisc"),
                        Bipv = dataReader.GetValueOrNull<string>("Bipv"),
                        MeasurementDate = dataReader.GetValueOrNull<string>("MDate"),
                        FiveParamAref = dataReader.GetValueOrNull<double?>("aref"),
                        FiveParamILref = dataReader.GetValueOrNull<double?>("IL"),
                        FiveParamIoref = dataReader.GetValueOrNull<double?>("IO"),
                        FiveParamRs = dataReader.GetValueOrNull<double?>("Rs"),
                        FiveParamRshref = dataReader.GetValueOrNull<double?>("Rsh"),
                        FiveParamAdjust = dataReader.GetValueOrNull<double?>("Adj"),
                        PPtc = dataReader.GetValueOrNull<double?>("PTC"),
                        ModuleManufDate = dataReader.GetValueOrNull<string>("ManD"),
                        ParallelSubstrings = dataReader.GetValueOrNull<short?>("Nser"),
                        AlphaImppPercent = dataReader.GetValueOrNull<double?>("Aimp"),
                        SandiaCoefC0 = dataReader.GetValueOrNull<double?>("C0"),
                        SandiaCoefC1 = dataReader.GetValueOrNull<double?>("C1"),
                        SandiaMbVoc = dataReader.GetValueOrNull<double?>("BVmpp"),
                        BetaMppPercent = dataReader.GetValueOrNull<double?>("BVmpp"),
                        SandiaMbVmpp = dataReader.GetValueOrNull<double?>("BVmpp"),
                        SandiaDiodeFactor = dataReader.GetValueOrNull<double?>("N"),
                        SandiaCoefC2 = dataReader.GetValueOrNull<double?>("C2"),
                        SandiaCoefC3 = dataReader.GetValueOrNull<double?>("C3"),
                        SandiaCoefA0 = dataReader.GetValueOrNull<double?>("A0"),
                        SandiaCoefA1 = dataReader.GetValueOrNull<double?>("A1"),
                        SandiaCoefA2 = dataReader.GetValueOrNull<double?>("A2"),
                        SandiaCoefA3 = dataReader.GetValueOrNull<double?>("A3"),
                        SandiaCoefA4 = dataReader.GetValueOrNull<double?>("A4"),
                        SandiaCoefB0 = dataReader.GetValueOrNull<double?>("B0"),
                        SandiaCoefB1 = dataReader.GetValueOrNull<double?>("B1"),
                        SandiaCoefB2 = dataReader.GetValueOrNull<double?>("B2"),
                        SandiaCoefB3 = dataReader.GetValueOrNull<double?>("B3"),
                        SandiaCoefB4 = dataReader.GetValueOrNull<double?>("B4"),
                        SandiaCoefB5 = dataReader.GetValueOrNull<double?>("B5"),
                        SandiaThermalVoltage = dataReader.GetValueOrNull<double?>("DTC"),
                        SandiaDiffuseAcceptanceFactor = dataReader.GetValueOrNull<double?>("FD"),
                        SandiaTempFactorA = dataReader.GetValueOrNull<double?>("A"),
                        SandiaTempFactorB = dataReader.GetValueOrNull<double?>("B"),
                        SandiaCoefC4 = dataReader.GetValueOrNull<double?>("C4"),
                        SandiaCoefC5 = dataReader.GetValueOrNull<double?>("C5"),
                        SandiaIxo = dataReader.GetValueOrNull<double?>("IX"),
                        SandiaIxxo = dataReader.GetValueOrNull<double?>("IXX"),
                        SandiaCoefC6 = dataReader.GetValueOrNull<double?>("C6"),
                        SandiaCoefC7 = dataReader.GetValueOrNull<double?>("C7")
                    };

                    // The double cast means the provider must return CECModID boxed as a double;
                    // any other type or DBNull throws InvalidCastException, and a fractional part
                    // is truncated, so 12.0 becomes 12.
                    int id = (int)(double)dataReader["CECModID"];
                    // EquipmentType must be a non-null string; the merge methods match it
                    // case-sensitively against names such as PVC_Std.
                    string type = (string)dataReader["EquipmentType"];
                    // A new inner map is created on the first row for an ID, so inner maps built
                    // here are never empty.
                    if (!equipmentModuleMap.Keys.Contains(id))
                    {
                        equipmentModuleMap.Add(id, new Dictionary<string, ModuleData>());
                    }
                    // Add throws ArgumentException if one ID has two distinct rows with the same
                    // EquipmentType, since DISTINCT does not remove rows that differ in other
                    // columns.
                    equipmentModuleMap[id].Add(type, equipmentModule);

                }
            }
            // A query with no rows gives an empty map, and GetModules then returns an empty list.
            return equipmentModuleMap;
        }

    }
}

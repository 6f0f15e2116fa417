using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using Lanlevio.Equipment;
using Xunit;

namespace Tests
{
	public class EquipmentCatalogueTests
	{
		internal static readonly string[] ModuleColumns = ("CECModID EquipmentType Pmpp Vmpp Impp Voc Isc MaxSeriesFuse MaxBackfuse PmppTolP PmppTolN Gpmpp Bvoc L W D NOCT NCell CellType Aisc Bipv MDate " +
			"aref IL IO Rs Rsh Adj PTC ManD Nser Aimp C0 C1 BVmpp N C2 C3 A0 A1 A2 A3 A4 B0 B1 B2 B3 B4 B5 DTC FD A B C4 C5 IX IXX C6 C7 Idx ImpIdx").Split(' ');

		internal static readonly string[] InverterColumns = ("InverterId ModelId ManufacturerId Equipment MaxDcInputPower NominalPowerDc MaxDcVoltage MinOperatingVoltage MaxOperatingVoltage " +
			"MaxCurrentDc MaxPowerAc NominalPowerAc MaxEfficiency EuroEtaWeightedEfficiency CecWeightedEfficieny NumberOfInputsDc NumberOfMPPTrackers").Split(' ');

		// After the leading values: numbers are b + column index, text columns hold name + b, the named columns stay empty.
		static object[] Row(string[] columns, object[] leading, int b, params string[] empty)
		{
			return columns.Select((c, i) => i < leading.Length ? leading[i] : empty.Contains(c) ? null
				: "EquipmentType CellType Bipv MDate ManD".Split(' ').Contains(c) ? c + b : (object)(double)(b + i)).ToArray();
		}

		internal static double V(string[] columns, int b, string column) => b + Array.IndexOf(columns, column);

		internal static string ModuleWorkbook() => Workbook(
			("Manufacturer", new[] { new object[] { "ID", "Manufacturer" }, new object[] { 1, "Sunco" }, new object[] { 2, "Voltia" } }),
			("CECMod", new[] { new object[] { "ID", "Module", "Manufacturer", "ManufacturerID" }, new object[] { 10, "SC-250", "Sunco", 1 }, new object[] { 11, "VT-300", "Voltia", 2 } }),
			("CECModData", new[] { ModuleColumns,
				Row(ModuleColumns, new object[] { 10, "PVA_Mixed" }, 100, "L"),
				Row(ModuleColumns, new object[] { 10, "PVC_Std" }, 200),
				Row(ModuleColumns, new object[] { 11, "PVA_Mixed" }, 300) }));

		internal static string InverterWorkbook() => Workbook(
			("Manufacturer", new[] { new object[] { "ManufacturerId", "Manufacturer" }, new object[] { 1, "Sunco" }, new object[] { 2, "Voltia" } }),
			("Model", new[] { new object[] { "ModelId", "ManufacturerId", "Model" }, new object[] { 5, 1, "IV-5000" }, new object[] { 6, 2, "IV-3000" } }),
			("Inverter", new[] { InverterColumns,
				Row(InverterColumns, new object[] { 1, 5, 1, DataProvider.PVXchange }, 1000, "EuroEtaWeightedEfficiency"),
				Row(InverterColumns, new object[] { 2, 5, 1, DataProvider.CEC5Parameter }, 2000),
				Row(InverterColumns, new object[] { 3, 6, 2, DataProvider.PVXchange }, 3000) }));

		[Fact]
		public void GetModulesMergesEachModelsSources()
		{
			var reader = new EquipmentModuleDatabaseReader(ModuleWorkbook());
			Assert.True(reader.OpenConnection());
			var modules = reader.GetModules();
			var std = reader.GetEquipmentModuleMap()[10]["PVC_Std"];
			reader.CloseConnection();

			Assert.Equal(2, modules.Count);
			var sc = modules.Single(m => m.Model == "SC-250");
			Assert.Equal("Sunco", sc.Manufacturer);
			Assert.Equal(V(ModuleColumns, 100, "Pmpp"), sc.Pmpp);
			Assert.Equal(V(ModuleColumns, 100, "Bvoc"), sc.BetaVocPercent);
			Assert.Equal(V(ModuleColumns, 200, "L"), sc.Length);
			Assert.Equal(V(ModuleColumns, 200, "W"), sc.Width);
			Assert.Equal(V(ModuleColumns, 200, "D"), sc.Depth);
			Assert.Equal(V(ModuleColumns, 200, "PmppTolP"), sc.PmppToleranceHighPercent);
			Assert.Equal(V(ModuleColumns, 200, "Aisc"), sc.AlphaIscPercent);
			var vt = modules.Single(m => m.Model == "VT-300");
			Assert.Equal(V(ModuleColumns, 300, "Voc"), vt.Voc);
			Assert.Null(vt.PmppToleranceHighPercent);

			Assert.Equal((int)V(ModuleColumns, 200, "NCell"), std.CellCount);
			Assert.Equal(V(ModuleColumns, 200, "N"), std.SandiaDiodeFactor);
			Assert.Equal(V(ModuleColumns, 200, "BVmpp"), std.BetaMppPercent);
			Assert.Equal(V(ModuleColumns, 200, "A0"), std.SandiaCoefA0);
			Assert.Equal(V(ModuleColumns, 200, "B5"), std.SandiaCoefB5);
			Assert.Equal(V(ModuleColumns, 200, "DTC"), std.SandiaThermalVoltage);
			Assert.Equal(V(ModuleColumns, 200, "C7"), std.SandiaCoefC7);
		}

		[Fact]
		public void GetInvertersMergesEachModelsSources()
		{
			var reader = new EquipmentInverterDatabaseReader(InverterWorkbook());
			Assert.True(reader.OpenConnection());
			var inverters = reader.GetInverters();
			reader.CloseConnection();

			Assert.Equal(2, inverters.Count);
			var big = inverters.Single(i => i.Model == "IV-5000");
			Assert.Equal("Sunco", big.Manufacturer);
			Assert.Equal(V(InverterColumns, 1000, "MaxPowerAc"), big.MaxPowerAc);
			Assert.Equal(V(InverterColumns, 2000, "EuroEtaWeightedEfficiency"), big.EuroEtaWeightedEfficiency);
			Assert.Equal(V(InverterColumns, 2000, "NominalPowerDc"), big.NominalPowerDc);
			Assert.Equal((int)V(InverterColumns, 2000, "NumberOfMPPTrackers"), big.NumberOfMppTrackers);
			var small = inverters.Single(i => i.Model == "IV-3000");
			Assert.Equal(V(InverterColumns, 3000, "MaxPowerAc"), small.MaxPowerAc);
			Assert.Null(small.NominalPowerDc);

			// The PVA merge takes the CEC values first and fills their gaps from PVXchange.
			var cec = new InverterData { Model = "IV-5000", NominalPowerDc = 5100, NominalPowerAc = 5000 };
			var pvx = new InverterData { Model = "IV-5000", NominalPowerDc = 5200, NominalPowerAc = 4900 };
			var sources = new Dictionary<string, InverterData> { { DataProvider.CEC5Parameter, cec }, { DataProvider.PVXchange, pvx } };
			Assert.Equal(5100, EquipmentInverterDatabaseReader.GetPVAFilteredInverter(sources).NominalPowerDc);
			cec.NominalPowerDc = null;
			Assert.Equal(5200, EquipmentInverterDatabaseReader.GetPVAFilteredInverter(sources).NominalPowerDc);
		}

		[Fact]
		public void ReadsManufacturersAndModels()
		{
			var reader = new EquipmentInverterDatabaseReader(InverterWorkbook());
			Assert.True(reader.OpenConnection());
			var manufacturers = reader.ReadManufacturers();
			var models = reader.ReadModels();
			reader.CloseConnection();

			Assert.Equal(new[] { "1 Sunco", "2 Voltia" }, manufacturers.Select(m => m.Id + " " + m.Name));
			Assert.Equal(new[] { "5 1 IV-5000", "6 2 IV-3000" }, models.Select(m => m.Id + " " + m.ManufacturerId + " " + m.Name));
		}

		[Fact]
		public void OpenConnectionOnAMissingFileReturnsFalse()
		{
			Assert.False(new EquipmentModuleDatabaseReader(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls")).OpenConnection());
		}

		// Writes a minimal .xlsx: one worksheet per sheet, inline strings, empty cells for nulls.
		static string Workbook(params (string Name, object[][] Rows)[] sheets)
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
			const string rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
			using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
			{
				void Part(string name, string xml)
				{
					using (var writer = new StreamWriter(zip.CreateEntry(name).Open()))
						writer.Write(xml);
				}
				string Rels(string items) => "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" + items + "</Relationships>";
				string Cell(object v) => v == null ? "<c/>" : v is string s ? "<c t=\"inlineStr\"><is><t>" + SecurityElement.Escape(s) + "</t></is></c>"
					: "<c><v>" + Convert.ToString(v, CultureInfo.InvariantCulture) + "</v></c>";

				Part("_rels/.rels", Rels("<Relationship Id=\"r1\" Type=\"" + rel + "/officeDocument\" Target=\"xl/workbook.xml\"/>"));
				Part("xl/workbook.xml", "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"" + rel + "\"><sheets>" +
					string.Concat(sheets.Select((s, i) => $"<sheet name=\"{s.Name}\" sheetId=\"{i + 1}\" r:id=\"s{i + 1}\"/>")) + "</sheets></workbook>");
				Part("xl/_rels/workbook.xml.rels", Rels(string.Concat(sheets.Select((s, i) => $"<Relationship Id=\"s{i + 1}\" Type=\"{rel}/worksheet\" Target=\"worksheets/sheet{i + 1}.xml\"/>"))));
				for (int i = 0; i < sheets.Length; i++)
					Part($"xl/worksheets/sheet{i + 1}.xml", "<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>" +
						string.Concat(sheets[i].Rows.Select(r => "<row>" + string.Concat(r.Select(Cell)) + "</row>")) + "</sheetData></worksheet>");
			}
			return path;
		}
	}
}

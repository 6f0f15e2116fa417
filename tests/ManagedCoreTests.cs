using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Lanlevio.Equipment;
using ManagedCore;
using ManagedCore.Weather.WeatherDataModels;
using ManagedCore.Weather.WeatherDataReader;
using ManagedLocale;
using Xunit;
using static ManagedCore.ScenarioSimulator;

namespace Tests
{
	// What of ManagedCore runs without PresentationCore (Mono): the catalogues, weather files,
	// station index, derating, the inverter limit checks and the string table.
	public class ManagedCoreTests
	{
		static readonly string[] Cols = EquipmentCatalogueTests.ModuleColumns;
		static readonly string[] InvCols = EquipmentCatalogueTests.InverterColumns;

		[Fact]
		public void ModuleDatabaseHoldsTheCatalogueByManufacturerInEngineUnits()
		{
			Assert.True(ModuleDatabase.Instantiate(EquipmentCatalogueTests.ModuleWorkbook()));
			var db = ModuleDatabase.Instance;

			var sc = (ModuleDefinition)db.GetEquipmentViaManufacturerAndModel("Sunco", "SC-250");
			Assert.Equal(new[] { "VT-300" }, db.GetEquipmentOfManufacturer("Voltia").Select(e => e.Model));
			Assert.Null(db.GetEquipmentOfManufacturer("Nobody"));
			Assert.Same(sc, db.GetDefaultEquipment());
			Assert.Equal(Equipment.EquipmentSource.Database, sc.Source);
			Assert.Equal(EquipmentCatalogueTests.V(Cols, 100, "Pmpp"), (double)sc.ModulePowerWattPeak);
			Assert.Equal(EquipmentCatalogueTests.V(Cols, 200, "L") / 1000, (double)sc.ModuleLength, 9);
			Assert.Equal(EquipmentCatalogueTests.V(Cols, 100, "Bvoc") / 100 * EquipmentCatalogueTests.V(Cols, 100, "Voc"), (double)sc.OpenCircuitVoltTemp, 9);
			Assert.False(sc.DataIncomplete());
		}

		[Fact]
		public void InverterDatabaseHoldsTheCatalogueByManufacturer()
		{
			Assert.True(InverterDatabase.Instantiate(EquipmentCatalogueTests.InverterWorkbook()));
			var big = (InverterDefinition)InverterDatabase.Instance.GetEquipmentOfManufacturer("Sunco").Single();

			Assert.Equal("IV-5000", big.Model);
			Assert.Equal(EquipmentCatalogueTests.V(InvCols, 1000, "MaxPowerAc"), (double)big.MaxPowerAC);
			Assert.Equal(EquipmentCatalogueTests.V(InvCols, 2000, "EuroEtaWeightedEfficiency"), (double)big.EtaWeightedEff);
			Assert.Equal("IV-3000", InverterDatabase.Instance.GetEquipmentViaManufacturerAndModel("Voltia", "IV-3000").Model);
		}

		[Fact]
		public void EquipmentRecordRules()
		{
			var m = new ModuleDefinition();
			m.ParseDbLine(EquipmentDbLineBuilder.GetModuleDbLine(new ModuleData { Model = "M", Manufacturer = "X", Pmpp = 250.5 }));
			Assert.Equal("M", m.Model);
			Assert.Equal(PvEngineInterface.EquipmentData<double>.DataType.Data, m.ModulePowerWattPeak.Type);
			Assert.Equal(PvEngineInterface.EquipmentData<double>.DataType.NoData, m.ModuleMaxPowerVolt.Type);
			// Vmpp is required and has no default.
			Assert.True(m.DataIncomplete());

			var inv = new InverterDefinition();
			inv.ParseDbLine(EquipmentDbLineBuilder.GetInverterDbLine(new InverterData { Model = "I", MaxPowerAc = 3000 }));
			inv.AdjustParameters();
			Assert.Equal(inv.HeaderFields[(int)InverterDefinition.Field.NumberOfInputsDc].DefaultValue, inv.DataFields[(int)InverterDefinition.Field.NumberOfInputsDc]);
			Assert.Equal("3000", inv.DataFields[(int)InverterDefinition.Field.MaxPowerAc]);
		}

		[Fact]
		public void CustomEquipmentSurvivesTheXmlFile()
		{
			var m = new ModuleDefinition { Source = Equipment.EquipmentSource.Custom, Notes = "roof A" };
			m.ParseDbLine(EquipmentDbLineBuilder.GetModuleDbLine(new ModuleData { Model = "M", Manufacturer = "X", Pmpp = 250.5, Length = 1650 }));
			var xml = new System.Xml.Serialization.XmlSerializer(typeof(ModuleDefinition));
			var text = new StringWriter();
			xml.Serialize(text, m);

			var back = (ModuleDefinition)xml.Deserialize(new StringReader(text.ToString()));

			Assert.Equal(Equipment.EquipmentSource.Custom, back.Source);
			Assert.Equal("roof A", back.Notes);
			Assert.Equal(1.65, (double)back.ModuleLength, 9);
			Assert.Equal(m.DataFields.Select(f => f ?? ""), back.DataFields.Select(f => f ?? ""));
		}

		static string Epw(string dir, params string[] rows)
		{
			string path = Path.Combine(dir, "site.epw");
			var header = new[] { "LOCATION,Testville,ST,XX,TMY3,12345,48.25,11.5,1.0,500" }.Concat(Enumerable.Repeat("HEADER", 7));
			File.WriteAllLines(path, header.Concat(rows));
			return path;
		}

		// Fields 0-3 date, 6 dry bulb, 14 direct normal, 15 diffuse, 21 wind.
		static string Row(int year, int month, int day, int hour, double temp, double dni, double dhi, double wind)
		{
			var f = Enumerable.Repeat("0", 35).ToArray();
			f[0] = year.ToString(); f[1] = month.ToString(); f[2] = day.ToString(); f[3] = hour.ToString();
			f[6] = temp.ToString(CultureInfo.InvariantCulture); f[14] = dni.ToString(CultureInfo.InvariantCulture);
			f[15] = dhi.ToString(CultureInfo.InvariantCulture); f[21] = wind.ToString(CultureInfo.InvariantCulture);
			return string.Join(",", f);
		}

		[Fact]
		public void WeatherDataReaderReadsAnEpwAndTheSameFileZipped()
		{
			string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
			string epw = Epw(dir, Row(1985, 1, 1, 1, -5.5, 0, 12, 3.2), Row(1985, 1, 1, 2, -4, 150, 40, 2.5), Row(2015, 2, 1, 1, 1, 0, 0, 0));
			string zip = Path.Combine(dir, "site.zip");
			using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
				archive.CreateEntryFromFile(epw, "site.epw");

			foreach (var file in new[] { epw, zip })
			{
				WeatherData data = WeatherDataReader.ReadData(file);
				Assert.Equal("Testville", data.Name);
				Assert.Equal(48.25f, data.Latitude);
				Assert.Equal(11.5f, data.Longitude);
				Assert.Equal(1.0f, data.TimeZone);
				Assert.Equal("TMY3", data.Source);
				WeatherData.SmyRecord r = data.GetRecord(1, 1, 2);
				Assert.Equal(new[] { -4f, 150f, 40f, 2.5f }, new[] { r.Temperature, r.DirectNormal, r.Diffuse, r.Wind });
				Assert.Equal(-5.5f, data.GetRecord(1, 1, 1).Temperature);
				// Years outside 1900-2010 are read as 2007; months without records stay 0.
				Assert.Equal(new[] { 1985, 2007, 0 }, data.GetRecordYears().Take(3));
			}
			Assert.False(WeatherDataReader.DataTypeIsSupported("site.csv"));
			Assert.Throws<ArgumentException>(() => WeatherDataReader.ReadData(Path.Combine(dir, "site.csv")));
		}

		[Fact]
		public void WeatherManagerReadsTheStationIndexAndKeepsOnlyLocalStations()
		{
			string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
			string index = Path.Combine(dir, "index.xml");
			new XDocument(new XElement("Index",
				new XElement("Region", new XAttribute("Name", "Europe"),
					new XElement("State", new XAttribute("Name", "Bavaria"),
						Station("Munich", 11.58, 48.14, "Europe/Munich.epw"), Station("Passau", 13.46, 48.57, "Europe/Passau.epw"))),
				new XElement("Region", new XAttribute("Name", "Asia"),
					new XElement("State", new XAttribute("Name", "Kanto"), Station("Tokyo", 139.7, 35.7, "Asia/Tokyo.epw"))))).Save(index);
			Directory.CreateDirectory(Path.Combine(dir, "Europe"));
			File.WriteAllText(Path.Combine(dir, "Europe", "Munich.zip"), "");
			var localUri = new Uri(dir + Path.DirectorySeparatorChar);

			var all = new WeatherManager(index, localUri, false);
			Assert.Equal(new[] { "Europe", "Asia" }, all.Regions.Select(r => r.Name));
			Station munich = all.Regions[0].States[0].Stations[0];
			Assert.Equal(new[] { true, false }, all.Regions[0].States[0].Stations.Select(s => s.ResidesLocally));
			Assert.Equal(48.14, munich.Latitude);

			var local = new WeatherManager(index, localUri, true);
			Assert.Equal("Munich", local.Regions.Single().States.Single().Stations.Single().FullName);

			Assert.Equal(111317, WeatherManager.CalculateDistance(0, 10, 0, 11), 0);
			// The cosine of a point with itself rounds above 1 here.
			Assert.Equal(0, WeatherManager.CalculateDistance(45.47, 9.19, 45.47, 9.19), 0);

			// A state name with no "|" in the string table shows whole in English.
			CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			try
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
				Assert.Equal("uiWeatherStateName: Bavaria", all.Regions[0].States[0].LocalizedName);
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void MeteonormAnswerWithAnErrorCodeIsNotCached()
		{
			// The mnd_70 stand-in has no database and answers every call with error code 1.
			var converter = new ManagedCore.Weather.Meteonorm.MeteonormWeatherDataConverter(Path.GetTempPath());
			Assert.NotSame(converter.GetTemperatures(47f, 8f, 1f), converter.GetTemperatures(47f, 8f, 1f));
		}

		static XElement Station(string name, double lon, double lat, string path) =>
			new XElement("Station", new XAttribute("Name", name), new XAttribute("Source", "TMY"),
				new XAttribute("Longitude", lon.ToString(CultureInfo.InvariantCulture)), new XAttribute("Latitude", lat.ToString(CultureInfo.InvariantCulture)), path);

		static InverterDefinition Inverter(InverterData data)
		{
			var def = new InverterDefinition();
			def.ParseDbLine(EquipmentDbLineBuilder.GetInverterDbLine(data));
			return def;
		}

		[Fact]
		public void DeratingFactorRules()
		{
			var scenario = new Scenario();
			var a = new PvInverter(Inverter(new InverterData { EuroEtaWeightedEfficiency = 95, NumberOfInputsDc = 1 }), scenario);
			var b = new PvInverter(Inverter(new InverterData { EuroEtaWeightedEfficiency = 97, NumberOfInputsDc = 1 }), scenario);
			var derate = new DeratingFactor(new ObservableCollection<PvInverter> { a, b });
			double others = 0.98 * 0.95 * 0.995 * 0.98 * 0.95 * 0.99 * 0.98;

			Assert.Equal(others * 0.95, derate.ComputeAcToDcDerateFactorForInverter(a), 9);
			Assert.Equal(1, derate.ComputeAcToDcDerateFactorForInverter(new PvInverter(Inverter(new InverterData { EuroEtaWeightedEfficiency = 95 }), scenario)));
			Assert.Equal(others * 0.96, derate.ComputeOverallDisplayedAcToDcDerateFactor(), 9);
			Assert.Equal(1, new DeratingFactor(new ObservableCollection<PvInverter>()).ComputeInverterEfficencyAverage());
			Assert.Equal(1, new DeratingFactor().ComputeAcToDcDerateFactorForInverter(a));
			Assert.Null(derate["Mismatch"]);
			derate.Mismatch = 0.96;
			Assert.NotNull(derate["Mismatch"]);
			Assert.Null(derate["Soiling"]);
		}

		// PvModule's own constructors build its 3D model (PresentationCore); the checks read only
		// the module's definition, so the test sets that alone.
		static PvString StringOf(int count, ModuleDefinition def)
		{
			var s = new PvString(new Scenario());
			var field = typeof(PvModule).GetField("_moduleDefinition", BindingFlags.NonPublic | BindingFlags.Instance);
			for (int i = 0; i < count; i++)
			{
				var m = new PvModule();
				field.SetValue(m, def);
				s.PvModules.Add(m);
			}
			return s;
		}

		static ModuleDefinition Module()
		{
			var def = new ModuleDefinition();
			def.ParseDbLine(EquipmentDbLineBuilder.GetModuleDbLine(new ModuleData
			{
				Pmpp = 256, Vmpp = 32, Impp = 8, Voc = 40, BetaVocPercent = -0.3, GammaPmppPercent = -0.4
			}));
			return def;
		}

		[Fact]
		public void ElectricalChecksReportBrokenAndMissingLimitsAtTheDesignTemperatures()
		{
			// Outside a session the range is -40 to 55 C: Voc 40 V is 47.8 V cold, Vmpp 32 V is
			// 38.24 V cold and 29.12 V hot, Pmpp 256 W is 322.56 W cold.
			var inv = new PvInverter(Inverter(new InverterData
			{
				MinOperatingVoltage = 300, MaxOperatingVoltage = 500, MaxDcVoltage = 450, MaxCurrentDc = 20, MaxDcInputPower = 6000, NumberOfInputsDc = 1
			}), new Scenario());
			var def = Module();
			inv.PvInverterDcConnections[0].PvStrings.Add(StringOf(10, def));
			inv.PvInverterDcConnections[0].PvStrings.Add(StringOf(9, def));

			inv.PerformElectricalChecks();

			var found = inv.LimitCheckSystemWarningInfo.ToDictionary(w => w.Error);
			Assert.Equal(new[] { SystemWarning.MinVNotMet, SystemWarning.MaxVocExceeded, SystemWarning.MaxPowerExceeded, SystemWarning.NoMaxPowerAcSpecified, SystemWarning.StringsMismatched },
				inv.LimitCheckSystemWarningInfo.Select(w => w.Error).ToArray());
			Assert.Equal(9 * 29.12, found[SystemWarning.MinVNotMet].Value, 6);
			Assert.Equal(55, found[SystemWarning.MinVNotMet].Temp);
			Assert.Equal(478, found[SystemWarning.MaxVocExceeded].Value, 6);
			Assert.Equal(19 * 322.56, inv.Pdc, 6);
			Assert.Equal(16, inv.Idc);
			Assert.Equal(10 * 38.24, inv.VMax, 6);
			Assert.NotEmpty(inv.VMinErrorMsg);
			Assert.Empty(inv.VMaxErrorMsg);
			// 300 V needs 11 warm modules, while 450 V allows 9 cold ones: no count is valid.
			Assert.Equal(new[] { 11, 9 }, new[] { inv.ErrorRangeMin, inv.ErrorRangeMax });
			Assert.False(inv.NumberOfModulesPerStringValid);
		}

		[Fact]
		public void DisposingAModuleLeavesTheScenarioAndStringItShares()
		{
			var scenario = new Scenario();
			var module = new PvModule();
			typeof(PvModule).GetField("_scenario", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(module, scenario);
			typeof(PvModule).GetField("_pvString", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(module, new PvString(scenario));

			module.Dispose();

			Assert.Null(scenario.GetPvStrOfPvMod(new PvModule()));
		}

		static long WaitMilliseconds(ScenarioSimulator simulator)
		{
			var watch = System.Diagnostics.Stopwatch.StartNew();
			simulator.WaitForAcCompleteOrSysIncomplete(300);
			return watch.ElapsedMilliseconds;
		}

		[Fact]
		public void SimulatorStatusesKeepTheWaitForTheAcResultInStep()
		{
			var simulator = new ScenarioSimulator(new Scenario());
			simulator.AcStatus = Status.Complete;
			Assert.True(WaitMilliseconds(simulator) < 250);
			// An incomplete system drops the AC result back to Processing, and the wait holds
			// once the system is OK again.
			simulator.SystemStatus = SystemStatuses.PvSystemIncomplete;
			simulator.SystemStatus = SystemStatuses.PvSystemOk;
			Assert.True(WaitMilliseconds(simulator) >= 250);
			// So it does when the worker sets the AC result back to Processing.
			simulator.AcStatus = Status.Complete;
			simulator.SetStatuses(SystemStatuses.PvSystemOk, Status.Processing, Status.Processing);
			Assert.True(WaitMilliseconds(simulator) >= 250);
		}

		[Fact]
		public void ElectricalChecksWithoutStringsReportOnlyMissingLimitsAndTheStringSizeRange()
		{
			var scenario = new Scenario { ModuleDefinition = Module() };
			var inv = new PvInverter(Inverter(new InverterData { MinOperatingVoltage = 250, MaxOperatingVoltage = 500, MaxDcVoltage = 600, NumberOfInputsDc = 2 }), scenario);
			inv.NumberOfModulesPerString = 10;

			inv.PerformElectricalChecks();

			Assert.Equal(new[] { SystemWarning.NoMaxCurrentSpecified, SystemWarning.NoMaxPowerSpecified, SystemWarning.NoMaxPowerAcSpecified },
				inv.LimitCheckSystemWarningInfo.Select(w => w.Error).ToArray());
			Assert.Equal(new[] { 9, 12 }, new[] { inv.ErrorRangeMin, inv.ErrorRangeMax });
			Assert.True(inv.NumberOfModulesPerStringValid);

			var noModule = new PvInverter(Inverter(new InverterData { NumberOfInputsDc = 1 }), new Scenario());
			noModule.PerformElectricalChecks();
			Assert.Equal(new[] { int.MaxValue, int.MinValue }, new[] { noModule.ErrorRangeMin, noModule.ErrorRangeMax });
		}

		[Fact]
		public void ScenarioUpgradeWritesTheVersionTheLoaderReads()
		{
			var doc = new XDocument(new XElement("Design", new XElement("MajorVersion", 1), new XElement("MinorVersion", 2),
				new XElement("Mounting", new XElement("BuildingModel", new XElement("Building",
					new XElement("NoModuleZone", new XElement("Height", 2), new XElement("Width", 3)))))));

			var upgraded = Scenario.Upgrade(doc, new Version(1, 2)).Element("Design");

			Assert.Equal(new[] { "1", "3" }, new[] { upgraded.Element("MajorVersion").Value, upgraded.Element("MinorVersion").Value });
			Assert.Null(upgraded.Element("Version"));
		}

		[Fact]
		public void LocaleLooksUpTheTableElseTheDefaultElseTheKey()
		{
			var table = Locale.Read(new[] { "# comment", "Greeting\tHello {0}", "Two\tline\\nbreak", "no tab here", "" });
			Assert.Equal(new[] { "Greeting", "Two" }, table.Keys);
			Assert.Equal("line" + Environment.NewLine + "break", table["Two"]);

			Assert.Equal("NoSuchKey", Locale.LoadString("NoSuchKey"));
			Assert.Equal("Latitude", Locale.LoadString(1067, "Latitude"));
			Assert.Equal("2931", Locale.LoadString(2931));
			Assert.Equal("7 of 9", Locale.FormatString("{0} of {1}", 7, 9));
			// The weather choosers' Next/OK gate compares the shown station with the no-station placeholder.
			Assert.NotEqual("Information_Default_Station", Locale.LoadString("Information_Default_Station"));
			Assert.Equal(Locale.LoadString("Information_Default_Station"), Locale.LoadString("SuperWizard_SelectDefaultEpwNone"));
		}
	}
}

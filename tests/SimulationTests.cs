using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using BelroVel;
using ManagedCore;
using ManagedCore.Weather.WeatherDataReader;
using PvEngineInterface;
using SunYear;
using Xunit;

namespace Tests
{
	public class SimulationTests
	{
		const float Lat = 39.74f, Lng = -105.18f, Tz = -7f;

		/// <summary>
		/// A year of EnergyPlus weather: clear days (direct normal and diffuse while the sun is up),
		/// 20 C, 2 m/s.
		/// </summary>
		static string WriteEpw(string dir)
		{
			var sb = new StringBuilder("LOCATION,Golden,CO,USA,TMY3,724666,39.74,-105.18,-7.0,1829.0\n");
			for (int i = 0; i < 7; i++) sb.Append("HEADER\n");
			int[] days = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
			for (int m = 1; m <= 12; m++)
				for (int d = 1; d <= days[m - 1]; d++)
					for (int h = 1; h <= 24; h++)
					{
						bool sun = h >= 8 && h <= 17;
						var f = new string[35];
						for (int i = 0; i < f.Length; i++) f[i] = "0";
						f[0] = "1999"; f[1] = m.ToString(); f[2] = d.ToString(); f[3] = h.ToString(); f[6] = "20";
						f[14] = sun ? "700" : "0"; f[15] = sun ? "100" : "0"; f[21] = "2";
						sb.Append(string.Join(",", f)).Append('\n');
					}
			string path = Path.Combine(dir, "site.epw");
			File.WriteAllText(path, sb.ToString());
			return path;
		}

		static MgSunYear<T> Year<T>(WeatherData wd, Func<WeatherData.SmyRecord, ISunDay<T>, T> value)
		{
			var year = new MgSunYear<T>(Lat, Lng, Tz, wd.GetRecordYears(), WeatherData.DAY_INTERVAL, WeatherData.TIME_INTERVAL);
			for (int m = 0; m < 12; m++)
				for (int d = 0; d < year.Months[m].Days.Length; d++)
				{
					ISunDay<T> day = year.Months[m].Days[d];
					for (int t = 0; t < day.Intervals.Length; t++)
						day.Intervals[t] = value(wd.GetRecord(m + 1, d + 1, day.SunRiseHour + t + 1), day);
				}
			return year;
		}

		[Fact]
		public void EquipmentSystemOverEpwWeatherGivesAYearOfAcOutput()
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			WeatherData wd = WeatherDataReader.ReadData(WriteEpw(dir));
			Directory.Delete(dir, true);

			// The year's plane-of-array insolation on a south roof at 30 degrees, as the session
			// builds it for a layout plane, with the weather's temperature and wind.
			var insolation = Year<ISunDayInsolationIntervalItem>(wd, (r, day) => InsolationUtil.ComputeInsolation(Lng, Lat, Tz, 30, 180,
				r.Year, r.Month, r.Day, r.Hour - 1, r.DirectNormal, r.Diffuse, 0.2f, day.SunRise, day.SunSet, day.SunRiseHour, day.SunSetHour, 0, 0f));
			var temperature = Year<float>(wd, (r, day) => r.Temperature);
			var wind = Year<float>(wd, (r, day) => r.Wind);

			var module = new ModuleDefinition();
			module.ParseDbLine("M250;Maker;250;30.5;8.2;37.8;8.7;1000;15;3;0;-0.45;-0.32;1650;992;40;46");
			var inverter = new InverterDefinition();
			inverter.ParseDbLine("I3000;Maker;4200;3800;600;200;500;18;3000;3000;97;96;96;2;2");

			// Two strings of eight modules (4 kW) on one 3 kW inverter.
			var system = new PvSystem(1);
			system.PvInverters[0] = new PvEngineInterface.PvInverter(2) { Derate = 0.96 * 0.9 };
			for (int s = 0; s < 2; s++)
			{
				system.PvInverters[0].PvStrings[s] = new PvEngineInterface.PvString(8);
				for (int j = 0; j < 8; j++)
					system.PvInverters[0].PvStrings[s].Modules[j] = new PvEngineInterface.PvModule();
			}
			var output = new MgSunYear<float>(Lat, Lng, Tz, wd.GetRecordYears(), 1, 60);
			system.PvInverters[0].HourlyAcOutput = new MgSunYear<float>(Lat, Lng, Tz, wd.GetRecordYears(), 1, 60);
			var lines = new Dictionary<ISunDay<float>, List<string>>();
			var shadingLines = new Dictionary<ISunDay<float>, List<string>>();

			Assert.True(new PvSimulatorEngine().ComputeSystemAc(() => false, output, new List<IPvInverterDef> { inverter },
				new List<IPvModuleDef> { module }, insolation, system, temperature, wind, true, lines, shadingLines));

			var hours = output.Months.SelectMany(m => m.Days).SelectMany(d => d.Intervals).ToArray();
			double poa = insolation.Months.SelectMany(m => m.Days).SelectMany(d => d.Intervals).Sum(i => i.DirectPlusDiffuseIncidentInsolation);
			// Watts and percent meet the engine's units: output never passes the 3000 W rating, and
			// the year's energy is a plausible share of what 4 kW of modules receive.
			Assert.InRange(hours.Max(), 2000f, 3000f);
			double ratio = hours.Sum() / (poa / 1000.0 * 4000.0);
			Assert.InRange(ratio, 0.6, 0.9);
			Assert.Equal(hours.Sum(), system.PvInverters[0].HourlyAcOutput.Months.SelectMany(m => m.Days).SelectMany(d => d.Intervals).Sum(), 0);
			Assert.Equal(365, lines.Count);
			Assert.Equal(16 * lines.Values.Sum(l => l.Count), shadingLines.Values.Sum(l => l.Count));
		}

		/// <summary>
		/// Runs DesignerDebug as its users do, in its own process (under Mono with MONO_IOMAP=all
		/// for its backslash paths), and gives what it printed.
		/// </summary>
		static string RunDesignerDebug(params string[] args)
		{
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesignerDebug.exe");
			string line = string.Join(" ", args.Select(a => "\"" + a + "\""));
			bool mono = Type.GetType("Mono.Runtime") != null;
			var start = new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\" " + line : line)
			{
				UseShellExecute = false,
				RedirectStandardOutput = true
			};
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (Process p = Process.Start(start))
			{
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return output;
			}
		}

		[Fact]
		public void DesignerDebugArguments()
		{
			string dir = Path.GetTempPath();
			// Anything but DUMP with a session folder and at most an engine DLL ends silently.
			Assert.Equal("", RunDesignerDebug());
			Assert.Equal("", RunDesignerDebug("DUMP"));
			Assert.Equal("", RunDesignerDebug("LIST", dir));
			Assert.Equal("", RunDesignerDebug("DUMP", dir, "a.dll", "b"));

			// An engine DLL without PvEngineOverride.PvEngineWrapper ends on its error line,
			// before any session is opened.
			string text = RunDesignerDebug("dump", dir, typeof(IPvSimulation).Assembly.Location);
			Assert.StartsWith("Loading engine dll:", text);
			Assert.Contains("...Error -", text);
			Assert.Contains("PvEngineOverride.PvEngineWrapper", text);
			Assert.DoesNotContain("Loading session", text);
		}
	}
}

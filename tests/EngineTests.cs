using System;
using System.Collections.Generic;
using System.Linq;
using BelroVel;
using PvEngineInterface;
using SunYear;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Every test runs the engine over the whole year and compares the outputs with each other, or
	/// with loose bounds taken from the design's ratings.
	/// </summary>
	public class EngineTests
	{
		// A site at 45° N; the year's series are laid out as 007's WeatherData builds them (day interval 1,
		// 60-minute intervals from sunrise), the shading as MgSkyline.GetHourlyShading (4 days, 60 minutes).
		const float Lat = 45f, Lon = -93f, Tz = -6f;
		/// <summary>
		/// One record year for each of the twelve months. 2001 is not a leap year, so February has
		/// 28 days.
		/// </summary>
		static readonly int[] Years = Enumerable.Repeat(2001, 12).ToArray();
		// A clear sky as a weather file gives it: 800 W/m² direct normal and 100 diffuse while the sun is up, none at night.
		static readonly MgSunYear<ISunDayInsolationIntervalItem> Insolation = Fill(new MgSunYear<ISunDayInsolationIntervalItem>(Lat, Lon, Tz, Years, 1, 60), (m, d, h, day) =>
		{
			// An hour counts as sunlit only when its midpoint lies strictly between sunrise and
			// sunset. With sunrise at 5.7, hour 5 (midpoint 5.5) stays dark and hour 6 is lit.
			float up = h + 0.5f > day.SunRise && h + 0.5f < day.SunSet ? 1f : 0f;
			// The series count months and days from 0 and the call counts them from 1, hence m + 1
			// and d + 1.
			return InsolationUtil.ComputeInsolation(Lon, Lat, Tz, 30, 180, 2001, m + 1, d + 1, h, 800f * up, 100f * up, 0.2f, day.SunRise, day.SunSet, day.SunRiseHour, day.SunSetHour, 0, 0f);
		});
		/// <summary>
		/// Temperature and wind stay constant all year, so differences between months come from the
		/// sun alone.
		/// </summary>
		static readonly MgSunYear<float> Temperature = Fill(new MgSunYear<float>(Lat, Lon, Tz, Years, 1, 60), (m, d, h, day) => 20f);
		static readonly MgSunYear<float> Wind = Fill(new MgSunYear<float>(Lat, Lon, Tz, Years, 1, 60), (m, d, h, day) => 2f);

		/// <summary>
		/// Writes every interval of the given year in place and returns the same instance, so it
		/// can seed the static fields. Interval t is passed the hour SunRiseHour + t: with sunrise
		/// hour 5, interval 0 gets 5.
		/// </summary>
		static MgSunYear<T> Fill<T>(MgSunYear<T> year, Func<int, int, int, ISunDay<T>, T> value)
		{
			for (int m = 0; m < 12; m++)
				for (int d = 0; d < year.Months[m].Days.Length; d++)
				{
					ISunDay<T> day = year.Months[m].Days[d];
					for (int t = 0; t < day.Intervals.Length; t++) day.Intervals[t] = value(m, d, day.SunRiseHour + t, day);
				}
			return year;
		}

		/// <summary>
		/// D carries the Data tag and None the NoData tag. The preset test relies on that tag
		/// rather than on None's 0.
		/// </summary>
		static EquipmentData<double> D(double v) => new EquipmentData<double>(v, EquipmentData<double>.DataType.Data);
		static readonly EquipmentData<double> None = new EquipmentData<double>(0, EquipmentData<double>.DataType.NoData);

		class Module : IPvModuleDef
		{
			public string Manufacturer => "m";
			public string Model => "250";
			public EquipmentData<double> InstallationHeight => new EquipmentData<double>(0);
			public EquipmentData<double> ModuleLength => None;
			public EquipmentData<double> ModuleWidth => None;
			public EquipmentData<double> ModuleHeight => None;
			/// <summary>
			/// Settable so that a test can replace this value in an object initializer.
			/// </summary>
			public EquipmentData<double> ModulePowerWattPeak { get; set; } = D(250);
			public EquipmentData<double> ModulePowerToleranceUpper => None;
			public EquipmentData<double> ModulePowerToleranceLower => None;
			public EquipmentData<double> ModuleMaxPowerVolt => D(30);
			public EquipmentData<double> ModuleMaxPowerCurrent => D(8.3);
			public EquipmentData<double> OpenCircuitVolt => D(37);
			public EquipmentData<double> ShortCircuitCurrent => D(8.9);
			public EquipmentData<double> MaxPowerTempCoef { get; set; } = D(-0.45);   // %/°C
			public EquipmentData<double> OpenCircuitVoltTemp => D(-0.12);
			public EquipmentData<double> NominalOperCellTemp { get; set; } = D(47);   // °C
			public EquipmentData<double> MaxSysVolt => D(600);
			public EquipmentData<double> MaxSysCurrent => D(15);
		}

		class Inverter : IPvInverterDef
		{
			/// <summary>
			/// AC maximum and power rating are the same number. The clipping test sets both to
			/// 1000.
			/// </summary>
			public Inverter(double rating) { MaxPowerAC = PowerRating = D(rating); }
			public string Manufacturer => "i";
			public string Model => "i";
			public EquipmentData<double> MaxInputV => D(500);
			public EquipmentData<double> MaxVoltDC => D(600);
			public EquipmentData<double> MinInputV => D(200);
			public EquipmentData<double> MaxPowerDC => None;
			public EquipmentData<double> MaxPowerAC { get; }
			public EquipmentData<double> EtaWeightedEff => D(95);   // %
			public EquipmentData<double> PowerRating { get; }
			public EquipmentData<double> CecWeightedEff => None;
		}

		// One inverter with one string of ten modules, the PvSystem as 007 lays a design out (inverter, strings, modules).
		static bool Run(out PvSystem system, out MgSunYear<float> total, double rating = 5000, Func<int, int, float> sun = null, IPvModuleDef module = null,
			SuspendCheckAction stop = null, Dictionary<ISunDay<float>, List<string>> debug = null, Dictionary<ISunDay<float>, List<string>> shadingDebug = null)
		{
			// Shading uses 4-day slots, so sun receives the slot index, not the day. Slot 5 of
			// June covers days 20 to 23, that is 21 to 24 June.
			var shading = Fill(new MgSunYear<float[]>(Lat, Lon, Tz, 4, 60), (m, d, h, day) => Enumerable.Repeat(sun == null ? 1f : sun(m, d), 2).ToArray());
			system = new PvSystem(1);
			var inverter = system.PvInverters[0] = new PvEngineInterface.PvInverter(1) { InverterDefinitionIndex = 0, Derate = 0.9,
				HourlyAcOutput = new MgSunYear<float>(Lat, Lon, Tz, Years, 1, 60) };
			inverter.PvStrings[0] = new PvString(10);
			for (int i = 0; i < 10; i++)
				inverter.PvStrings[0].Modules[i] = new PvModule { ModuleDefinitionIndex = 0, AnnualInsolationPlaneIndex = 0, ShadingProbability = shading };
			total = new MgSunYear<float>(Lat, Lon, Tz, Years, 1, 60);
			// Without a stop callback the run never suspends. Debug output is on only when a debug
			// dictionary is given.
			return new PvSimulatorEngine().ComputeSystemAc(stop ?? (() => false), total, new List<IPvInverterDef> { new Inverter(rating) },
				new List<IPvModuleDef> { module ?? new Module() }, Insolation, system, Temperature, Wind, debug != null, debug, shadingDebug);
		}

		/// <summary>
		/// Summed as double so that thousands of float intervals add up without float rounding.
		/// </summary>
		static double Sum(ISunMonth<float> month) => month.Days.Sum(d => d.Intervals.Sum(v => (double)v));

		[Fact]
		public void ClearDayIsDarkAtNightAndPeaksAtNoonBelowRating()
		{
			Assert.True(Run(out PvSystem system, out MgSunYear<float> total));
			// Index 5, 20 is 21 June.
			ISunDay<float> day = total.Months[5].Days[20];
			int peak = Array.IndexOf(day.Intervals, day.Intervals.Max());
			// At 93° W in zone -6, 3° west of the zone meridian, solar noon falls about 12 minutes
			// after 12:00.
			Assert.InRange(day.SunRiseHour + peak, 11, 13);
			// Ten 250 W modules make 2500 W peak, the upper bound. The 5000 W inverter does not
			// clip it.
			Assert.InRange(day.Intervals[peak], 1000f, 2500f);
			Assert.Equal(day.Intervals, system.PvInverters[0].HourlyAcOutput.Months[5].Days[20].Intervals);
			// Pairs each output interval with the insolation interval of the same month, day and
			// index. Both series share one layout, so the indices line up.
			var night = Enumerable.Range(0, 12).SelectMany(m => total.Months[m].Days.Select((ac, d) => (ac, sun: Insolation.Months[m].Days[d])))
				.SelectMany(x => x.ac.Intervals.Where((ac, t) => x.sun.Intervals[t].DirectPlusDiffuseIncidentInsolation == 0)).ToList();
			// Without this check an empty list would pass the All below.
			Assert.NotEmpty(night);
			Assert.All(night, ac => Assert.Equal(0f, ac));
		}

		[Fact]
		public void JuneYieldsMoreThanDecember()
		{
			Run(out _, out MgSunYear<float> total);
			Assert.True(Sum(total.Months[5]) > Sum(total.Months[11]));
		}

		[Fact]
		public void ShadingScalesTheOutputDayByDay()
		{
			Run(out _, out MgSunYear<float> sunny);
			Run(out _, out MgSunYear<float> half, sun: (m, d) => 0.5f);
			// Full shade in the shading slot of 21 to 24 June only.
			Run(out _, out MgSunYear<float> dark, sun: (m, d) => m == 5 && d == 5 ? 0f : 1f);
			Assert.InRange(half.Months.Sum(Sum), 0.3 * sunny.Months.Sum(Sum), 0.7 * sunny.Months.Sum(Sum));
			// Days 20 to 23 of June, the whole shaded slot, give nothing.
			Assert.All(dark.Months[5].Days.Skip(20).Take(4), day => Assert.All(day.Intervals, ac => Assert.Equal(0f, ac)));
			// 20 June lies in slot 4, so it matches the unshaded run exactly.
			Assert.Equal(sunny.Months[5].Days[19].Intervals, dark.Months[5].Days[19].Intervals);
		}

		[Fact]
		public void InverterRatedBelowItsDcInputClips()
		{
			Run(out _, out MgSunYear<float> total, rating: 1000);
			float[] noon = total.Months[5].Days[20].Intervals;
			Assert.Equal(1000f, noon.Max());
			// At least three intervals around noon sit at the 1000 W cap.
			Assert.True(noon.Count(v => v == 1000f) >= 3);
		}

		[Fact]
		public void NoDataValuesTakeThePresetsAndNoRatingNoPower()
		{
			// The NoData run must match explicit values of 45 °C and -0.5 %/°C exactly, so those
			// are the values NoData falls back to.
			Run(out _, out MgSunYear<float> presets, module: new Module { NominalOperCellTemp = D(45), MaxPowerTempCoef = D(-0.5) });
			Run(out _, out MgSunYear<float> noData, module: new Module { NominalOperCellTemp = None, MaxPowerTempCoef = None });
			Run(out _, out MgSunYear<float> noPower, module: new Module { ModulePowerWattPeak = None });
			Assert.Equal(presets.Months.Sum(Sum), noData.Months.Sum(Sum));
			Assert.Equal(0, noPower.Months.Sum(Sum));
		}

		[Fact]
		public void SuspendCheckThatSaysStopEndsTheRunWithFalse()
		{
			int calls = 0;
			// The check answers false for its first 40 calls and true from the 41st. By then no
			// July output has been written.
			Assert.False(Run(out _, out MgSunYear<float> total, stop: () => ++calls > 40));
			Assert.Equal(0f, Sum(total.Months[6]));
		}

		[Fact]
		public void DebugFillsOneLinePerIntervalAndPerModule()
		{
			var lines = new Dictionary<ISunDay<float>, List<string>>();
			var shading = new Dictionary<ISunDay<float>, List<string>>();
			Run(out _, out MgSunYear<float> total, debug: lines, shadingDebug: shading);
			ISunDay<float> day = total.Months[5].Days[20];
			Assert.Equal(day.Intervals.Length, lines[day].Count);
			// Ten modules give ten shading lines for each interval.
			Assert.Equal(10 * day.Intervals.Length, shading[day].Count);
			// A line begins with month and day counted from 1, then the first interval's hour,
			// then 0.
			Assert.StartsWith("6,21," + day.SunRiseHour + ",0,", lines[day][0]);
		}
	}
}

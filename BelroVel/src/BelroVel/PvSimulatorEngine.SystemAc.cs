using System;
using System.Collections.Generic;
using System.Globalization;
using PvEngineInterface;
using SunYear;

namespace BelroVel
{
	public partial class PvSimulatorEngine
	{
		/// <summary>
		/// Simulates the system interval by interval: each module's plane-of-array irradiance from
		/// annualInsolation times its share of the sun, its cell temperature by CellTemp and its DC
		/// power by DcPowr; each inverter's DC sum is turned into AC by DcToAc. Fills every inverter's
		/// HourlyAcOutput and totalAcOutput (watts), which the caller supplies laid out like the
		/// other series. Returns false as soon as SuspendCheck asks to stop.
		/// </summary>
		public unsafe bool ComputeSystemAc(SuspendCheckAction SuspendCheck, ISunYear<float> totalAcOutput,
			List<IPvInverterDef> inverterDefinitions,
			List<IPvModuleDef> moduleDefinitions,
			ISunYear<ISunDayInsolationIntervalItem> annualInsolation,
			PvSystem pvSystem,
			ISunYear<float> temperature, ISunYear<float> windSpeed, bool debug,
			Dictionary<ISunDay<float>, List<string>> dailyDebugHourlyBufs,
			Dictionary<ISunDay<float>, List<string>> dailyDebugHourlyShadingOutputBufs)
		{
			PvInverter[] inverters = pvSystem.PvInverters;
			double stepHours = totalAcOutput.TimeInterval / 60.0;

			// Datasheet values in the helpers' units: NOCT from Celsius to kelvin, the power
			// temperature coefficient and the efficiency from percent to fractions.
			double[] refpwr = new double[moduleDefinitions.Count];
			double[] pwrdgr = new double[moduleDefinitions.Count];
			double[] inoct = new double[moduleDefinitions.Count];
			double[] height = new double[moduleDefinitions.Count];
			for (int i = 0; i < moduleDefinitions.Count; i++)
			{
				IPvModuleDef def = moduleDefinitions[i];
				refpwr[i] = Use(def.ModulePowerWattPeak, 0.0);
				pwrdgr[i] = Use(def.MaxPowerTempCoef, -0.5) / 100.0;
				inoct[i] = Use(def.NominalOperCellTemp, 45.0) + 273.15;
				height[i] = Use(def.InstallationHeight, 0.0);
			}
			double[] pcrate = new double[inverters.Length];
			double[] efffp = new double[inverters.Length];
			double[] tmloss = new double[inverters.Length];
			int moduleCount = 0;
			for (int i = 0; i < inverters.Length; i++)
			{
				IPvInverterDef def = inverterDefinitions[inverters[i].InverterDefinitionIndex];
				pcrate[i] = Use(def.MaxPowerAC, Use(def.PowerRating, 0.0));
				efffp[i] = Use(def.EtaWeightedEff, 92.0) / 100.0;
				// The derate covers all losses from module to grid, the inverter's weighted
				// efficiency among them (DeratingFactor); DcToAc applies that efficiency itself, so
				// only the rest is taken off the DC side.
				tmloss[i] = 1.0 - inverters[i].Derate / efffp[i];
				foreach (PvString pvString in inverters[i].PvStrings)
				{
					moduleCount += pvString.Modules.Length;
				}
			}

			// Cell temperature state of each module, carried from one interval to the next.
			double[] dtime = new double[moduleCount];
			double[] suno = new double[moduleCount];
			double[] tmodo = new double[moduleCount];

			for (int m = 0; m < totalAcOutput.Months.Length; m++)
			{
				ISunMonth<float> month = totalAcOutput.Months[m];
				for (int d = 0; d < month.Days.Length; d++)
				{
					if (SuspendCheck())
					{
						return false;
					}
					ISunDay<float> day = month.Days[d];
					ISunDay<ISunDayInsolationIntervalItem> insolationDay = annualInsolation.Months[m].Days[d];
					float[] ambt = temperature.Months[m].Days[d].Intervals;
					float[] wind = windSpeed.Months[m].Days[d].Intervals;
					int calendarDay = d * totalAcOutput.DayInterval;
					List<string> lines = null;
					List<string> shadingLines = null;
					if (debug)
					{
						lines = DebugLines(dailyDebugHourlyBufs, day);
						shadingLines = DebugLines(dailyDebugHourlyShadingOutputBufs, day);
					}
					for (int t = 0; t < day.Intervals.Length; t++)
					{
						ISunDayInsolationIntervalItem insolation = insolationDay.Intervals[t];
						int hour = day.SunRiseHour + t;
						double total = 0.0;
						int k = 0;
						for (int i = 0; i < inverters.Length; i++)
						{
							double dc = 0.0;
							for (int s = 0; s < inverters[i].PvStrings.Length; s++)
							{
								PvModule[] modules = inverters[i].PvStrings[s].Modules;
								for (int j = 0; j < modules.Length; j++, k++)
								{
									int def = modules[j].ModuleDefinitionIndex;
									// The day starts after a night long enough for the module to
									// settle at ambient temperature.
									if (t == 0)
									{
										dtime[k] = Math.Max(24.0 - day.Intervals.Length * stepHours, stepHours);
										suno[k] = 0.0;
										tmodo[k] = ambt[t] + 273.15;
									}
									double shading = Shading(modules[j].ShadingProbability, m, calendarDay, hour);
									double poa = insolation.DirectPlusDiffuseIncidentInsolation * shading;
									double dt = dtime[k], sn = suno[k], tm = tmodo[k];
									double pvt = CellTemp(inoct[def], height[def], poa, ambt[t], wind[t], &dt, &sn, &tm);
									// CellTemp leaves its state alone without sun, so the pause
									// before the next sunlit interval grows.
									if (poa <= 0.0)
									{
										dt += stepHours;
									}
									dtime[k] = dt;
									suno[k] = sn;
									tmodo[k] = tm;
									double moduleDc = DcPowr(25.0, refpwr[def], pwrdgr[def], tmloss[i], poa, pvt);
									dc += moduleDc;
									if (debug)
									{
										shadingLines.Add(string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4},{5},{6:0.####},{7:0.##},{8:0.##},{9:0.##}",
											m + 1, calendarDay + 1, hour, i, s, j, shading, poa, pvt, moduleDc));
									}
								}
							}
							double ac = DcToAc(pcrate[i], efffp[i], dc);
							inverters[i].HourlyAcOutput.Months[m].Days[d].Intervals[t] = (float)ac;
							total += ac;
							if (debug)
							{
								lines.Add(string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4:0.##},{5:0.##},{6:0.##},{7:0.##},{8:0.##},{9:0.##}",
									m + 1, calendarDay + 1, hour, i, insolation.DirectPlusDiffuseIncidentInsolation, insolation.DiffuseIncidentInsolation, ambt[t], wind[t], dc, ac));
							}
						}
						day.Intervals[t] = (float)total;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// A value marked NoData is not used: the program's preset for new equipment stands in, or 0
		/// where there is no output without it.
		/// </summary>
		private static double Use(EquipmentData<double> value, double otherwise)
		{
			return value.Type == EquipmentData<double>.DataType.NoData ? otherwise : value.Value;
		}

		/// <summary>
		/// The module's share of the sun in a clock hour: the mean over its sample points (1 in full
		/// sun, 0 in full shade). A shading day may stand for several calendar days, and its
		/// intervals start at its own sunrise. A module without a series is unshaded.
		/// </summary>
		private static double Shading(ISunYear<float[]> shading, int month, int calendarDay, int hour)
		{
			if (shading == null)
			{
				return 1.0;
			}
			ISunDay<float[]>[] days = shading.Months[month].Days;
			ISunDay<float[]> day = days[Math.Min(calendarDay / shading.DayInterval, days.Length - 1)];
			if (day.Intervals.Length == 0)
			{
				return 1.0;
			}
			float[] points = day.Intervals[Math.Max(0, Math.Min(hour - day.SunRiseHour, day.Intervals.Length - 1))];
			double sum = 0.0;
			foreach (float p in points)
			{
				sum += p;
			}
			return sum / points.Length;
		}

		/// <summary>
		/// The day's list of debug lines, keyed by the day of totalAcOutput.
		/// </summary>
		private static List<string> DebugLines(Dictionary<ISunDay<float>, List<string>> bufs, ISunDay<float> day)
		{
			List<string> lines;
			if (!bufs.TryGetValue(day, out lines))
			{
				lines = new List<string>();
				bufs.Add(day, lines);
			}
			return lines;
		}
	}
}

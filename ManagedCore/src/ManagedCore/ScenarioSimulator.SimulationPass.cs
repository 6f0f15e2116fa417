using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using PvEngineInterface;
using SunYear;
using BelroVel;

namespace ManagedCore
{
	public partial class ScenarioSimulator
	{
		/// <summary>
		/// One simulation pass of the worker. While the AC output is Processing it builds the
		/// engine's PvSystem from the design's inverters, DC connections, strings and modules, runs
		/// the engine (or its override) over the year's insolation, temperature and wind of the
		/// session, hands each inverter its hourly output and sets the statuses. A design with no
		/// connected module, or missing equipment, is reported PvSystemIncomplete and not run. The
		/// insolation colour maps are left to UpdateInsolationColorMapsOrRequestSuspend, which the
		/// worker calls next. Returns true when a suspend stopped the pass.
		/// </summary>
		private bool SimulateReSimulateInsolationColorMaps()
		{
			if (AcStatus != Status.Processing) return false;

			designWarningInfos.Clear();
			List<PvLayoutPlane> planes = model.MountingModel.PvLayoutPlanes;
			List<IPvInverterDef> inverterDefinitions = new List<IPvInverterDef>();
			List<IPvModuleDef> moduleDefinitions = new List<IPvModuleDef>();
			List<PvInverter> inverters = model.PvInverters.ToList();
			List<PvModule> modules = new List<PvModule>();
			PvSystem pvSystem = new PvSystem(inverters.Count);
			bool systemComplete = inverters.Count > 0;

			for (int i = 0; i < inverters.Count; i++)
			{
				PvInverter inv = inverters[i];
				List<PvString> strings = inv.GetNonEmptyPvStrings();
				bool inverterComplete = inv.Definition != null && strings.Count > 0;
				PvEngineInterface.PvInverter engineInverter = new PvEngineInterface.PvInverter(strings.Count);
				if (inv.Definition != null)
				{
					engineInverter.InverterDefinitionIndex = IndexOf(inverterDefinitions, inv.Definition);
					engineInverter.Derate = model.DeratingFactor.ComputeAcToDcDerateFactorForInverter(inv);
				}
				for (int s = 0; s < strings.Count; s++)
				{
					PvEngineInterface.PvString engineString = new PvEngineInterface.PvString(strings[s].PvModules.Count);
					engineString.UsesSolarMagic = strings[s].UsesSolarMagic;
					for (int j = 0; j < strings[s].PvModules.Count; j++)
					{
						PvModule pvm = strings[s].PvModules[j];
						if (pvm.ModuleDefinition == null)
						{
							inverterComplete = false;
							continue;
						}
						engineString.Modules[j] = new PvEngineInterface.PvModule
						{
							ModuleDefinitionIndex = IndexOf(moduleDefinitions, pvm.ModuleDefinition),
							AnnualInsolationPlaneIndex = Math.Max(0, planes.IndexOf(pvm.PvLayoutPlane))
						};
						modules.Add(pvm);
					}
					engineInverter.PvStrings[s] = engineString;
				}
				pvSystem.PvInverters[i] = engineInverter;
				inv.SystemStatus = inverterComplete ? SystemStatuses.PvSystemOk : SystemStatuses.PvSystemIncomplete;
				inv.AcStatus = Status.Processing;
				// An inverter without a definition leaves the whole design incomplete; one that is
				// only not wired yet is simulated with no output.
				if (inv.Definition == null) systemComplete = false;
				if (inv.LimitCheckSystemWarningInfo.Count > 0)
				{
					designWarningInfos.Add(new DesignWarningInfo(DesignWarning.InverterError, inv.Definition == null ? string.Empty : inv.Name));
				}
			}
			systemComplete = systemComplete && modules.Count > 0 && modules.Count == pvSystem.PvInverters.Sum(a => a.PvStrings.Sum(b => b.Modules.Length));

			if (!systemComplete)
			{
				foreach (PvInverter inv in inverters)
				{
					inv.SystemStatus = SystemStatuses.PvSystemIncomplete;
					inv.BufferedSystemWarningInfo = new ObservableCollection<SystemWarningInfo>(inv.LimitCheckSystemWarningInfo);
					inv.UpdateSimulationResults();
				}
				SystemStatus = SystemStatuses.PvSystemIncomplete;
				return false;
			}
			SystemStatus = SystemStatuses.PvSystemOk;

			// Each module's share of the sun from the skyline samples of its plane, on the sun
			// path's days and hours; a module on a plane without samples is left unshaded (null).
			Session session = model.ParentScenarioManager.ParentSession;
			int k = 0;
			foreach (PvEngineInterface.PvInverter engineInverter in pvSystem.PvInverters)
			{
				foreach (PvEngineInterface.PvString engineString in engineInverter.PvStrings)
				{
					foreach (PvEngineInterface.PvModule engineModule in engineString.Modules)
					{
						MgSunYear<Dictionary<Point, float>> shading = modules[k++].GetHourlyShading(SimulationMustBeSuspended);
						if (SimulationMustBeSuspended()) return true;
						engineModule.ShadingProbability = null == shading ? null : ToShadingProbability(session, shading);
					}
				}
			}

			// The engine takes one insolation year; the design's modules lie on its first layout
			// plane (the shed mounting model has one).
			ISunYear<ISunDayInsolationIntervalItem> annualInsolation = planes[0].HourlyInsolation;
			MgSunYear<float> temperature = session.GetHourlyTemperature();
			MgSunYear<float> windSpeed = session.GetHourlyWindSpeed();
			if (SimulationMustBeSuspended()) return true;

			int[] years = session.WeatherDataOrDefault.GetRecordYears();
			MgSunYear<float> totalAcOutput = NewHourlySeries(session, years);
			List<MgSunYear<float>> inverterOutputs = new List<MgSunYear<float>>();
			foreach (PvEngineInterface.PvInverter engineInverter in pvSystem.PvInverters)
			{
				MgSunYear<float> output = NewHourlySeries(session, years);
				engineInverter.HourlyAcOutput = output;
				inverterOutputs.Add(output);
			}

			bool debug = debugForceDumpOnPrimaryInput;
			Dictionary<ISunDay<float>, List<string>> debugLines = new Dictionary<ISunDay<float>, List<string>>();
			Dictionary<ISunDay<float>, List<string>> debugShadingLines = new Dictionary<ISunDay<float>, List<string>>();
			if (!engineOverride.ComputeSystemAc(SimulationMustBeSuspended, totalAcOutput, inverterDefinitions, moduleDefinitions,
												annualInsolation, pvSystem, temperature, windSpeed, debug,
												debugLines, debugShadingLines))
			{
				return true;
			}

			for (int i = 0; i < inverters.Count; i++)
			{
				PvInverter inv = inverters[i];
				inv.BufferedHourlyAcOutput = inverterOutputs[i];
				inv.BufferedSystemWarningInfo = new ObservableCollection<SystemWarningInfo>(inv.LimitCheckSystemWarningInfo);
				inv.UpdateSimulationResults();
				if (inv.SystemStatus == SystemStatuses.PvSystemOk) inv.AcStatus = Status.Complete;
			}
			hourlyAcOutput = totalAcOutput;

			if (debug)
			{
				WriteDumps(totalAcOutput, debugLines, debugShadingLines, inverters, pvSystem, modules);
				debugForceDumpOnPrimaryInput = false;
			}
			AcStatus = Status.Complete;
			return false;
		}

		private static int IndexOf<T>(List<T> list, T item)
		{
			int index = list.IndexOf(item);
			if (index >= 0) return index;
			list.Add(item);
			return list.Count - 1;
		}

		/// <summary>
		/// An hourly series laid out like the session's weather series (and so like the insolation
		/// the engine reads), to take AC output.
		/// </summary>
		private static MgSunYear<float> NewHourlySeries(Session session, int[] years)
		{
			return new MgSunYear<float>(session.Latitude, session.Longitude, session.TimeZone, years,
										Weather.WeatherDataReader.WeatherData.DAY_INTERVAL, Weather.WeatherDataReader.WeatherData.TIME_INTERVAL);
		}

		/// <summary>
		/// The module's interpolated shading (one value per sample point of the module, 1 in full
		/// sun) as the engine's shading probabilities, on the same sun-path days and hours.
		/// </summary>
		private static ISunYear<float[]> ToShadingProbability(Session session, MgSunYear<Dictionary<Point, float>> shading)
		{
			MgSunYear<float[]> result = new MgSunYear<float[]>(session.Latitude, session.Longitude, session.TimeZone,
															   MgSession.SUNPATHS_DAY_INTERVAL, MgSession.HOURLY_INTERVALS);
			for (int m = 0; m < result.Months.Length; m++)
			{
				for (int d = 0; d < result.Months[m].Days.Length; d++)
				{
					float[][] intervals = result.Months[m].Days[d].Intervals;
					for (int i = 0; i < intervals.Length; i++)
					{
						intervals[i] = shading.Months[m].Days[d].Intervals[i].Values.ToArray();
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Writes the debug dump files whose paths SetDumpDebug set, as CSV: the engine's debug
		/// lines and its hourly shading lines per module (day by day, as the engine wrote them),
		/// the electrical limits and warnings of each inverter, and the module positions in the
		/// order the engine numbers inverters, strings and modules.
		/// </summary>
		private void WriteDumps(ISunYear<float> totalAcOutput,
								Dictionary<ISunDay<float>, List<string>> debugLines,
								Dictionary<ISunDay<float>, List<string>> debugShadingLines,
								List<PvInverter> inverters, PvSystem pvSystem, List<PvModule> modules)
		{
			CultureInfo c = CultureInfo.InvariantCulture;
			WriteDayLines(pathForDumpOnPrimaryInput, totalAcOutput, debugLines);
			WriteDayLines(pathForDumpOnHourlyOutputChange, totalAcOutput, debugShadingLines);

			if (!string.IsNullOrEmpty(pathForDumpOnPrimaryOutput))
			{
				using (StreamWriter w = new StreamWriter(pathForDumpOnPrimaryOutput))
				{
					w.WriteLine("Inverter,Model,VMin,VMax,VocMax,Pdc,Pac,Idc");
					for (int i = 0; i < inverters.Count; i++)
					{
						PvInverter inv = inverters[i];
						w.WriteLine(string.Format(c, "{0},{1},{2},{3},{4},{5},{6},{7}", i, inv.Definition.Model,
												  inv.VMin, inv.VMax, inv.VocMax, inv.Pdc, inv.Pac, inv.Idc));
					}
					w.WriteLine("Inverter,Warning,Value,Limit,Temp");
					for (int i = 0; i < inverters.Count; i++)
					{
						foreach (SystemWarningInfo info in inverters[i].LimitCheckSystemWarningInfo)
						{
							w.WriteLine(string.Format(c, "{0},{1},{2},{3},{4}", i, info.Error, info.Value, info.Limit, info.Temp));
						}
					}
				}
			}

			if (!string.IsNullOrEmpty(pathForDumpOnSecondaryOutput))
			{
				using (StreamWriter w = new StreamWriter(pathForDumpOnSecondaryOutput))
				{
					w.WriteLine("Inverter,String,Module,Plane,X,Y,Orientation");
					int k = 0;
					for (int i = 0; i < pvSystem.PvInverters.Length; i++)
					{
						for (int s = 0; s < pvSystem.PvInverters[i].PvStrings.Length; s++)
						{
							for (int j = 0; j < pvSystem.PvInverters[i].PvStrings[s].Modules.Length; j++)
							{
								PvModule pvm = modules[k++];
								w.WriteLine(string.Format(c, "{0},{1},{2},{3},{4},{5},{6}", i, s, j,
														  pvSystem.PvInverters[i].PvStrings[s].Modules[j].AnnualInsolationPlaneIndex,
														  pvm.CenterPosition.X, pvm.CenterPosition.Y, pvm.Orientation));
							}
						}
					}
				}
			}
		}

		private static void WriteDayLines(string path, ISunYear<float> days, Dictionary<ISunDay<float>, List<string>> lines)
		{
			if (string.IsNullOrEmpty(path)) return;
			using (StreamWriter w = new StreamWriter(path))
			{
				foreach (ISunMonth<float> month in days.Months)
				{
					foreach (ISunDay<float> day in month.Days)
					{
						List<string> dayLines;
						if (!lines.TryGetValue(day, out dayLines)) continue;
						foreach (string line in dayLines) w.WriteLine(line);
					}
				}
			}
		}
	}
}

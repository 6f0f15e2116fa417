using System;
using System.Collections.Generic;
using PvEngineInterface;
using SunYear;

namespace BelroVel
{
	public partial class PvSimulatorEngine
	{
		// TODO issue 5: ComputeSystemAc is written there; this placeholder only lets the branch build.
		public bool ComputeSystemAc(SuspendCheckAction SuspendCheck, ISunYear<float> totalAcOutput,
			List<IPvInverterDef> inverterDefinitions,
			List<IPvModuleDef> moduleDefinitions,
			ISunYear<ISunDayInsolationIntervalItem> annualInsolation,
			PvSystem pvSystem,
			ISunYear<float> temperature, ISunYear<float> windSpeed, bool debug,
			Dictionary<ISunDay<float>, List<string>> dailyDebugHourlyBufs,
			Dictionary<ISunDay<float>, List<string>> dailyDebugHourlyShadingOutputBufs)
		{
			throw new NotImplementedException();
		}
	}
}

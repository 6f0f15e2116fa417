using System.Collections.Generic;
using SunYear;

namespace PvEngineInterface
{
    /// <summary>
    /// should be a return t/f if suspended, else true/false based on solution outcome
    /// </summary>
    /// <returns></returns>
    public delegate bool SuspendCheckAction();

    /// <summary>
    /// Implementations fill the supplied output series instead of returning one; the bool result is
    /// the only status signal.
    /// </summary>
    public interface IPvSimulation
    {
        /// <summary>
        /// SuspendCheck lets the caller halt a long run; the two debug dictionaries are keyed by
        /// day object, so lookups depend on passing the same day instances.
        /// </summary>
        bool ComputeSystemAc(SuspendCheckAction SuspendCheck, ISunYear<float> totalAcOutput, 
            List<IPvInverterDef> inverterDefinitions, 
            List<IPvModuleDef> moduleDefinitions,
            ISunYear<ISunDayInsolationIntervalItem> annualInsolation,
            PvSystem pvSystem,
            ISunYear<float> temperature, ISunYear<float> windSpeed, bool debug,
            Dictionary<ISunDay<float>, List<string>> dailyDebugHourlyBufs,
            Dictionary<ISunDay<float>, List<string>> dailyDebugHourlyShadingOutputBufs);
    }
}

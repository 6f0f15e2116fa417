using System;
using System.Globalization;
using System.IO;
using ManagedCore;
using ManagedGui.ViewModels;

namespace ManagedGui
{
    /// <summary>
    /// Writes a test script, in the form DoCommandTester.RunScript reads ("COMMAND; field; ..."),
    /// that sets the open session's temperatures and every design's slope, azimuth, module and
    /// deratings as they are now, and exports each design's results to a CSV file beside the script.
    /// </summary>
    public static class DoCommandTesterScriptGenerator
    {
        public const string ScriptFileName = "GeneratedTestScript.txt";

        public static string Generate()
        {
            ScenarioManagerController scenarioManagerController = GuiRootViewModel.Instance.ScenarioManagerController;
            string scriptPath = Path.Combine(MgPath.ScriptsDir, ScriptFileName);
            using (StreamWriter writer = File.CreateText(scriptPath))
            {
                writer.WriteLine("; Generated {0}", DateTime.Now.ToString("s", CultureInfo.InvariantCulture));
                SessionController sessionController = ManagedGuiRoot.Instance.mSessionProperties.SessionController;
                if (sessionController != null)
                {
                    writer.WriteLine(Line("SET_MIN_TEMP", sessionController.MinTemperature));
                    writer.WriteLine(Line("SET_MAX_TEMP", sessionController.MaxTemperature));
                }
                if (scenarioManagerController != null)
                {
                    foreach (ScenarioController scenarioController in scenarioManagerController.ScenarioControllers)
                    {
                        string name = scenarioController.ScenarioName;
                        Scenario scenario = scenarioController.Scenario;
                        PvLayoutPlane plane = scenarioController.MountingModelController.SelectedLayoutPlane;
                        writer.WriteLine(Line("CHANGE_SLOPE", name, plane.Slope));
                        writer.WriteLine(Line("CHANGE_AZIMUTH", name, plane.Azimuth));
                        if (scenario.ModuleDefinition.Source == Equipment.EquipmentSource.Database)
                            writer.WriteLine(Line("CHANGE_SCENARIO_MODULE", name, scenario.ModuleDefinition.Manufacturer, scenario.ModuleDefinition.Model));
                        DeratingFactor df = scenario.DeratingFactor;
                        writer.WriteLine(Line("SET_DERATINGS", name, df.PvModuleNameplateDcRating, df.Mismatch, df.DiodesAndConnections,
                            df.DcWiring, df.AcWiring, df.Soiling, df.SystemAvailability));
                        writer.WriteLine(Line("EXPORT", name, Path.Combine(MgPath.ScriptsDir, name + ".csv")));
                    }
                }
            }
            return scriptPath;
        }

        /// <summary>
        /// One script line: the command and its fields separated by "; ", numbers in invariant
        /// culture (the reader parses them so).
        /// </summary>
        private static string Line(string command, params object[] fields)
        {
            string[] parts = new string[fields.Length + 1];
            parts[0] = command;
            for (int i = 0; i < fields.Length; i++)
                parts[i + 1] = Convert.ToString(fields[i], CultureInfo.InvariantCulture);
            return string.Join("; ", parts);
        }
    }
}

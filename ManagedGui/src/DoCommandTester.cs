/*
 * Runs a plain-text test script against the live GUI, one command per line, and records progress
 * in a .run file in the temp directory. RunScript reads lines on the calling thread, checks
 * ScriptStopped, updates the progress view model, and hands each line to ExecuteCommand.
 * ExecuteCommand splits the line on semicolons and looks up the first field in the Command table.
 * Each table entry marshals its parameters synchronously onto the GUI dispatcher, where the
 * matching OnDispatcher method does the work, usually on a scenario found by name and mostly
 * through DoCommand.Invoke. Fixed sleeps and a polling loop give the GUI time between steps.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using ManagedLocale;

namespace ManagedGui
{
    public static class DoCommandTester
    {
        public static void RunScript(string scriptFileName)
        {
            // The log is named after the script plus .run, so script test.txt gives test.txt.run
            // in the temp folder; File.CreateText overwrites it on each run.
            using (StreamReader lReader = new StreamReader(scriptFileName))
            using (StreamWriter lWriter = File.CreateText(String.Concat(Path.GetTempPath(), Path.DirectorySeparatorChar, Path.GetFileName(scriptFileName), ".run")))
            {
                String lLine;
                // Line numbers start at 1 and count every line, blank and comment lines included,
                // so they match the script file.
                Int32 iLineNum = 1;
                while ((lLine = lReader.ReadLine()) != null)
                {
                    // The stop flag is checked only before a line starts, so a stop request takes
                    // effect after the current command finishes.
                    if (ScriptStopped) { lWriter.WriteLine("Script stopped by user"); return; }
                    // Each line is written and flushed before it runs. If ExecuteCommand throws,
                    // the exception leaves RunScript and the log ends with that line without its
                    // OK marker, which shows where the script failed.
                    lWriter.Write("{0}\t{1}", iLineNum, lLine);
                    lWriter.Flush();
                    // Dispatcher.Invoke is synchronous, so the lambda reads iLineNum and lLine
                    // before the increment below changes them.
                    ManagedGui.ViewModels.GuiRootViewModel.Instance.Dispatcher.Invoke((Action)(() =>
                    {
                        TestScriptProgressViewModel progressViewModel = ManagedGuiRoot.Instance.TestScriptProgressViewModel;
                        string strCol1 = String.Format("{0}\t{1}", iLineNum, lLine);
                        progressViewModel.ProgressDescriptionLineOne = strCol1;
                        // ProgressValue holds the current line number, not a fraction of the
                        // script.
                        progressViewModel.ProgressValue = iLineNum;
                    }));
                    ExecuteCommand(lLine, iLineNum++);
                    lWriter.WriteLine("\tOK");
                }
            }
        }

        /// <summary>
        /// Any failure, including an unknown command name, is wrapped in an ArgumentException. Its
        /// message holds the raw line, the inner message, and then the line number appended with no
        /// separator.
        /// </summary>
        private static void ExecuteCommand(string line, int iLine)
        {
            try
            {
                //ignore blank and comment lines
                if (line.Trim() == String.Empty || line.StartsWith(";")) { return; }

                // Example: 'change_slope; Roof A ; 30' splits into 'change_slope', 'Roof A' and
                // '30' after trimming; the first field is the command and the rest form the
                // parameter array. A comment marker is recognized only as the very first character
                // of the untrimmed line.
                String[] lParts = line.Split(new Char[] { ';' });
                for (Int32 i = 0; i < lParts.Length; i++) { lParts[i] = lParts[i].Trim(); }

                List<String> lParms = lParts.ToList();
                String lCommand = lParms[0];
                lParms.RemoveAt(0);

                // Keys are upper case and the lookup upper-cases the command, so command names are
                // case-insensitive; an unlisted name throws KeyNotFoundException, which the catch
                // below wraps.
                Command[lCommand.ToUpperInvariant()](lParms.ToArray());
            }
            catch (Exception ex)
            {
                throw new ArgumentException(String.Format("Error on Input [{0}]{1}Error detail: {2}{3}", line, Environment.NewLine, ex.Message, iLine));
            }
        }

        private delegate void CommandDelegate<T>(params T[] t);
        private const string Undo = "Undo";
        private const string Redo = "Redo";
        /// <summary>
        /// Maps script command names to handlers. Every handler receives the remaining fields as
        /// strings in an object array and reads them by position.
        /// </summary>
        private static readonly Dictionary<string, CommandDelegate<object>> Command = new Dictionary<string, CommandDelegate<object>>
        {
            { "EXPORT".ToUpperInvariant(), ExportCsvFile },
            { "IMPORT".ToUpperInvariant(), ImportFvFile },
            { "NEW".ToUpperInvariant(), NewScenarioFile },
            { "CHANGE_SLOPE".ToUpperInvariant(), ChangeSlope },
            { "CHANGE_AZIMUTH".ToUpperInvariant(), ChangeAzimuth },
            { "CHANGE_SCENARIO_MODULE".ToUpperInvariant(), ChangeScenarioModule },
            { "SET_DERATINGS".ToUpperInvariant(), SetDeratings },
            { "DELETE_SCENARIO".ToUpperInvariant(), DeleteScenario },
            { "UNDO".ToUpperInvariant(), UndoLastCommand },
            { "REDO".ToUpperInvariant(), RedoNextCommand },
            { "SET_SITE_NAME".ToUpperInvariant(), SetScenarioSiteName },
            { "SET_MIN_TEMP".ToUpperInvariant(), SetSessionMinTemp },
            { "SET_MAX_TEMP".ToUpperInvariant(), SetSessionMaxTemp },
        };

        /// <summary>
        /// Reads the GUI's scenario manager directly when already on the UI thread; otherwise it
        /// fetches it through a synchronous Dispatcher.Invoke, so both the script thread and the
        /// OnDispatcher methods can use it.
        /// </summary>
        private static ScenarioManagerController ScenarioManagerController
        {
            get
            {
                if (ManagedGui.ViewModels.GuiRootViewModel.Instance.Dispatcher.CheckAccess() == true)
                    return ManagedGui.ViewModels.GuiRootViewModel.Instance.ScenarioManagerController;
                else
                    return ManagedGui.ViewModels.GuiRootViewModel.Instance.Dispatcher.Invoke(() => { return ManagedGui.ViewModels.GuiRootViewModel.Instance.ScenarioManagerController; }) as ScenarioManagerController;
            }
        }

        /// <summary>
        /// Uses the same on-thread or marshalled pattern to read the user's stop request from the
        /// progress view model.
        /// </summary>
        private static bool ScriptStopped
        {
            get
            {
                if (ManagedGuiRoot.Instance.Dispatcher.CheckAccess() == true)
                    return ManagedGuiRoot.Instance.TestScriptProgressViewModel.ScriptStopped;
                else
                    return ManagedGui.ViewModels.GuiRootViewModel.Instance.Dispatcher.Invoke(() => { return ManagedGuiRoot.Instance.TestScriptProgressViewModel.ScriptStopped; });
            }
        }

        private static void SetScenarioSiteNameOnDispatcher(params Object[] parameters)
        {
            // Parameters: the scenario's current name, then the new name assigned to its
            // ScenarioName.
            ScenarioController lScenarioController = ScenarioManagerController.GetScenarioControllerByName(Convert.ToString(parameters[0], CultureInfo.InvariantCulture.NumberFormat));
            lScenarioController.ScenarioName = Convert.ToString(parameters[1], CultureInfo.InvariantCulture.NumberFormat);
        }

        private static void SetScenarioSiteName(params Object[] parameters)
        {
            // The parameters array is wrapped in a one-element array, so the dispatcher passes it
            // as the single params argument instead of spreading its items. Every wrapper below
            // does the same.
            ManagedGuiRoot.Instance.Dispatcher.Invoke((CommandDelegate<object>)SetScenarioSiteNameOnDispatcher, new Object[] { parameters });
        }

        private static void SetSessionMinTempOnDispatcher(params Object[] parameters)
        {
            // Parameter 0 is parsed with invariant culture, so '12.5' means twelve and a half
            // whatever the machine's locale.
            ManagedGuiRoot.Instance.mSessionProperties.SessionController.MinTemperature = Convert.ToDouble(parameters[0], CultureInfo.InvariantCulture.NumberFormat);
        }

        private static void SetSessionMinTemp(params Object[] parameters)
        {
            ManagedGuiRoot.Instance.Dispatcher.Invoke((CommandDelegate<object>)SetSessionMinTempOnDispatcher, new Object[] { parameters });
        }

        private static void SetSessionMaxTempOnDispatcher(params Object[] parameters)
        {
            // Parsed the same way as the minimum; parameter 0 sets MaxTemperature.
            ManagedGuiRoot.Instance.mSessionProperties.SessionController.MaxTemperature = Convert.ToDouble(parameters[0], CultureInfo.InvariantCulture.NumberFormat);
        }

        private static void SetSessionMaxTemp(params Object[] parameters)
        {
            ManagedGuiRoot.Instance.Dispatcher.Invoke((CommandDelegate<object>)SetSessionMaxTempOnDispatcher, new Object[] { parameters });
        }

        private static void ChangeScenarioModuleOnDispatcher(params Object[] parameters)
        {
            // Parameters: scenario name, manufacturer, model. The equipment lookup result is cast
            // with as, so anything that is not a ModuleDefinition reaches the command as null.
            ScenarioController lScenarioController = ScenarioManagerController.GetScenarioControllerByName(Convert.ToString(parameters[0], CultureInfo.InvariantCulture.NumberFormat));
            String lManufacturer = parameters[1] as String;
            String lModel = parameters[2] as String;

            DoCommand.Invoke(new ChangeScenarioModuleCommand(lScenarioController.Scenario, ManagedCore.ModuleDatabase.Instance.GetEquipmentViaManufacturerAndModel(lManufacturer, lModel) as ManagedCore.ModuleDefinition));
        }

        private static void ChangeScenarioModule(params Object[] parameters)
        {
            ManagedGuiRoot.Instance.Dispatcher.Invoke((CommandDelegate<object>)ChangeScenarioModuleOnDispatcher, new Object[] { parameters });
        }

        /// <summary>
        /// Reads the AC status from the scenario's latest results state, marshalling to the UI
        /// thread when called from the script thread.
        /// </summary>
        private static ManagedCore.ScenarioSimulator.Status GetScenarioStatus(ScenarioController scenarioController)
        {
            if (ManagedGui.ViewModels.GuiRootViewModel.Instance.Dispatcher.CheckAccess() == true)
                return scenarioController.ScenarioResults.ResultsStateChangeEventArgs.AcStatus;
            else
                return (ManagedCore.ScenarioSimulator.Status)ManagedGui.ViewModels.GuiRootViewModel.Instance.Dispatcher.Invoke(() => { return scenarioController.ScenarioResults.ResultsStateChangeEventArgs.AcStatus; });
        }

        private static void ExportCsvFile(params Object[] parameters)
        {
            ScenarioController lScenarioController = ScenarioManagerController.GetScenarioControllerByName(Convert.ToString(parameters[0], CultureInfo.InvariantCulture.NumberFormat));
            // Polls once a second on the script thread until the simulation reports Complete.
            // There is no time limit, so a scenario that never completes holds the script here.
            while (GetScenarioStatus(lScenarioController) != ManagedCore.ScenarioSimulator.Status.Complete) //No simulation run active, Results are ready
            {
                Thread.Sleep(1000);
            }

            // On the dispatcher, the scenario is looked up again by the same name and exported to
            // the file named in parameter 1.
            ManagedGuiRoot.Instance.Dispatcher.Invoke((CommandDelegate<object>)ExportCsvFileOnDispatcher, new Object[] { parameters });
        }

        private static void ExportCsvFileOnDispatcher(params Object[] parameters)
        {
            ScenarioController lScenarioController = ScenarioManagerController.GetScenarioControllerByName(Convert.ToString(parameters[0], CultureInfo.InvariantCulture.NumberFormat));
            String lExportFileName = Convert.ToString(parameters[1], CultureInfo.InvariantCulture.NumberFormat);

            lScenarioController.PerformExportCsvFile(lExportFileName);
        }

        private static void ImportFvFile(params Object[] parameters)
        {
            ManagedGuiRoot.Instance.Dispatcher.Invoke((CommandDelegate<object>)ImportFvFileOnDispatcher, new Object[] { parameters });
            // After the import has run, the script thread waits another half second before the
            // next line.
            Thread.Sleep(500);
        }

        private static void ImportFvFileOnDispatcher(params Object[] parameters)
        {
            try
            {
                ManagedCore.Scenario lLoadedScenario;

                String lFileName = Convert.ToString(parameters[0], CultureInfo.InvariantCulture.NumberFormat);

                // Import reports its outcome as a status value and returns the loaded scenario
                // through the out parameter.
                ManagedCore.Session.ImportStatus lImportStatus = ScenarioManagerController.ScenarioManager.ParentSession.Import(lFileName, out lLoadedScenario);

                switch (lImportStatus)
                {
                    case ManagedCore.Session.ImportStatus.InvalidVersion:
                        throw new ArgumentException(Locale.LoadString("StrBenchmarkVersionNewer"));
                    case ManagedCore.Session.ImportStatus.InvalidFile:
                        throw new ArgumentException(Locale.LoadString("StrInvalidSiteFile"));
                    // Any status other than the two above counts as success, and the loaded
                    // scenario is opened through the same NewScenarioCommand the GUI uses.
                    default:
                        //open scenario window
                        ScenarioController lScenarioController = new ScenarioController(ScenarioManagerController, lLoadedScenario);
                        ManagedGui.ViewModels.GuiRootViewModel.Instance.ScenarioManagerController.NewScenarioCommand.Execute(lScenarioController);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Every failure in the import, including the two rejected statuses, is rethrown
                // with the localized load-failure text on the first line and the inner message on
                // the next.
                throw new ArgumentException(String.Format("{0}{1}{2}", Locale.LoadString("StrBenchmarkFileLoadException"), Environment.NewLine, ex.Message));
            }
        }

        private static void UndoLastCommand(params Object[] parameters)
        {
            ManagedGuiRoot.Instance.Dispatcher.Invoke((CommandDelegate<object>)UndoLastCommandOnDispatcher, new Object[] { parameters });
        }

        private static void UndoLastCommandOnDispatcher(params Object[] parameters)
        {
            // Undo is skipped silently when there is nothing to undo, so an extra UNDO line does
            // not fail the script; redo behaves the same way.
            if (DoCommand.CanUndo() == true)
            {
                DoCommand.UndoLastCommand();

                // This pause runs on the dispatcher thread, so the GUI handles no other work for
                // that half second.
                Thread.Sleep(500);
            }
        }

        private static void RedoNextCommand(params Object[] parameters)
        {
            ManagedGuiRoot.Instance.Dispatcher.Invoke((CommandDelegate<object>)RedoNextCommandOnDispatcher, new Object[] { parameters });
        }

        private static void RedoNextCommandOnDispatcher(params Object[] parameters)
        {
            if (DoCommand.CanRedo() == true)
            {
                DoCommand.RedoNextCommand();

                Thread.Sleep(500);
            }
        }

        private static void NewScenarioFile(params Object[] parameters)
        {
            ManagedGuiRoot.Instance.Dispatcher.Invoke((CommandDelegate<object>)NewScenarioFileOnDispatcher, new Object[] { parameters });
            // The script thread pauses two seconds after the new scenario has been opened.
            Thread.Sleep(2000);
        }

        private static void NewScenarioFileOnDispatcher(params Object[] parameters)
        {
            //This routine is a bit hackish in order to create a blank scenario window since this is not found or work within
            //GUI.  What this routine does is ot 'inherit the Azimuth and Tilt from the SkylineRoof structures, this is only one part
            //of the default new scenario from the GUI.
            ManagedCore.Scenario lScenario = new ManagedCore.Scenario(ScenarioManagerController.ScenarioManager);
            float lAzimuth, lTilt;
            // The inherited values are copied onto the first layout plane only when the session
            // reports them, and indexing plane 0 needs at least one plane; otherwise the plane
            // keeps its defaults.
            if (ScenarioManagerController.ScenarioManager.ParentSession.InheritAzimuthAndTiltFromSkylines(out lAzimuth, out lTilt)) //If True Roof Structures are active, Get Azimuth and Tilt
            {
                lScenario.MountingModel.PvLayoutPlanes[0].Azimuth = lAzimuth;
                lScenario.MountingModel.PvLayoutPlanes[0].Slope = lTilt;
            }
            //Blow Away Array
            lScenario.PvInverters.Clear();
            //Create Scenario with Validated data with other semi default info.
            String lNewScenarioName = Convert.ToString(parameters[0], CultureInfo.InvariantCulture.NumberFormat);
            // Parameter 0 is the scenario name; the inverter and module are each database's
            // default equipment.
            lScenario.Name = lNewScenarioName;
            lScenario.InverterDefinition = ManagedCore.InverterDatabase.Instance.GetDefaultEquipment() as ManagedCore.InverterDefinition;
            lScenario.ModuleDefinition = ManagedCore.ModuleDatabase.Instance.GetDefaultEquipment() as ManagedCore.ModuleDefinition;

            //open scenario window
            ManagedGui.ViewModels.GuiRootViewModel.Instance.ScenarioManagerController.NewScenarioCommand.Execute(new ScenarioController(ScenarioManagerController, lScenario));
        }

        private static void DeleteScenario(params Object[] parameters)
        {
            ManagedGuiRoot.Instance.Dispatcher.Invoke((CommandDelegate<object>)DeleteScenarioOnDispatcher, new Object[] { parameters });
        }

        private static void DeleteScenarioOnDispatcher(params Object[] parameters)
        {
            ScenarioController lScenarioController = ScenarioManagerController.GetScenarioControllerByName(Convert.ToString(parameters[0], CultureInfo.InvariantCulture.NumberFormat));
            // Deletion goes through DoCommand.Invoke like the other edits, the same mechanism that
            // UNDO and REDO check with CanUndo and CanRedo.
            DoCommand.Invoke(new DeleteScenarioDoCommand(ScenarioManagerController, lScenarioController));
        }

        private static void ChangeSlope(params Object[] parameters)
        {
            ManagedGuiRoot.Instance.Dispatcher.Invoke((CommandDelegate<object>)ChangeSlopeOnDispatcher, new Object[] { parameters });
        }

        private static void ChangeSlopeOnDispatcher(params Object[] parameters)
        {
            ScenarioController lScenarioController = ScenarioManagerController.GetScenarioControllerByName(Convert.ToString(parameters[0], CultureInfo.InvariantCulture.NumberFormat));
            // Parameters: scenario name and slope. The change applies to the controller's
            // currently selected layout plane, which the script cannot choose.
            DoCommand.Invoke(new LayoutPlaneSlopeCommand(Convert.ToDouble(parameters[1], CultureInfo.InvariantCulture.NumberFormat), lScenarioController.MountingModelController.SelectedLayoutPlane, lScenarioController.Scenario));
        }

        private static void ChangeAzimuth(Object[] parameters)
        {
            ManagedGuiRoot.Instance.Dispatcher.Invoke((CommandDelegate<object>)ChangeAzimuthOnDispatcher, new Object[] { parameters });
        }

        private static void ChangeAzimuthOnDispatcher(params Object[] parameters)
        {
            ScenarioController lScenarioController = ScenarioManagerController.GetScenarioControllerByName(Convert.ToString(parameters[0], CultureInfo.InvariantCulture.NumberFormat));
            // Works like CHANGE_SLOPE but sets the azimuth of the selected layout plane.
            DoCommand.Invoke(new LayoutPlaneAzimuthCommand(Convert.ToDouble(parameters[1], CultureInfo.InvariantCulture.NumberFormat), lScenarioController.MountingModelController.SelectedLayoutPlane, lScenarioController.Scenario));
        }

        private static void SetDeratings(params Object[] parameters)
        {
            ManagedGuiRoot.Instance.Dispatcher.Invoke((CommandDelegate<object>)SetDeratingsOnDispatcher, new Object[] { parameters });
        }

        private static void SetDeratingsOnDispatcher(params Object[] parameters)
        {
            ScenarioController lScenarioController = ScenarioManagerController.GetScenarioControllerByName(Convert.ToString(parameters[0], CultureInfo.InvariantCulture.NumberFormat));
            // Expects the scenario name followed by seven numbers, passed in order to
            // DeratingDoCommand; a line with fewer fields fails on the missing index and is
            // reported by ExecuteCommand.
            DoCommand.Invoke(new DeratingDoCommand(lScenarioController.Scenario,
                                                   Convert.ToDouble(parameters[1], CultureInfo.InvariantCulture.NumberFormat),
                                                   Convert.ToDouble(parameters[2], CultureInfo.InvariantCulture.NumberFormat),
                                                   Convert.ToDouble(parameters[3], CultureInfo.InvariantCulture.NumberFormat),
                                                   Convert.ToDouble(parameters[4], CultureInfo.InvariantCulture.NumberFormat),
                                                   Convert.ToDouble(parameters[5], CultureInfo.InvariantCulture.NumberFormat),
                                                   Convert.ToDouble(parameters[6], CultureInfo.InvariantCulture.NumberFormat),
                                                   Convert.ToDouble(parameters[7], CultureInfo.InvariantCulture.NumberFormat)));
        }
    }
}

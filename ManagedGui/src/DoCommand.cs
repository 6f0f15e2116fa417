/*
 * Defines the undoable edit commands that the GUI puts on its undo/redo stack for scenarios, PV
 * strings, layout planes and weather data. Each command records the current value when it is
 * constructed and the target value it was given; OnPerformDo applies the target and OnPerformUndo
 * puts back the recorded value. Commands derived from ScenarioDoCommand make the change first and
 * then call the base method, which makes the scenario active again and serializes it. The create
 * and delete commands instead register or unregister a ScenarioController and remember its list
 * position so it can be put back there. Rename and slope edits can fold a later edit into the
 * existing stack entry.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;

namespace ManagedGui
{
    /// <summary>
    /// Base for commands that change one ManagedCore.Scenario; it handles the active-scenario
    /// selection and the serialization that every such change needs after the subclass has made its
    /// edit.
    /// </summary>
    public abstract class ScenarioDoCommand : DoCommand
    {
        /// <summary>
        /// The scenario the command edits, fixed at construction; the merge methods compare it by
        /// reference to decide whether two commands belong together.
        /// </summary>
        protected readonly ManagedCore.Scenario mScenario;
        protected ScenarioDoCommand(ManagedCore.Scenario s)
        {
            mScenario = s;
        }

        /// <summary>
        /// On the first Do the active scenario is left unchanged, because the user is editing the
        /// active one; only a redo switches back to it. Serialize runs in both cases, so subclasses
        /// must make their change before calling this method or the stored file misses the new
        /// value.
        /// </summary>
        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            if (isRedo)
            {
                //Make sure that the ActiveScenario is this scenario.  Just because we are redoing,
                //it doesn't mean that the same scenario is active (e.g. assume in ManagedGui there
                //are 2 scenarios, "Scenario1" and "Scenario2" with Scenario1 active. The user adjusts
                //some values in the Module tab for Scenario1 and then selects Scenario2.  After
                //making the selection, the user does an undo from the Toolbar.  The undo perform on
                //Scenario1 again, even though Scenario2 is the currently active scenario so
                //we preserve ActiveScenario here.
                ViewModels.GuiRootViewModel.Instance.ActiveScenario = mScenario;
            }
            mScenario.Serialize();
        }

        protected override void OnPerformUndo()
        {
            //Make sure that the ActiveScenario is this scenario.  Just because we are performing an undo,
            //it doesn't mean that the same scenario is active (e.g. assume in ManagedGui there
            //are 2 scenarios, "Scenario1" and "Scenario2" with Scenario1 active. The user adjusts
            //some values in the Module tab for Scenario1 and then selects Scenario2.  After
            //making the selection, the user does an undo from the Toolbar.  The undo perform on
            //Scenario1 again, even though Scenario2 is the currently active scenario so
            //we preserve ActiveScenario here.
            ViewModels.GuiRootViewModel.Instance.ActiveScenario = mScenario;
            // Runs after the subclass has restored the old value, so the file on disk matches the
            // state after undo.
            mScenario.Serialize();
        }
    }

    /// <summary>
    /// Groups several commands into one stack entry under a single title; the list passed in is
    /// stored as is, not copied.
    /// </summary>
    public class ChainedDoCommand : DoCommand
    {
        private readonly List<DoCommand> scenarioDoCommands;
        public ChainedDoCommand(List<DoCommand> scenarioDoCommandList,
            string title)
        {
            scenarioDoCommands = scenarioDoCommandList;
            Title = title;
        }

        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            // Children are done one after another in list order.
            foreach (DoCommand command in scenarioDoCommands)
            {
                command.InternalDo();
            }
        }

        protected override void OnPerformUndo()
        {
            // Undo also walks the children in list order, from the first to the last.
            foreach (DoCommand command in scenarioDoCommands)
            {
                command.InternalUndo();
            }
        }
    }

    /// <summary>
    /// Replaces a scenario's whole DeratingFactor object, so one undo step reverts all seven loss
    /// values together.
    /// </summary>
    public class DeratingDoCommand : ScenarioDoCommand
    {
        private readonly ManagedCore.DeratingFactor _OldDeratingFactor;
        private readonly ManagedCore.DeratingFactor _NewDeratingFactor;

        public DeratingDoCommand(ManagedCore.Scenario s,
            double pvModuleNameplateDcRating,
            double mismatch,
            double diodesAndConnections,
            double dcWiring,
            double acWiring,
            double soiling,
            double systemAvailability)
            : base(s)
        {
            // The new factor is built from the scenario's PvInverters plus the seven values passed
            // in; the mismatch value is assigned before the nameplate rating.
            ManagedCore.DeratingFactor df = new ManagedCore.DeratingFactor(s.PvInverters)
            {
                Mismatch = mismatch,
                PvModuleNameplateDcRating = pvModuleNameplateDcRating,
                DiodesAndConnections = diodesAndConnections,
                DcWiring = dcWiring,
                AcWiring = acWiring,
                Soiling = soiling,
                SystemAvailability = systemAvailability
            };
            _NewDeratingFactor = df;
            // Keeps a reference to the factor in place at construction, which is what undo puts
            // back even if the scenario changed after that.
            _OldDeratingFactor = s.DeratingFactor;
            Title = ManagedLocale.Locale.LoadString("IDS_ModifyDeratingFactors");
        }

        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            // The new factor is assigned before the base call so that the serialization done there
            // includes it.
            mScenario.DeratingFactor = _NewDeratingFactor;
            base.OnPerformDo(isRedo, canUndo);
        }

        protected override void OnPerformUndo()
        {
            mScenario.DeratingFactor = _OldDeratingFactor;
            base.OnPerformUndo();
        }
    }

    /// <summary>
    /// Renames a scenario and keeps its serialized file in step with the name.
    /// </summary>
    public class RenameScenarioCommand : ScenarioDoCommand
    {
        private readonly string _oldname;
        /// <summary>
        /// Not readonly because CombineConsecutive writes a later target name into an older
        /// command.
        /// </summary>
        private string _newname;
        public RenameScenarioCommand(ManagedCore.Scenario s, string newName)
            : base(s)
        {
            _newname = newName;
            _oldname = s.Name;
            Title = ManagedLocale.Locale.LoadString("IDS_RenameScenario");
            // The description is formatted once here and again on each merge, never on Do or Undo.
            Description = ManagedLocale.Locale.FormatString("IDS_ScenarioOldnameRenamedToNewname", _oldname, _newname);
        }

        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            //Delete 
            string oldfilename = mScenario.GetSerializeFilename();
            // The path is read and the file deleted while Name still holds the previous value; the
            // base call then serializes after Name has been updated. File.Delete does not throw
            // when the file is already missing.
            File.Delete(oldfilename);
            mScenario.Name = _newname;
            base.OnPerformDo(isRedo, canUndo);
        }
        protected override void OnPerformUndo()
        {
            //Delete 
            string oldfilename = mScenario.GetSerializeFilename();
            // Mirrors Do: the file for the current name is removed before the old name comes back
            // and the scenario is serialized again.
            File.Delete(oldfilename);
            mScenario.Name = _oldname;
            base.OnPerformUndo(); 
        }

        /// <summary>
        /// Folds this rename into the existing stack entry: renaming A to B and then B to C leaves
        /// one entry that renames A to C, and one undo returns to A.
        /// </summary>
        protected override bool CombineConsecutive(DoCommand existingStackCommand)
        {
            RenameScenarioCommand existingRenameScenarioCommand = existingStackCommand as RenameScenarioCommand;
            // Renames of a different scenario are never merged, so they get their own stack entry.
            if (!Object.ReferenceEquals(this.mScenario, existingRenameScenarioCommand.mScenario))
            {
                return false;
            }
            // The existing command keeps its own _oldname and only takes the newer target name,
            // then rebuilds its description from both.
            existingRenameScenarioCommand._newname = _newname;
            existingRenameScenarioCommand.Description = ManagedLocale.Locale.FormatString("IDS_ScenarioOldnameRenamedToNewname", existingRenameScenarioCommand._oldname, existingRenameScenarioCommand._newname);
            return true;                
        }
    }

    /// <summary>
    /// Swaps the scenario's module definition; old and new definitions are held by reference.
    /// </summary>
    public class ChangeScenarioModuleCommand : ScenarioDoCommand
    {
        private readonly ManagedCore.ModuleDefinition _newModuleDefinition;
        private readonly ManagedCore.ModuleDefinition _oldModuleDefinition;
        public ChangeScenarioModuleCommand(ManagedCore.Scenario s, 
            ManagedCore.ModuleDefinition newModule)
            : base(s)
        {
            _newModuleDefinition = newModule;
            _oldModuleDefinition = s.ModuleDefinition;
            Title = ManagedLocale.Locale.LoadString("IDS_PvModule");
            // The text names the Model of both definitions, so the definition the scenario holds
            // at construction must not be null.
            Description  = ManagedLocale.Locale.FormatString("IDS_ChangeScenarioModuleYourPvModuleWasChangedFromOldModelToNewNewineYouShouldChangeTheMountHeight",
                _oldModuleDefinition.Model, _newModuleDefinition.Model);
        }
        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            mScenario.ModuleDefinition = _newModuleDefinition;
            base.OnPerformDo(isRedo, canUndo);
        }

        protected override void OnPerformUndo()
        {
            mScenario.ModuleDefinition = _oldModuleDefinition;
            base.OnPerformUndo();
        }
    }

    /// <summary>
    /// Changes session weather data and the selected station; it is not a ScenarioDoCommand, so it
    /// neither serializes a scenario nor changes the active scenario.
    /// </summary>
    public class ChangeWeatherDataDoCommand : DoCommand
    {
        private readonly ManagedGui.ViewModels.StationViewModel _newStation;
        private readonly ManagedCore.Weather.WeatherDataReader.WeatherData _newWeatherData;
        private readonly ManagedGui.ViewModels.StationViewModel _oldStation;
        private readonly ManagedCore.Weather.WeatherDataReader.WeatherData _oldWeatherData;
        private readonly ManagedGui.ViewModels.WeatherSummaryViewModel _weatherSummaryViewModel;

        public ChangeWeatherDataDoCommand(ManagedGui.ViewModels.StationViewModel station, 
            ManagedCore.Weather.WeatherDataReader.WeatherData newWeatherData, 
            ManagedGui.ViewModels.WeatherSummaryViewModel weatherSummaryViewModel)
        {
            _newStation = station;
            _oldStation = weatherSummaryViewModel.ActiveStation;
            _weatherSummaryViewModel = weatherSummaryViewModel;

            _newWeatherData = newWeatherData;            
            // Can be null when the session has no weather data yet; undo then puts null back.
            _oldWeatherData = weatherSummaryViewModel.SessionController.Session.WeatherData;

            Title = ManagedLocale.Locale.LoadString("IDS_WeatherStation");
            // With no previous weather data the old name is replaced by the localized IDS_Unknown
            // text; the new data's Name is always read.
            Description = ManagedLocale.Locale.FormatString("IDS_ChangeWeatherDataXToY",
                _oldWeatherData != null ? _oldWeatherData.Name : ManagedLocale.Locale.LoadString("IDS_Unknown"),
                _newWeatherData.Name);
        }

        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            _weatherSummaryViewModel.ActiveStation = _newStation;// Do this first.
            _weatherSummaryViewModel.SessionController.Session.WeatherData = _newWeatherData; 
        }

        protected override void OnPerformUndo()
        {
            // Undo follows the same order as Do: station first, then weather data.
            _weatherSummaryViewModel.ActiveStation = _oldStation;// Do this first.
            _weatherSummaryViewModel.SessionController.Session.WeatherData = _oldWeatherData;
        }
    }

    /// <summary>
    /// Swaps the scenario's inverter definition; the description needs Model from both the old and
    /// the new definition.
    /// </summary>
    public class ChangeScenarioInverterCommand : ScenarioDoCommand
    {
        private readonly ManagedCore.InverterDefinition _newInverterDefinition;
        private readonly ManagedCore.InverterDefinition _oldInverterDefinition;
        public ChangeScenarioInverterCommand(ManagedCore.Scenario s, ManagedCore.InverterDefinition newInverter)
            : base(s)
        {
            _newInverterDefinition = newInverter;
            _oldInverterDefinition = s.InverterDefinition;
            Title = ManagedLocale.Locale.LoadString("IDS_Inverter");
            Description = ManagedLocale.Locale.FormatString("IDS_YourInverterWasChangedFromOldInverterToNewInverterNewineYouMightWantToReviewYourOutputAtACLoss", _oldInverterDefinition.Model, _newInverterDefinition.Model);
        }
        
        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            mScenario.InverterDefinition = _newInverterDefinition;
            base.OnPerformDo(isRedo, canUndo);
        }

        protected override void OnPerformUndo()
        {
            mScenario.InverterDefinition = _oldInverterDefinition;
            base.OnPerformUndo();
        }
    }

    /// <summary>
    /// Adds a new scenario to the scenario manager; undo removes it and deletes its file, and redo
    /// adds it back.
    /// </summary>
    public class NewScenarioDoCommand : DoCommand
    {
        private readonly ScenarioController scenario;
        private readonly ScenarioManagerController smc;
        /// <summary>
        /// Starts at -1, which the first Do passes to RegisterScenario; after an undo it holds the
        /// position the scenario had, so a redo registers it there again.
        /// </summary>
        private int indexOfScenario = -1;
        public NewScenarioDoCommand(ScenarioController s)
        {
            smc = s.ParentScenarioManagerController;
            scenario = s;
            Title = ManagedLocale.Locale.LoadString("IDS_NewScenario");
        }

        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            smc.RegisterScenario(scenario, indexOfScenario, true);
            // Serialized after registration, so the new scenario's file exists as soon as it is in
            // the manager.
            scenario.Serialize();
        }

        protected override void OnPerformUndo()
        {
            string oldfilename = scenario.GetSerializeFilename();
            File.Delete(oldfilename);
            // The index is read before UnregisterScenario, while the scenario is still in the
            // manager.
            indexOfScenario = smc.GetIndexOfScenario(scenario);
            smc.UnregisterScenario(scenario);
        }
        
    }

    /// <summary>
    /// Removes a scenario from the manager and deletes its file; undo registers it again at its old
    /// position and writes the file again.
    /// </summary>
    public class DeleteScenarioDoCommand : DoCommand, IDisposable
    {
        private readonly ScenarioController scenario;
        private readonly ScenarioManagerController scenarioManagerController;
        private int indexOfScenario = -1;
        
        public DeleteScenarioDoCommand(ScenarioManagerController smc, ScenarioController sc)
        {
            scenarioManagerController = smc;
            scenario = sc;
            Title = ManagedLocale.Locale.LoadString("IDS_DeleteScenario");

        }

        /// <summary>
        /// Disposes the held scenario controller and forces a garbage collection; after this the
        /// command cannot be undone or redone.
        /// </summary>
        public void Dispose()
        {
            scenario.Dispose();
            GC.Collect();
        }

        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            string oldfilename = scenario.GetSerializeFilename();
            File.Delete(oldfilename);
            // Position recorded before unregistering, so undo can put the scenario back at the
            // same place in the list.
            indexOfScenario = scenarioManagerController.GetIndexOfScenario(scenario);
            scenarioManagerController.UnregisterScenario(scenario);
        }

        protected override void OnPerformUndo()
        {
            // Registers at the recorded index and then serializes, recreating the file that Do
            // deleted.
            scenarioManagerController.RegisterScenario(scenario, indexOfScenario, true);
            scenario.Serialize();
        }

    }

    /// <summary>
    /// Sets whether one PvString uses SolarMagic; the scenario passed in is the one serialized and
    /// made active, and it is not checked against the string.
    /// </summary>
    public class PvStringUseSolarMagicCommand : ScenarioDoCommand
    {
        private readonly bool newState;
        private readonly bool oldState;
        private readonly ManagedCore.PvString pvString;
        public PvStringUseSolarMagicCommand(bool newState, ManagedCore.PvString pvString, ManagedCore.Scenario s)
            : base(s)
        {
            this.newState = newState;
            this.pvString = pvString;
            // Captured at construction; undo restores this value even if the flag changed by other
            // means after that.
            this.oldState = pvString.UsesSolarMagic;
            Title = ManagedLocale.Locale.LoadString("IDS_ModifyPvStringUsesSolarMagic");
        }

        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            pvString.UsesSolarMagic = newState;
            base.OnPerformDo(isRedo, canUndo);
        }

        protected override void OnPerformUndo()
        {
            pvString.UsesSolarMagic = oldState;
            base.OnPerformUndo();
        }
    }

    /// <summary>
    /// Connects or disconnects one PvString, following the same capture, apply and serialize steps
    /// as the SolarMagic command.
    /// </summary>
    public class PvStringIsConnectedCommand : ScenarioDoCommand
    {
        private readonly bool newState;
        private readonly bool oldState;
        private readonly ManagedCore.PvString pvString;
        public PvStringIsConnectedCommand(bool newState, ManagedCore.PvString pvString, ManagedCore.Scenario s)
            : base(s)
        {
            this.newState = newState;
            this.pvString = pvString;
            // The connection state at construction is what undo restores.
            this.oldState = pvString.IsConnected;
            Title = ManagedLocale.Locale.LoadString("IDS_ModifyPvStringIsConnected");
        }

        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            pvString.IsConnected = newState;
            base.OnPerformDo(isRedo, canUndo);
        }

        protected override void OnPerformUndo()
        {
            pvString.IsConnected = oldState;
            base.OnPerformUndo();
        }
    }

    /// <summary>
    /// Changes the slope of one layout plane and serializes the scenario that owns the command.
    /// </summary>
    public class LayoutPlaneSlopeCommand : ScenarioDoCommand
    {
        private readonly double oldSlope;
        private readonly ManagedCore.PvLayoutPlane pvLayout;
        /// <summary>
        /// Not readonly because CombineConsecutive replaces it in the older command with the latest
        /// target slope.
        /// </summary>
        private double newSlope;
        public LayoutPlaneSlopeCommand(double newSlope, ManagedCore.PvLayoutPlane plane, ManagedCore.Scenario s)
            : base(s)
        {
            this.newSlope = newSlope;
            this.pvLayout = plane;
            this.oldSlope = plane.Slope;
            Title = ManagedLocale.Locale.LoadString("IDS_ModifyLayoutPlaneSlope");
        }

        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            pvLayout.Slope = newSlope;
            base.OnPerformDo(isRedo, canUndo);
        }

        protected override void OnPerformUndo()
        {
            pvLayout.Slope = oldSlope;
            base.OnPerformUndo();
        }

        /// <summary>
        /// Consecutive slope edits on the same plane of the same scenario collapse into one entry,
        /// for example 10, 12 and then 15 undo straight back to 10.
        /// </summary>
        protected override bool CombineConsecutive(DoCommand existingStackCommand)
        {
            LayoutPlaneSlopeCommand existingLayoutPlaneSlopeCommand = existingStackCommand as LayoutPlaneSlopeCommand;
            if (!Object.ReferenceEquals(this.mScenario, existingLayoutPlaneSlopeCommand.mScenario)
                || !Object.ReferenceEquals(this.pvLayout, existingLayoutPlaneSlopeCommand.pvLayout))
            {
                // The change scenario slope commands are not for the same scenario and plane.
                // Do not combine these commands.
                return false;
            }
            // The existing command keeps its oldSlope, so only the target moves and the incoming
            // command is dropped.
            existingLayoutPlaneSlopeCommand.newSlope = newSlope;            
            return true;
        }
    }
}

/*
 * Undoable edit commands for a PV layout scenario. Each class captures its targets in its
 * constructor, sets a localized Title and the mRerunSimulation flag, then applies one model change
 * in OnPerformDo. The change runs only when ShouldPerformRedo(isRedo) is false. With canUndo it
 * runs inside a transaction begun from mUndoRedoSession with Title and then committed; otherwise
 * it is applied directly with no transaction. Every command finishes by calling base.OnPerformDo,
 * and three of them override CombineConsecutive to fold repeated edits of the same inverter or
 * skyline shade into the command already on the stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ManagedCore;
using System.ComponentModel.Design;
using Reversible;
using Reversible.Extensions;
using ManagedGui.ViewModels;
using ManagedGui.ViewModels.Inverters;

namespace ManagedGui
{
    /// <summary>
    /// Base for commands over a list of no-module zones. It keeps the caller's list object in
    /// mNoModuleZones, so the add and delete subclasses iterate whatever that list holds when
    /// OnPerformDo runs.
    /// </summary>
    public abstract class TransactionalNoModuleZoneModuleDoCommand : TransactionalScenarioDoCommand
    {
        protected readonly List<NoModuleZone> mNoModuleZones;

        protected TransactionalNoModuleZoneModuleDoCommand(List<NoModuleZone> noModuleZones, Scenario s) : base(s) { mNoModuleZones = noModuleZones; }
    }

    /// <summary>
    /// Removes one string from an inverter DC connection. It keeps the view models and reads their
    /// PvInverterDcConnection and PvString when OnPerformDo runs, not at construction.
    /// </summary>
    public class DeletePvStringCommand : TransactionalScenarioDoCommand
    {
        private readonly PvInverterDcConnectionViewModel mPvInverterDcConnectionViewModel;
        private readonly PvStringViewModel mPvStringViewModel;

        /// <summary>
        /// The scenario is taken from the connection view model's parent controller, so the view
        /// model and its ParentScenarioController must be non-null or the base call throws.
        /// </summary>
        public DeletePvStringCommand(PvInverterDcConnectionViewModel pvInverterDcConnectionViewModel, PvStringViewModel pvStringViewModel)
            : base(pvInverterDcConnectionViewModel.ParentScenarioController.Scenario)
        {
            mRerunSimulation = true;
            Title = ManagedLocale.Locale.LoadString("DeletePvStringTitle");
            mPvInverterDcConnectionViewModel = pvInverterDcConnectionViewModel;
            mPvStringViewModel = pvStringViewModel;
        }

        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            // The using block disposes the Suspend scope after the deletion and before
            // base.OnPerformDo runs.
            using (mScenario.Simulator.Suspend())
            {
                // When ShouldPerformRedo(isRedo) is true, the deletion is skipped here and only
                // base.OnPerformDo runs, so a redo does not call DeletePvString again from this
                // method.
                if (!ShouldPerformRedo(isRedo))
                {
                    if (canUndo)
                    {
                        // Commit is reached only after DeletePvString returns, so if it throws,
                        // the transaction is disposed by the using block without having been
                        // committed.
                        using (var transaction = mUndoRedoSession.Begin(Title))
                        {
                            mPvInverterDcConnectionViewModel.PvInverterDcConnection.DeletePvString(mScenario, mPvStringViewModel.PvString);

                            transaction.Commit();
                        }
                    }
                    else
                    {
                        // Without canUndo the same call runs with no open transaction, so nothing
                        // is recorded for this change.
                        mPvInverterDcConnectionViewModel.PvInverterDcConnection.DeletePvString(mScenario, mPvStringViewModel.PvString);
                    }
                }
            }
            base.OnPerformDo(isRedo, canUndo);
        }
    }

    /// <summary>
    /// Adds an inverter built from mInverterDefinition. The same definition object is passed on
    /// every do, and mScenario.AddNewInverter alone decides what is created from it.
    /// </summary>
    public class NewInverterCommand : TransactionalScenarioDoCommand
    {
        private readonly InverterDefinition mInverterDefinition;

        public NewInverterCommand(InverterDefinition inverterDefinition, ScenarioController scenarioController)
            : base(scenarioController.Scenario)
        {
            mRerunSimulation = true;
            Title = ManagedLocale.Locale.LoadString("NewInverterTitle");
            mInverterDefinition = inverterDefinition;
        }

        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            using (mScenario.Simulator.Suspend())
            {
                if (!ShouldPerformRedo(isRedo))
                {
                    if (canUndo)
                    {
                        using (var transaction = mUndoRedoSession.Begin(Title))
                        {
                            mScenario.AddNewInverter(mInverterDefinition);
                            transaction.Commit();
                        }
                    }
                    else
                    {
                        mScenario.AddNewInverter(mInverterDefinition);
                    }
                }
            }

            // base.OnPerformDo runs on every path, including redo and the no-undo branch, once the
            // Suspend scope has been disposed.
            base.OnPerformDo(isRedo, canUndo);
        }
    }


	/// <summary>
	/// Deletes the inverter behind a view model. PvInverter is read from the view model at do time,
	/// so it follows whatever the view model points at then.
	/// </summary>
	public class DeleteInverterCommand : TransactionalScenarioDoCommand
	{
		private readonly PvInverterViewModel mPvInverterViewModel;

		public DeleteInverterCommand(PvInverterViewModel pvInverterViewModel, ScenarioController scenarioController)
			: base(scenarioController.Scenario)
		{
			mRerunSimulation = true;
			Title = ManagedLocale.Locale.LoadString("DeleteInverterTitle");
			mPvInverterViewModel = pvInverterViewModel;
		}

		protected override void OnPerformDo(bool isRedo, bool canUndo )
		{
		    using (mScenario.Simulator.Suspend())
		    {
                if (!ShouldPerformRedo(isRedo))
                {
                    if (canUndo)
                    {
                        using (var transaction = mUndoRedoSession.Begin(Title))
                        {
                            mScenario.DeleteInverter(mPvInverterViewModel.PvInverter);
                            transaction.Commit();
                        }
                    }
                    else
                    {
                        mScenario.DeleteInverter(mPvInverterViewModel.PvInverter);
                    }
                }
            }
			base.OnPerformDo(isRedo, canUndo);
		}
    }

	/// <summary>
	/// Re-strings an inverter's modules for a requested module count per string and stores that
	/// count on the inverter. Consecutive uses on the same inverter are merged by
	/// CombineConsecutive.
	/// </summary>
	public class AutoAssignPvStringNumberOfModulesPerStringCommand : TransactionalCombineConsectiveScenarioDoCommand
	{
		private readonly int mRequestedNumberOfModulesPerString;
		private readonly PvString.PvStringOrientation mPvStringOrientation;
		private readonly PvInverter mPvInverter;

		public AutoAssignPvStringNumberOfModulesPerStringCommand(int requestedNumberOfModulesPerString, PvString.PvStringOrientation pvStringOrientation, PvInverter pvInverter, ScenarioController scenarioController)
			: base(scenarioController.Scenario)
		{
			mRerunSimulation = true;
			Title = ManagedLocale.Locale.LoadString("AutoAssignPvStringsTitle");
			mRequestedNumberOfModulesPerString = requestedNumberOfModulesPerString;
			mPvStringOrientation = pvStringOrientation;
			mPvInverter = pvInverter;
		}

		protected override void OnPerformDo(bool isRedo, bool canUndo)
		{
		    using (mScenario.Simulator.Suspend())
		    {
                if (!ShouldPerformRedo(isRedo))
                {
                    if (canUndo)
                    {
                        using (var transaction = mUndoRedoSession.Begin(Title))
                        {
                            // StringModules runs before NumberOfModulesPerString is set, so it
                            // gets the requested count and orientation as arguments instead of
                            // reading them from the inverter.
                            mPvInverter.StringModules(mRequestedNumberOfModulesPerString, mPvStringOrientation);
                            mPvInverter.NumberOfModulesPerString = mRequestedNumberOfModulesPerString;

                            transaction.Commit();
                            // SetSystemDirty is called after Commit, outside the recorded
                            // transaction but still inside the Suspend scope.
                            mScenario.Simulator.SetSystemDirty();
                        }
                    }
                    else
                    {
                        mPvInverter.StringModules(mRequestedNumberOfModulesPerString, mPvStringOrientation);
                        mPvInverter.NumberOfModulesPerString = mRequestedNumberOfModulesPerString;
                        mScenario.Simulator.SetSystemDirty();
                    }
                }
            }
			base.OnPerformDo(isRedo, canUndo);
		}

		/// <summary>
		/// Receives the command already on the stack and folds this command's UndoRedoSession into
		/// that command's session via Combine. It returns false only for another command of this
		/// type on a different inverter; a command of any other type gets true without any Combine
		/// call.
		/// </summary>
		protected override bool CombineConsecutive(DoCommand existingStackCommand)
		{
			var existingCommand = existingStackCommand as AutoAssignPvStringNumberOfModulesPerStringCommand;

			if (existingCommand != null)
			{
				// This compares references, so a different PvInverter object stops the merge even
				// if its data is equal.
				if (existingCommand.mPvInverter != this.mPvInverter)
					return false;

				// Combine the UndoRedoSessions
				existingCommand.UndoRedoSession.Combine(UndoRedoSession);
				// Each merge adds one to the existing command's count. For example, three quick
				// edits on one inverter push one command and merge the other two, raising its
				// mUndoRedoCount by two.
				existingCommand.mUndoRedoCount = existingCommand.mUndoRedoCount + 1;
			}

			// Always combine
			return true;
		}
	}


	/// <summary>
	/// Makes the same re-stringing call as the count command but then stores the requested
	/// orientation on the inverter instead of the count; mRequestedNumberOfModulesPerString is only
	/// passed through to StringModules.
	/// </summary>
	public class AutoAssignPvStringOrientationCommand : TransactionalCombineConsectiveScenarioDoCommand
	{
		private readonly int mRequestedNumberOfModulesPerString;
		private readonly PvString.PvStringOrientation mPvStringOrientation;
		private readonly PvInverter mPvInverter;

		public AutoAssignPvStringOrientationCommand(int requestedNumberOfModulesPerString, PvString.PvStringOrientation pvStringOrientation, PvInverter pvInverter, ScenarioController scenarioController)
			: base(scenarioController.Scenario)
		{
			mRerunSimulation = true;
			Title = ManagedLocale.Locale.LoadString("AutoAssignPvStringsTitle");
			mRequestedNumberOfModulesPerString = requestedNumberOfModulesPerString;
			mPvStringOrientation = pvStringOrientation;
			mPvInverter = pvInverter;
		}

		protected override void OnPerformDo(bool isRedo, bool canUndo)
		{
		    using (mScenario.Simulator.Suspend())
		    {
                if (!ShouldPerformRedo(isRedo))
                {
                    if (canUndo)
                    {
                        using (var transaction = mUndoRedoSession.Begin(Title))
                        {
                            mPvInverter.StringModules(mRequestedNumberOfModulesPerString, mPvStringOrientation);
                            // Orientation is written after StringModules returns, in the same
                            // order the count command uses.
                            mPvInverter.PvStringOrientation = mPvStringOrientation;

                            transaction.Commit();
                            mScenario.Simulator.SetSystemDirty();
                        }
                    }
                    else
                    {
                        mPvInverter.StringModules(mRequestedNumberOfModulesPerString, mPvStringOrientation);
                        mPvInverter.PvStringOrientation = mPvStringOrientation;

                        mScenario.Simulator.SetSystemDirty();
                    }
                }
            }
            base.OnPerformDo(isRedo, canUndo);
		}

		/// <summary>
		/// Same merge rule as the count command, but only against
		/// AutoAssignPvStringOrientationCommand. A count edit and an orientation edit on the same
		/// inverter never have their sessions combined.
		/// </summary>
		protected override bool CombineConsecutive(DoCommand existingStackCommand)
		{
			var existingCommand = existingStackCommand as AutoAssignPvStringOrientationCommand;

			if (existingCommand != null)
			{
				if (existingCommand.mPvInverter != this.mPvInverter)
					return false;

				// Combine the UndoRedoSessions
				existingCommand.UndoRedoSession.Combine(UndoRedoSession);
				existingCommand.mUndoRedoCount = existingCommand.mUndoRedoCount + 1;
			}

			// Always combine
			return true;
		}
	}

    /// <summary>
    /// Adds a new string to the given DC connection. Unlike the delete command, it takes the model
    /// objects directly rather than view models.
    /// </summary>
    public class NewPvStringCommand : TransactionalScenarioDoCommand
    {
        public NewPvStringCommand(PvInverterDcConnection pvInverterDcConnection, Scenario scenario)
            : base(scenario)
        {
            mRerunSimulation = true;
            Title =  ManagedLocale.Locale.LoadString("NewPvStringTitle");
            mPvInverterDcConnection = pvInverterDcConnection;
        }

        private readonly PvInverterDcConnection mPvInverterDcConnection;

        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            using (mScenario.Simulator.Suspend())
            {
                if (!ShouldPerformRedo(isRedo))
                {
                    if (canUndo)
                    {
                        using (var transaction = mUndoRedoSession.Begin(Title))
                        {
                            mPvInverterDcConnection.AddNewPvString(mScenario);
                            transaction.Commit();
                        }
                    }
                    else
                    {
                        mPvInverterDcConnection.AddNewPvString(mScenario);
                    }
                }
            }
            base.OnPerformDo(isRedo, canUndo);
        }
    }

	/// <summary>
	/// Adds every module in the inherited mModules to the scenario in list order. An empty list
	/// still begins and commits a transaction that holds no changes.
	/// </summary>
	public class AddPvModuleToModelCommand : TransactionalModuleDoCommand
	{
		public AddPvModuleToModelCommand(List<PvModule> pvMods, Scenario s) : base(pvMods, s) { mRerunSimulation = true; Title = ManagedLocale.Locale.LoadString("AddingModuleToScenario"); }

		protected override void OnPerformDo(bool isRedo, bool canUndo)
		{
            using (mScenario.Simulator.Suspend())
            {
                if (!ShouldPerformRedo(isRedo))
                {
                    if (canUndo)
                    {
                        using (var transaction = mUndoRedoSession.Begin(Title))
                        {
                            foreach (var pvMod in mModules)
                            {
                                mScenario.AddPvModule(pvMod);
                            }
                            transaction.Commit();
                        }
                    }
                    else
                    {
                        foreach (var pvMod in mModules)
                        {
                            mScenario.AddPvModule(pvMod);
                        }
                    }
                }
            }

			base.OnPerformDo(isRedo, canUndo);
		}
	}

    /// <summary>
    /// Zones are added in list order inside one transaction, so with canUndo the whole list becomes
    /// a single recorded change.
    /// </summary>
    public class AddNoModuleZoneCommand : TransactionalNoModuleZoneModuleDoCommand
    {

        public AddNoModuleZoneCommand(List<NoModuleZone> noModuleZones, Scenario s) : base(noModuleZones, s) { mRerunSimulation = true; Title = ManagedLocale.Locale.LoadString("AddingModuleToScenario"); }

        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            using (mScenario.Simulator.Suspend())
            {
                if (!ShouldPerformRedo(isRedo))
                {
                    if (canUndo)
                    {
                        using (var transaction = mUndoRedoSession.Begin(Title)) {
                            foreach (var noModuleZone in mNoModuleZones)
                            {
                                mScenario.AddNoModuleZone(noModuleZone);
                            }
                            transaction.Commit();
                         }
                    }
                    else
                    {
                        foreach (var noModuleZone in mNoModuleZones)
                        {
                            mScenario.AddNoModuleZone(noModuleZone);
                        }
                    }
                }
            }

            base.OnPerformDo(isRedo, canUndo);
        }
    }

    /// <summary>
    /// Removes each listed zone through mScenario.RemoveNoModuleZone. An empty list leaves the
    /// scenario untouched apart from the begin/commit pair.
    /// </summary>
    public class DeleteNoModuleZoneCommand : TransactionalNoModuleZoneModuleDoCommand
    {

        public DeleteNoModuleZoneCommand(List<NoModuleZone> noModuleZones, Scenario s) : base(noModuleZones, s) { mRerunSimulation = true; Title = ManagedLocale.Locale.LoadString("DeletingModuleFromScenario"); }

        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            using (mScenario.Simulator.Suspend())
            {
                if (!ShouldPerformRedo(isRedo))
                {
                    if (canUndo)
                    {
                        using (var transaction = mUndoRedoSession.Begin(Title))
                        {
                            foreach (var noModuleZone in mNoModuleZones)
                                mScenario.RemoveNoModuleZone(noModuleZone);
                            transaction.Commit();
                        }
                    }
                    else
                    {
                        foreach (var noModuleZone in mNoModuleZones)
                            mScenario.RemoveNoModuleZone(noModuleZone);
                    }
                }
            }

            base.OnPerformDo(isRedo, canUndo);
        }
    }

    /// <summary>
    /// Moves each listed module from its current string to mDestinationPvString, keeping both
    /// strings' module lists and the module's own PvString reference in step.
    /// </summary>
    public class ChangePvModulePvStringDoCommand : TransactionalModuleDoCommand
	{
		private readonly PvString mDestinationPvString;

		public ChangePvModulePvStringDoCommand (List<PvModule> modules, PvString destinationPvString, Scenario scenario) : base (modules, scenario) { mRerunSimulation = true; Title =  ManagedLocale.Locale.LoadString("ChangingModule'sPVStringTitle"); mDestinationPvString = destinationPvString; }

		protected override void OnPerformDo(bool isRedo, bool canUndo)
		{
            using (mScenario.Simulator.Suspend())
            {
                if (!ShouldPerformRedo(isRedo))
                {
                    if (canUndo)
                    {
                        using (var transaction = mUndoRedoSession.Begin(Title))
                        {
                            PvString destinationPvString = mDestinationPvString;

                            // Change SelectedString
                            foreach (PvModule df in mModules)
                            {
                                // The source must be read before df.PvString is reassigned two
                                // lines below. A module whose PvString is null throws at the next
                                // line.
                                PvString sourceString = df.PvString;

                                // The steps run in this order: remove, reassign, add. A module
                                // already on the destination string is removed and then added back
                                // to that same string.
                                sourceString.PvModules.Remove_Reversible(df);
                                df.PvString = destinationPvString;
                                destinationPvString.PvModules.Add_Reversible(df);
                            }

                            transaction.Commit();
                        }
                    }
                    else
                    {
                        PvString destinationPvString = mDestinationPvString;

                        // Change SelectedString
                        foreach (PvModule df in mModules)
                        {
                            PvString sourceString = df.PvString;

                            // Uses the same reversible list calls as the recorded branch, here
                            // with no open transaction.
                            sourceString.PvModules.Remove_Reversible(df);
                            df.PvString = destinationPvString;
                            destinationPvString.PvModules.Add_Reversible(df);
                        }
                    }
                }
            }

            base.OnPerformDo(isRedo, canUndo);
		}
	}



	/// <summary>
	/// Each DeletePvModule call passes the module together with the string it belongs to at that
	/// moment, read from pvMod.PvString just before the call.
	/// </summary>
	public class DeletePvModulesCommand : TransactionalModuleDoCommand
	{
		public DeletePvModulesCommand (List<PvModule> modules, Scenario s) : base (modules, s) { mRerunSimulation = true; Title = ManagedLocale.Locale.LoadString("DeletingModuleFromScenario"); }

		protected override void OnPerformDo(bool isRedo, bool canUndo)
		{
            using (mScenario.Simulator.Suspend())
            {

                if (!ShouldPerformRedo(isRedo))
                {
                    if (canUndo)
                    {
                        using (var transaction = mUndoRedoSession.Begin(Title))
                        {
                            // Remove the PvModules from the Scenario
                            foreach (var pvMod in mModules)
                            {
                                mScenario.DeletePvModule(pvMod, pvMod.PvString);
                            }

                            transaction.Commit();
                        }
                    }
                    else
                    {
                        // Remove the PvModules from the Scenario
                        foreach (var pvMod in mModules)
                        {
                            mScenario.DeletePvModule(pvMod, pvMod.PvString);

                        }
                    }
                }

            }
            base.OnPerformDo(isRedo, canUndo);
		}
	}

	/// <summary>
	/// Adds one roof vertex to a layout plane. This command and the vertex delete command set
	/// mRerunSimulation to false, unlike the module and inverter edits.
	/// </summary>
	public class AddRoofVertexCommand : TransactionalScenarioDoCommand
	{
        private PvLayoutPlane mPvLayoutPlane;
        private RoofVertex mRoofVertex;

		public AddRoofVertexCommand(RoofVertex roofVertex, PvLayoutPlane pvLayoutPlane, Scenario s) : base(s) { mRerunSimulation = false;  mRoofVertex = roofVertex; mPvLayoutPlane = pvLayoutPlane; Title = ManagedLocale.Locale.LoadString("AddingRoofVertex"); }

		protected override void OnPerformDo(bool isRedo, bool canUndo)
		{
            using (mScenario.Simulator.Suspend())
            {
                if (!ShouldPerformRedo(isRedo))
                {
                    if (canUndo)
                    {
                        using (var transaction = mUndoRedoSession.Begin(Title))
                        {
                            mPvLayoutPlane.AddRoofVertex(mRoofVertex);

                            transaction.Commit();
                        }
                    }
                    else
                    {
                        mPvLayoutPlane.AddRoofVertex(mRoofVertex);
                    }
                }
            }

            base.OnPerformDo(isRedo, canUndo);
		}
	}

	/// <summary>
	/// Deletes each listed vertex from the plane in list order; with canUndo all deletions share
	/// one transaction.
	/// </summary>
	public class DeleteRoofVerticesCommand : TransactionalScenarioDoCommand
	{
        List<RoofVertex> mRoofVertices;
        private PvLayoutPlane mPvLayoutPlane;

		public DeleteRoofVerticesCommand(List<RoofVertex> roofVertices, PvLayoutPlane pvLayoutPlane, Scenario s) : base(s)
		{ mRerunSimulation = false;  mRoofVertices = roofVertices; mPvLayoutPlane = pvLayoutPlane; Title = ManagedLocale.Locale.LoadString("DeletingSelectedRoofVertices"); }

		protected override void OnPerformDo(bool isRedo, bool canUndo)
		{
            using (mScenario.Simulator.Suspend())
            {
                if (!ShouldPerformRedo(isRedo))
                {
                    if (canUndo)
                    {
                        using (var transaction = mUndoRedoSession.Begin(Title))
                        {
                            foreach (var roofVertex in mRoofVertices)
                            {
                                mPvLayoutPlane.DeleteRoofVertex(roofVertex);
                            }

                            transaction.Commit();
                        }
                    }
                    else
                    {
                        foreach (var roofVertex in mRoofVertices)
                        {
                            mPvLayoutPlane.DeleteRoofVertex(roofVertex);
                        }
                    }
                }
            }

            base.OnPerformDo(isRedo, canUndo);
		}
	}

    /// <summary>
    /// Moves a skyline shading to a new point and keeps the plane controller's selection in step.
    /// Do selects the moved shade, undo restores the selection captured at construction, and
    /// repeated moves of the same shade merge into one stack command.
    /// </summary>
    public class MoveSkyShadeCommand : TransactionalCombineConsectiveScenarioDoCommand
    {

        readonly PvLayoutPlaneController mPvLayoutPlaneController;
        readonly System.Windows.Point mPoint;
        readonly PvSkylineShadingController mSkyShade;
        private readonly Action mPropertyChanged;
        /// <summary>
        /// Captured from controller.SelectedSkyShade when the command is built, so undo restores
        /// the selection as it was before this move.
        /// </summary>
        readonly PvSkylineShadingController mOldSkyShade;

        public MoveSkyShadeCommand(PvLayoutPlaneController controller, PvSkylineShadingController skyShade, System.Windows.Point newLoc, Scenario s, Action notifyPropertyChanged)
            : base(s) { mOldSkyShade = controller.SelectedSkyShade;  mPvLayoutPlaneController = controller; mSkyShade = skyShade; mPoint = newLoc; mPropertyChanged = notifyPropertyChanged;  Title = ManagedLocale.Locale.LoadString("MovingSelectedSkyline"); }

        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            // Unlike most commands here, this one does not enter mScenario.Simulator.Suspend() and
            // leaves mRerunSimulation unset.
            if (!ShouldPerformRedo(isRedo))
            {
                if (canUndo)
                {
                    using (var transaction = mUndoRedoSession.Begin(Title))
                    {
                        mSkyShade.Location = mPoint;

                        transaction.Commit();
                    }
                }
                else
                {
                    mSkyShade.Location = mPoint;
                }
            }

            // Selection and the callback run after base.OnPerformDo on both the first do and a
            // redo, so the moved shade is reselected either way. mPropertyChanged must be non-null
            // or this throws.
            base.OnPerformDo(isRedo, canUndo);
            mPvLayoutPlaneController.SelectedSkyShade = mSkyShade;
            mPropertyChanged();
        }

        /// <summary>
        /// The base undo runs first; then the earlier selection is restored and observers are
        /// notified once.
        /// </summary>
        protected override void OnPerformUndo()
        {
            base.OnPerformUndo();

            mPvLayoutPlaneController.SelectedSkyShade = mOldSkyShade;

            mPropertyChanged();
        }

        /// <summary>
        /// Only another MoveSkyShadeCommand for a different shade blocks merging. For the same
        /// shade, the existing command keeps its own mPoint and mOldSkyShade, so its undo restores
        /// the selection captured by the first move in the run.
        /// </summary>
        protected override bool CombineConsecutive(DoCommand existingStackCommand)
        {
            var existingCommand = existingStackCommand as MoveSkyShadeCommand;

            if (existingCommand != null)
            {
                if (existingCommand.mSkyShade != this.mSkyShade)
                    return false;

                // Combine the UndoRedoSessions
                existingCommand.UndoRedoSession.Combine(UndoRedoSession);
                existingCommand.mUndoRedoCount = existingCommand.mUndoRedoCount + 1;
            }

            // Always combine
            return true;
        }
    }

	/// <summary>
	/// Sets one orientation on every listed module.
	/// </summary>
	public class ChangePvModuleOrientationDoCommand : TransactionalModuleDoCommand
	{
		private readonly PvModule.PvModuleOrientation mPvModuleOrientation;

		public ChangePvModuleOrientationDoCommand(List<PvModule> modules, PvModule.PvModuleOrientation orientation, Scenario s)
            : base(modules, s) { Title = ManagedLocale.Locale.LoadString("ChangingModuleOrientation"); mRerunSimulation = true; mPvModuleOrientation = orientation; }

		protected override void OnPerformDo(bool isRedo, bool canUndo)
		{
			if (!ShouldPerformRedo(isRedo))
			{
				if (canUndo)
				{
					using (var transaction = mUndoRedoSession.Begin(Title))
					{
                        // Here the Suspend scope is nested inside the transaction, so it is
                        // disposed before Commit. The other commands in this file nest them the
                        // other way round.
                        using (mScenario.Simulator.Suspend())
                        {

                            foreach (var pvMod in mModules)
                            {
                                // Every module gets the same value, including modules that already
                                // have that orientation.
                                pvMod.Orientation = mPvModuleOrientation;
                            }
                        }
						transaction.Commit();
					}
				}
				else
				{
                    // The using statement has no braces, so it covers only the foreach that
                    // follows.
                    using (mScenario.Simulator.Suspend())
                        foreach (var pvMod in mModules)
                        {
                            pvMod.Orientation = mPvModuleOrientation;
                        }
				}
			}

			base.OnPerformDo(isRedo, canUndo);
		}
	}
}

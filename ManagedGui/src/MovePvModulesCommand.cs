using System;
using System.Collections.Generic;
using System.Windows;
using ManagedCore;
using ManagedLocale;


namespace ManagedGui
{
    /// <summary>
    /// Represents the PV Module location changing command.
    /// </summary>
    public class MovePvModulesCommand : ModuleDoCommand
    {
        /// <summary>
        /// PV Module command type
        /// </summary>
        public enum MovePvModuleCommandType
        {
            /// <summary>
            /// Align left, vertically
            /// </summary>
            AlignLeft,

            /// <summary>
            /// Align right, vertically
            /// </summary>
            AlignRight,

            /// <summary>
            /// Align top, horizontally
            /// </summary>
            AlignTop,

            /// <summary>
            /// Align bottom, horizontally
            /// </summary>
            AlignBottom,

            /// <summary>
            /// Align center, both directions.
            /// </summary>
            AlignCenter,

            /// <summary>
            /// Align middle, both directions
            /// </summary>
            AlignMiddle,

            /// <summary>
            /// Horizontally align
            /// </summary>
            DistributeHorizontally,

            /// <summary>
            /// Vertically align
            /// </summary>
            DistributeVertically,

            /// <summary>
            /// Change horizontal spacing
            /// </summary>
            DistributedHorizontalSpacing,

            /// <summary>
            /// Change vertical spacing
            /// </summary>
            DistributedVerticalSpacing,

            /// <summary>
            /// Just move
            /// </summary>
            Move
        }

        //PV Module dictionary.
        private readonly Dictionary<PvModule, NewOldLocPair> mModuleDict;

        //Command type
        private readonly MovePvModuleCommandType mType;

        /// <summary>
        /// Creates a command to move pv modules location on screen after
        /// alignments.
        /// </summary>
        /// <param name="modules">Modules to align and move.</param>
        /// <param name="newLocs">The locations of the modules after being aligned.</param>
        /// <param name="s">Scenario</param>
        /// <param name="commandType">Commond Type</param>
        public MovePvModulesCommand(List<PvModule> modules, List<Point> newLocs, Scenario s, MovePvModuleCommandType commandType)
            : base(modules, s)
        {
            mModuleDict = new Dictionary<PvModule, NewOldLocPair>();
            // The locations are matched to the modules by index, so newLocs needs at least as many
            // entries as modules. A module listed twice makes Dictionary.Add throw.
            for (int i = 0; i < modules.Count; i++)
                mModuleDict.Add(modules[i], new NewOldLocPair(newLocs[i], modules[i].CenterPosition));
            // The type picks the title and also stops merging across different operations. For
            // example, an align-left followed by a move stays as two undo steps.
            mType = commandType;

            switch (mType)
            { 
                case MovePvModuleCommandType.AlignLeft:
                    Title = Locale.LoadString("LOC_GUI_MODULE_ALIGN_LEFT_CMD");
                    break;
                case MovePvModuleCommandType.AlignRight:
                    Title = Locale.LoadString("LOC_GUI_MODULE_ALIGN_RIGHT_CMD");
                    break;
                case MovePvModuleCommandType.AlignTop:
                    Title = Locale.LoadString("LOC_GUI_MODULE_ALIGN_TOP_CMD");
                    break;
                case MovePvModuleCommandType.AlignBottom:
                    Title = Locale.LoadString("LOC_GUI_MODULE_ALIGN_BOTTOM_CMD");
                    break;
                case MovePvModuleCommandType.AlignCenter:
                    Title = Locale.LoadString("LOC_GUI_MODULE_ALIGN_CENTER_CMD");
                    break;
                case MovePvModuleCommandType.AlignMiddle:
                    Title = Locale.LoadString("LOC_GUI_MODULE_ALIGN_MIDDLE_CMD");
                    break;
                case MovePvModuleCommandType.DistributeHorizontally:
                    Title = Locale.LoadString("LOC_GUI_MODULE_HORZ_DIST_CMD");
                    break;
                case MovePvModuleCommandType.DistributeVertically:
                    Title = Locale.LoadString("LOC_GUI_MODULE_VERT_DIST_CMD");
                    break;
                case MovePvModuleCommandType.DistributedHorizontalSpacing:
                    Title = Locale.LoadString("LOC_GUI_MODULE_HORZ_SPACE_CMD");
                    break;
                case MovePvModuleCommandType.DistributedVerticalSpacing:
                    Title = Locale.LoadString("LOC_GUI_MODULE_VERT_SPACE_CMD");
                    break;
                case MovePvModuleCommandType.Move:
                    Title = Locale.LoadString("LOC_GUI_MODULE_MOVE_CMD");
                    break;
                default:
                    // Any enum value without a title branch is rejected here, so a new command
                    // type needs a case of its own.
                    throw new ArgumentOutOfRangeException("commandType");
            }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="isRedo">true if the execution is for redo; false for do.</param>
        /// <param name="canUndo">true if the action taken will be undo-able.</param>
        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            // The simulator is suspended while the modules are placed and is released when the
            // using block ends, before the base method runs. This keeps the simulator from
            // reacting to each module on its own.
            using (var suspender = new ScenarioSimulator.Suspender(mScenario.Simulator))
            {
                foreach (PvModule key in mModuleDict.Keys)
                    key.CenterPosition = mModuleDict[key].mNewLocPt;
            }

            base.OnPerformDo(isRedo, canUndo);
        }
        
        /// <summary>
        /// Undoes execution of the command.
        /// </summary>
        protected override void OnPerformUndo()
        {
            // Undo puts the modules back under the same suspension, so restoring them is also one
            // batch.
            using (var suspender = new ScenarioSimulator.Suspender(mScenario.Simulator))
            {
                foreach (PvModule key in mModuleDict.Keys)
                    key.CenterPosition = mModuleDict[key].mOldLocPt;
            }
            

            base.OnPerformUndo();
        }

        /// <summary>
        /// Combines the latest command to the existing command stack's consecutive
        /// command (if the commands are of the same type).
        /// </summary>
        /// <param name="existingStackCommand">Existing stack command.</param>
        /// <returns>true if combining is done; false otherwise.</returns>
        protected override bool CombineConsecutive(DoCommand existingStackCommand)
        {
            // The cast is used without a null check and relies on the base class only passing a
            // command of the same type.
            MovePvModulesCommand previousCommand = existingStackCommand as MovePvModulesCommand;

            //Can't combine commands if aligning types are different
            if (previousCommand.mType != mType) return false;

            //Check if is the same command of same objects
            bool same = true;
            //Can't combine commands if modules are different
            if (previousCommand.mModules.Count != mModules.Count) same = false;
            else if (previousCommand.mModules.Count == mModules.Count)
            {
                // The modules must match one by one in the same order, using mModules from the
                // base class. Then the lookups in the dictionary below will find each key.
                for (int i = 0; i < previousCommand.mModules.Count; i++)
                    if (previousCommand.mModules[i] != mModules[i])
                    {
                        same = false;
                        break;
                    }
            }

            if (same)
            {
                // Only the target locations are replaced. The first command's old locations stay,
                // so one undo reverses the whole chain of merged moves.
                foreach (PvModule key in previousCommand.mModuleDict.Keys)
                    previousCommand.mModuleDict[key].mNewLocPt = mModuleDict[key].mNewLocPt;

                return true;
            }
            
            return false;
        }
    }
}

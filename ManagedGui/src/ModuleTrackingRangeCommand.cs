using System.Windows;
using System.Windows.Media.Media3D;

using ManagedCore;

namespace ManagedGui
{
    /// <summary>
    /// Command for ModuleTrackingRange
    /// </summary>
    public class ModuleTrackingRangeCommand : ScenarioDoCommand
    {
        #region fields

        private double mOldValue;
        private double mNewValue;
        private PvLayoutPlane mLayoutPlane;

        #endregion

        #region constructor

        public ModuleTrackingRangeCommand(double newValue, PvLayoutPlane plane, Scenario s)
                                : base(s)
        {
            mLayoutPlane = plane;
            // Captured before the new range is applied so that undo can return to it.
            mOldValue = mLayoutPlane.ModuleTrackingRange;
            mNewValue = newValue;

            Title = ManagedLocale.Locale.LoadString("menuid_LayoutEditorModuleTrackingRangeCmd");
        }
        #endregion

        #region overrides
        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            mLayoutPlane.ModuleTrackingRange = mNewValue;
            base.OnPerformDo(isRedo, canUndo);
        }

        protected override void OnPerformUndo()
        {
            mLayoutPlane.ModuleTrackingRange = mOldValue;
            base.OnPerformUndo();
        }

        protected override bool CombineConsecutive(DoCommand existingStackCommand)
        {
            // Consecutive range edits on the same scenario and layout plane merge into the earlier command.
            ModuleTrackingRangeCommand ltrc = existingStackCommand as ModuleTrackingRangeCommand;

            // check if the scenario and layout plane match
            if (this.mScenario != ltrc.mScenario || this.mLayoutPlane != ltrc.mLayoutPlane)
                return false;    // mScenario is declared in ScenarioDoCommand base class


            // The earlier command keeps its old range and takes the latest new range, so one undo
            // reverts the whole run.
            ltrc.mNewValue = mNewValue;
            return true;
        }

        #endregion
    }
}

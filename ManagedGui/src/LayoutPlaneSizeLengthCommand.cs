/*
 * Records a layout plane size edit under the length title as an undoable step. The command saves
 * and restores the whole Size3D value, so undo also returns the other dimensions to what they were
 * at construction. Consecutive commands for the same scenario and plane merge into the earlier
 * one.
 */
using System.Windows;
using System.Windows.Media.Media3D;

using ManagedCore;

namespace ManagedGui
{
    public class LayoutPlaneSizeLengthCommand : ScenarioDoCommand
    {
        #region fields

        private PvLayoutPlane mLayoutPlane;
        private Size3D mOldValue;
        private Size3D mNewValue;

        #endregion

        #region constructor
        public LayoutPlaneSizeLengthCommand(Size3D newSize, PvLayoutPlane plane, Scenario s
                                           ) : base(s)
        {
            mNewValue = newSize;
            mLayoutPlane = plane;
            // This is a copy taken at construction, because Size3D is a value type; later changes
            // to the plane do not alter it.
            mOldValue = plane.Size;

            Title = ManagedLocale.Locale.LoadString("menuid_ScenarioLayoutPlaneSizeLength");

        }
        #endregion

        #region overrides
        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            mLayoutPlane.Size = mNewValue;
            base.OnPerformDo(isRedo, canUndo);
        }

        protected override void OnPerformUndo()
        {
            mLayoutPlane.Size = mOldValue;
            base.OnPerformUndo();
        }

        protected override bool CombineConsecutive(DoCommand existingStackCommand)
        {
            LayoutPlaneSizeLengthCommand lslc = existingStackCommand as LayoutPlaneSizeLengthCommand;

            // check if the scenario and layout plane match
            if (this.mScenario != lslc.mScenario || this.mLayoutPlane != lslc.mLayoutPlane)
                return false;    // mScenario is declared in ScenarioDoCommand base class


            // Consecutive length edits on one plane collapse into one undo step.
            lslc.mNewValue = mNewValue;
            return true;
        }

        #endregion
    }
}

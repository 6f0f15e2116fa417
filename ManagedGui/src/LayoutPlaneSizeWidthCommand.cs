/*
 * Records a layout plane size edit under the width title as one undoable step, saving and
 * restoring the full Size3D. Do assigns the size given to the constructor, and undo assigns the
 * size the plane had when the command was made. Merging with an earlier command for the same
 * scenario and plane keeps that command's old size and takes this one's new size.
 */
using System.Windows;
using System.Windows.Media.Media3D;

using ManagedCore;

namespace ManagedGui
{
    public class LayoutPlaneSizeWidthCommand : ScenarioDoCommand
    {
        #region fields

        private PvLayoutPlane mLayoutPlane;
        private Size3D mOldValue;
        private Size3D mNewValue;

        #endregion

        #region constructor
        public LayoutPlaneSizeWidthCommand(Size3D newSize, PvLayoutPlane plane, Scenario s
                                          ) : base(s)
        {
            mNewValue = newSize;
            mLayoutPlane = plane;
            // Read now, so undo restores the size from before this edit, including its other
            // dimensions.
            mOldValue = plane.Size;

            Title = ManagedLocale.Locale.LoadString("menuid_ScenarioLayoutPlaneSizeWidth");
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
            LayoutPlaneSizeWidthCommand lswc = existingStackCommand as LayoutPlaneSizeWidthCommand;

            // check if the scenario and layout plane match
            if (this.mScenario != lswc.mScenario || this.mLayoutPlane != lswc.mLayoutPlane)
                return false;    // mScenario is declared in ScenarioDoCommand base class


            // A run of width edits on one plane undoes in one step.
            lswc.mNewValue = mNewValue;
            return true;
        }

        #endregion

    }
}

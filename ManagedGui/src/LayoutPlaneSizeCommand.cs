/*
 * Records a change to a layout plane's three-dimensional size as an undoable step. The plane's
 * current Size is saved when the command is built; do assigns the new Size3D and undo assigns the
 * saved one. Consecutive commands on the same scenario and plane merge, keeping the first
 * command's old size and the latest new size.
 */
using System.Windows;
using System.Windows.Media.Media3D;

using ManagedCore;

namespace ManagedGui
{
    public class LayoutPlaneSizeCommand : ScenarioDoCommand
    {
        #region fields

        private PvLayoutPlane mLayoutPlane;
        private Size3D mOldValue;
        private Size3D mNewValue;

        #endregion

        #region constructor
        public LayoutPlaneSizeCommand(Size3D newSize, PvLayoutPlane plane, Scenario s
                                     ) : base(s)
        {
            mNewValue = newSize;
            mLayoutPlane = plane;
            // Size3D is a struct, so this keeps a copy of the size as it is now, unaffected by
            // later edits to the plane.
            mOldValue = plane.Size;

            Title = ManagedLocale.Locale.LoadString("menuid_ModifyLayoutSize");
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
            LayoutPlaneSizeCommand lsc = existingStackCommand as LayoutPlaneSizeCommand;

            // check if the scenario and layout plane match
            if (this.mScenario != lsc.mScenario || this.mLayoutPlane != lsc.mLayoutPlane)
                return false;    // mScenario is declared in ScenarioDoCommand base class


            // A run of size edits on one plane thus collapses to a single undo step.
            lsc.mNewValue = mNewValue;
            return true;
        }

        #endregion

    }
}

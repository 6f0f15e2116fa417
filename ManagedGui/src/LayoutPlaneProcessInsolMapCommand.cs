/*
 * Records a change to a layout plane's ProcessInsolMap flag as an undoable step; do sets the
 * requested value.
 */
using System.Windows.Media.Media3D;

using ManagedCore;

namespace ManagedGui
{
    public class LayoutPlaneProcessInsolMapCommand : ScenarioDoCommand
    {
        #region fields

        private PvLayoutPlane mLayoutPlane;
        private bool mNewValue;

        #endregion

        #region constructor
        public LayoutPlaneProcessInsolMapCommand(bool newProcessState, PvLayoutPlane plane, Scenario s) : base(s)
        {
            mNewValue = newProcessState;
            mLayoutPlane = plane;

            Title = ManagedLocale.Locale.LoadString("menuid_InsolMapProcess");
        }
        #endregion

        #region overrides
        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            mLayoutPlane.ProcessInsolMap = mNewValue;
            base.OnPerformDo(isRedo, canUndo);
        }

        protected override void OnPerformUndo()
        {
            // Undo writes the negation of mNewValue and does not use a value read from the plane.
            // For a request of true, undo sets false.
            mLayoutPlane.ProcessInsolMap = !mNewValue;
            base.OnPerformUndo();
        }
        #endregion

    }
}

/*
 * Records a change to a layout plane's margin setback distance as an undoable step. The old
 * distance is read from the plane at construction; do writes the new distance and undo writes the
 * old one. Consecutive edits on the same scenario and plane merge into the earlier command, whose
 * old value stays.
 */
using ManagedCore;

namespace ManagedGui
{
    public class MarginSetbackDistanceCommand : ScenarioDoCommand
    {
        #region fields

        private PvLayoutPlane mLayoutPlane;
        private double mOldValue;
        private double mNewValue;        

        #endregion

        #region constructor
        public MarginSetbackDistanceCommand(double newSetback, PvLayoutPlane plane, Scenario s)
            : base(s)
        {
            mLayoutPlane = plane;
            mOldValue = mLayoutPlane.MarginSetbackDistance;
            mNewValue = newSetback;

            Title = ManagedLocale.Locale.LoadString("menuid_LayoutEditorAcceptEdit");
        }
        #endregion

        #region overrides
        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            mLayoutPlane.MarginSetbackDistance = mNewValue;
            base.OnPerformDo(isRedo, canUndo);
        }

        protected override void OnPerformUndo()
        {
            mLayoutPlane.MarginSetbackDistance = mOldValue;
            base.OnPerformUndo();
        }

        protected override bool CombineConsecutive(DoCommand existingStackCommand)
        {
            MarginSetbackDistanceCommand lpsac = existingStackCommand as MarginSetbackDistanceCommand;

            // check if the scenario matches
            if (this.mScenario != lpsac.mScenario || this.mLayoutPlane != lpsac.mLayoutPlane)
                return false;    // mScenario is declared in ScenarioDoCommand base class

            // Example: three edits that set 0.5, 0.8 and 1.0 leave one entry that redoes to 1.0
            // and undoes to the distance held before the first edit.
            lpsac.mNewValue = mNewValue;
            return true;
        }

        #endregion

    }
}

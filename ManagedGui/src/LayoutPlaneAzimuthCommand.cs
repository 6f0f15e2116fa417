/*
 * Records an azimuth change on one layout plane as an undoable step. The previous azimuth is read
 * from the plane when the command is built; do writes the new value and undo writes the saved one
 * back. Consecutive commands on the same scenario and plane can merge into one entry.
 */
using System.Windows;
using System.Windows.Media.Media3D;

using ManagedCore;

namespace ManagedGui
{
    public class LayoutPlaneAzimuthCommand : ScenarioDoCommand
    {
        #region fields

        private PvLayoutPlane mLayoutPlane;
        private double mOldValue;
        private double mNewValue;        

        #endregion

        #region constructor
        public LayoutPlaneAzimuthCommand(double newAzimuth, PvLayoutPlane plane, Scenario s
                                        ) : base(s)
        {
            mNewValue = newAzimuth;
            mLayoutPlane = plane;
            // Read at construction, so the command must be built before the plane's azimuth is
            // changed.
            mOldValue = plane.Azimuth;
            
            Title = ManagedLocale.Locale.LoadString("menuid_ModifyLayoutAzimuth");
        }
        #endregion

        #region overrides
        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            mLayoutPlane.Azimuth = mNewValue;
            base.OnPerformDo(isRedo, canUndo);
        }

        protected override void OnPerformUndo()
        {
            mLayoutPlane.Azimuth = mOldValue;
            base.OnPerformUndo();
        }

        protected override bool CombineConsecutive(DoCommand existingStackCommand)
        {
            // Only commands on the same scenario and layout plane merge; the earlier command's old azimuth is kept.
            LayoutPlaneAzimuthCommand lpaz = existingStackCommand as LayoutPlaneAzimuthCommand;

            // check if the scenario matches
            if (this.mScenario != lpaz.mScenario || this.mLayoutPlane != lpaz.mLayoutPlane)
                return false;    // mScenario is declared in ScenarioDoCommand base class

            // Example: edits from 10 to 20 and then from 20 to 30 leave one entry whose old value
            // is 10 and new value 30, so one undo returns to 10.
            lpaz.mNewValue = mNewValue;
            return true;
        }

        #endregion

    }
}

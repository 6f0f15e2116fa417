/*
 * Records a change to the session's maximum temperature as an undoable step, keeping the minimum
 * no higher than the maximum. An invalid value becomes 55. The constructor saves both current
 * limits. Do sets the maximum, lowers the minimum to match when needed, and notifies each limit it
 * writes. Undo restores both saved limits.
 */
using ManagedCore;

namespace ManagedGui
{
    public class MaxSessionTemperatureCommand : DoCommand
    {
        #region members

        private double mOldMaxTemp;
        private double mNewMaxTemp;
        private double mOldMinTemp;
        private SessionController mSessionController;

        #endregion

        #region constructor
        public MaxSessionTemperatureCommand(double newMaxTemp, SessionController sessionController)
        {
            if (!Session.TemperatureIsValid(newMaxTemp))
            {
                newMaxTemp = 55d;
            }

            mSessionController = sessionController;
            mNewMaxTemp = newMaxTemp;
            mOldMaxTemp = sessionController.MaxTemperature;
            // The minimum is saved too, because do may lower it.
            mOldMinTemp = sessionController.MinTemperature;
            this.Title = ManagedLocale.Locale.LoadString("menuid_LayoutEditorModifyMaxTemp");
        }
        #endregion

        #region overrides
        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            mSessionController.Session.MaxTemperature = mNewMaxTemp;
            mSessionController.NotifyMaxTemperaturePropetyChanged();
            // Example: with limits -10 and 40, a new maximum of -20 sets the maximum to -20 and
            // then the minimum to -20; undo restores -10 and 40.
            if (mSessionController.Session.MinTemperature > mSessionController.Session.MaxTemperature)
            {
                mSessionController.Session.MinTemperature = mSessionController.Session.MaxTemperature;
                mSessionController.NotifyMinTemperaturePropetyChanged();
            }
        }

        protected override void OnPerformUndo()
        {
            mSessionController.Session.MinTemperature = mOldMinTemp;
            mSessionController.NotifyMinTemperaturePropetyChanged();
            mSessionController.Session.MaxTemperature = mOldMaxTemp;
            mSessionController.NotifyMaxTemperaturePropetyChanged();
        }

        protected override bool CombineConsecutive(DoCommand existingStackCommand)
        {
            MaxSessionTemperatureCommand mhtcCmd = existingStackCommand as MaxSessionTemperatureCommand;
            // No session or scenario is compared: the earlier command takes this maximum and keeps
            // its saved limits, so one undo returns to the values before the first edit.
            mhtcCmd.mNewMaxTemp = mNewMaxTemp;

            return true;
        }
        #endregion
    }
}

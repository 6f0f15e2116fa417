/*
 * Records a change to the session's minimum temperature as an undoable step, keeping the maximum
 * no lower than the minimum. An invalid value becomes -40. The constructor saves the current
 * minimum and maximum. Do sets the minimum and raises the maximum to match when needed, and undo
 * restores both saved limits.
 */
using ManagedCore;

namespace ManagedGui
{
    public class MinSessionTemperatureCommand : DoCommand
    {
        #region members

        private double mOldMinTemp;
        private double mNewMinTemp;
        private double mCurMaxTemp;
        private SessionController mSessionController;

        #endregion


        #region constructor
        public MinSessionTemperatureCommand(double newMinTemp, SessionController sessionController)
        {
            if (!Session.TemperatureIsValid(newMinTemp))
            {
                newMinTemp = -40d;
            }

            mSessionController = sessionController;
            mNewMinTemp = newMinTemp;
            // The maximum is saved because do may raise it.
            mCurMaxTemp = sessionController.MaxTemperature;
            mOldMinTemp = sessionController.MinTemperature;
            this.Title = ManagedLocale.Locale.LoadString("menuid_LayoutEditorModifyMinTemp");
        }
        #endregion

        #region overrides
        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            mSessionController.Session.MinTemperature = mNewMinTemp;
            mSessionController.NotifyMinTemperaturePropetyChanged();
            
            // Example: with limits -10 and 40, a new minimum of 50 sets both limits to 50; undo
            // restores -10 and then 40.
            if (mSessionController.Session.MaxTemperature < mSessionController.Session.MinTemperature)
            {
                mSessionController.Session.MaxTemperature = mSessionController.Session.MinTemperature;
                mSessionController.NotifyMaxTemperaturePropetyChanged();
            }
        }

        protected override void OnPerformUndo()
        {
            mSessionController.Session.MinTemperature = mOldMinTemp;
            mSessionController.NotifyMinTemperaturePropetyChanged();
            mSessionController.Session.MaxTemperature = mCurMaxTemp;
            mSessionController.NotifyMaxTemperaturePropetyChanged();
        }

        protected override bool CombineConsecutive(DoCommand existingStackCommand)
        {
            MinSessionTemperatureCommand msscCmd = existingStackCommand as MinSessionTemperatureCommand;
            // The earlier command takes this minimum and keeps its saved limits, so one undo
            // returns to the values before the first edit of the run.
            msscCmd.mNewMinTemp = mNewMinTemp;

            return true;
        }
        #endregion
    }
}

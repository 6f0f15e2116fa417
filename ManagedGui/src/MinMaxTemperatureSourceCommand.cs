/*
 * Records a change to the session controller's min/max temperature source as an undoable step and
 * mirrors each change into the application settings. Do and undo each set the controller's source,
 * then store its string form under the MinMaxTemperatureSource setting, so the saved setting
 * follows undo as well.
 */
using ManagedCore;

namespace ManagedGui
{
    public class MinMaxTemperatureSourceCommand : DoCommand
    {
        #region members

        private ViewModels.MinMaxTemperatureSource mOldValue;
        private ViewModels.MinMaxTemperatureSource mNewValue;
        private SessionController mSessionController;

        #endregion

        #region constructor
        public MinMaxTemperatureSourceCommand(ViewModels.MinMaxTemperatureSource newValue, SessionController sessionController)
        {
            mSessionController = sessionController;
            mNewValue = newValue;
            mOldValue = mSessionController.MinMaxTemperatureSource;
        }
        #endregion

        #region overrides
        protected override void OnPerformDo(bool isRedo, bool canUndo)
        {
            mSessionController.MinMaxTemperatureSource = mNewValue;
            // The value is read back from the controller instead of from mNewValue, so the setting
            // gets whatever the controller holds after the assignment.
            ApplicationSettings.Instance.SetValue(ApplicationSettings.MinMaxTemperatureSource, mSessionController.MinMaxTemperatureSource.ToString());
        }

        protected override void OnPerformUndo()
        {
            mSessionController.MinMaxTemperatureSource = mOldValue;
            ApplicationSettings.Instance.SetValue(ApplicationSettings.MinMaxTemperatureSource, mSessionController.MinMaxTemperatureSource.ToString());
        }
        #endregion
    }
}

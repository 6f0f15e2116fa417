using System.Windows.Threading;
using ManagedCore;

namespace ManagedGui.ViewModels
{
    /// <summary>
    /// The GUI root's view model: the scenario manager of the open session, the active scenario and
    /// the debug and service modes. It builds the ScenarioManagerController whenever
    /// Session.Instance changes.
    /// </summary>
    public class GuiRootViewModel : ViewModelBase
    {
        private static GuiRootViewModel mInstance;
        private readonly Dispatcher mDispatcher;
        private ScenarioManagerController mScenarioManagerController;
        private bool mEquipmentDataBaseDebugMode;
        private bool mServiceMode;

        public GuiRootViewModel()
        {
            // The last view model constructed becomes Instance.
            mInstance = this;
            // The view model must be constructed on the GUI thread, since every session change is
            // marshalled to this dispatcher.
            mDispatcher = Dispatcher.CurrentDispatcher;
            Session.SessionInstanceChanged += OnSessionInstanceChanged;
        }

        public static GuiRootViewModel Instance
        {
            get { return mInstance; }
        }

        /// <summary>
        /// The dispatcher of the thread that made the view model (the GUI thread).
        /// </summary>
        public Dispatcher Dispatcher
        {
            get { return mDispatcher; }
        }

        public ScenarioManagerController ScenarioManagerController
        {
            get { return mScenarioManagerController; }
            private set
            {
                if (mScenarioManagerController == value)
                    return;
                // The old controller is disposed before it is replaced. ActiveScenario is raised
                // as well, because it is read through the controller.
                if (mScenarioManagerController != null)
                    mScenarioManagerController.Dispose();
                mScenarioManagerController = value;
                OnPropertyChanged("ScenarioManagerController");
                OnPropertyChanged("ActiveScenario");
            }
        }

        public Scenario ActiveScenario
        {
            get { return mScenarioManagerController != null ? mScenarioManagerController.ScenarioManager.ActiveScenario : null; }
            set
            {
                // Without a controller the assignment is ignored and no change is raised.
                if (mScenarioManagerController == null || mScenarioManagerController.ScenarioManager.ActiveScenario == value)
                    return;
                mScenarioManagerController.ScenarioManager.ActiveScenario = value;
                OnPropertyChanged("ActiveScenario");
            }
        }

        public bool EquipmentDataBaseDebugMode
        {
            get { return mEquipmentDataBaseDebugMode; }
            set
            {
                mEquipmentDataBaseDebugMode = value;
                OnPropertyChanged("EquipmentDataBaseDebugMode");
            }
        }

        public bool ServiceMode
        {
            get { return mServiceMode; }
            set
            {
                mServiceMode = value;
                OnPropertyChanged("ServiceMode");
            }
        }

        private void OnSessionInstanceChanged(Session newSession)
        {
            if (!mDispatcher.CheckAccess())
            {
                // Invoke is synchronous, so the thread that raised the change waits until the
                // controller has been rebuilt on the GUI thread.
                mDispatcher.Invoke(() => OnSessionInstanceChanged(newSession));
                return;
            }
            // A session without a scenario manager leaves no controller.
            ScenarioManagerController = newSession != null && newSession.ScenarioManager != null
                ? new ScenarioManagerController(newSession.ScenarioManager)
                : null;
        }
    }
}

/*
 * A progress view model for a running test script. The description, maximum and value raise change
 * notices for binding. A stop command sets ScriptStopped, which raises no notice, so the running
 * script has to poll it. The command only ever sets the flag, and once it is set the command
 * reports that it can no longer run.
 */
using System;
using System.Windows.Input;

using ManagedGui.MvvmFoundation;
using ManagedGui.ViewModels;

namespace ManagedGui
{
    public class TestScriptProgressViewModel : ViewModelBase
    {
        private string progressDescriptionLineOne;
        private double progressMaximum;
        private double progressValue;
        private RelayCommand stopTestScriptCommand;
        /// <summary>
        /// A plain flag with no change notification; readers must poll ScriptStopped.
        /// </summary>
        private bool scriptStopped;

        public bool ScriptStopped
        {
            get
            {
                return scriptStopped;
            }
            set
            {
                scriptStopped = value;
            }
        }

        public string ProgressDescriptionLineOne
        {
            get
            {
                return progressDescriptionLineOne;
            }
            set
            {
                progressDescriptionLineOne = value;
                OnPropertyChanged("ProgressDescriptionLineOne");
            }
        }

        public double ProgressMaximum
        {
            get
            {
                return progressMaximum;
            }
            set
            {
                progressMaximum = value;
                OnPropertyChanged("ProgressMaximum");
            }
        }

        public double ProgressValue
        {
            get
            {
                return progressValue;
            }
            set
            {
                progressValue = value;
                OnPropertyChanged("ProgressValue");
            }
        }

        public ICommand StopTestScriptCommand
        {
            get
            {
                if (stopTestScriptCommand == null)
                {
                    // Created on first access and reused. CanStopTestScript disables it after the
                    // first stop.
                    stopTestScriptCommand = new RelayCommand(new Action(StopTestScript), new Func<bool>(CanStopTestScript));
                }
                return stopTestScriptCommand;
            }
        }

        private void StopTestScript()
        {
            ScriptStopped = true;
        }

        private bool CanStopTestScript()
        {
            // Enabled only while no stop has been requested.
            return ScriptStopped ? false : true;
        }

        public TestScriptProgressViewModel()
        {
        }
    }
}

/*
 * Runs a weather-source dialog around an embedded chooser control. The dialog's data context is
 * passed on to the chooser, and OK is enabled only while the confirm check passes. On OK, a dirty
 * view model is recomputed, the selected station is downloaded and EPW results are set up before
 * the dialog closes with true; otherwise it closes with false.
 */
using System;
using System.Windows;
using System.Windows.Data;
using ManagedCore;
using ManagedGui.MvvmFoundation;
using ManagedGui.ViewModels;
using ManagedLocale;

namespace ManagedGui {
    /// <summary>
    /// Interaction logic for ChooseWeatherSourceDialog.xaml
    /// </summary>
    public partial class ChooseWeatherSourceDialog : Dialog {
        public ChooseWeatherSourceDialog() {
            InitializeComponent();
            // Passes each new data context, null included, to the chooser, so
            // CanConfirmWeatherSource and OkBtn_Click read the view model the dialog was given.
            DataContextChanged += (o, e) => mChooseWeatherSource.DataContext = e.NewValue;

            // The standard OK handler is cleared before OkBtn_Click is attached, so OkBtn_Click
            // alone sets DialogResult.
            mStdDlgBtns.ClearOkBtnClickEvent();
            mStdDlgBtns.OkBtn.Click += OkBtn_Click;
            // OK is enabled while dummyBtn is, that is while its command can execute.
            var binding = new Binding("IsEnabled") { Source = dummyBtn };
            mStdDlgBtns.OkBtn.SetBinding(IsEnabledProperty, binding);
        }

        private RelayCommand m_ConfirmWeatherSourceCommand;
        public System.Windows.Input.ICommand ConfirmWeatherSourceCommand {
            get {
                if (m_ConfirmWeatherSourceCommand == null) {
                    // Created on first read and reused afterwards, so every reader gets the same
                    // command instance.
                    m_ConfirmWeatherSourceCommand = new RelayCommand(this.OnConfirmWeatherSource, this.CanConfirmWeatherSource);
                }
                return m_ConfirmWeatherSourceCommand;
            }
        }

        private void OnConfirmWeatherSource() {
        }

        /// <summary>
        /// With no view model the command can run. Otherwise it is blocked only when the source is
        /// EPW and the station name still shows the no-station text; any other source allows it.
        /// </summary>
        private bool CanConfirmWeatherSource() {
            if (mChooseWeatherSource.DataContext == null)
                return true;

            // An EPW source requires a chosen station; the displayed name is compared with the
            // localized no-station text, ignoring case.
            return (mChooseWeatherSource.DataContext as ChooseWeatherSourceViewModel).WeatherDataSource != WeatherDataSource.Epw ||
                !String.Equals(mChooseWeatherSource.textBlockStationName.Text, Locale.LoadString("SuperWizard_SelectDefaultEpwNone"), 
                        StringComparison.InvariantCultureIgnoreCase);
        }

        void OkBtn_Click(object sender, RoutedEventArgs e) {
            var viewModel = mChooseWeatherSource.DataContext as ChooseWeatherSourceViewModel;
            // Data is computed before the station download, and EPW results are set up last.
            if (viewModel.IsDirty) {
                viewModel.ComputeData();
                mChooseWeatherSource.DownloadSelectedStation();
                viewModel.SetupEpwResults();
                DialogResult = true;
                Close();
            } else {
                DialogResult = false;
                Close();
            }
        }
    }
}

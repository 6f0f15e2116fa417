/*
 * A user control for picking a weather source and, for the EPW source, a station through a
 * SelectWeatherStation dialog. When a ChooseWeatherSourceViewModel becomes the data context, a
 * short dispatcher timer defers setup. During setup the view model loads its EPW index files and
 * default stations, a station dialog is prepared over the manager for the current data source, and
 * the dirty flag is cleared. Clicking choose opens that dialog modally and copies the picked
 * station's weather data and active station back into the view model. DownloadSelectedStation lets
 * callers start a download through the prepared dialog.
 */
using System;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Input;
using System.Windows;
using Syncfusion;

using ManagedGui.ViewModels;
using ManagedGui.MvvmFoundation;

using ManagedLocale;


namespace ManagedGui
{
	/// <summary>
	/// Interaction logic for ChooseWeatherSource.xaml
	/// </summary>
	public partial class ChooseWeatherSource : UserControl
	{
        /// <summary>
        /// Set by the data-context handler and null until a ChooseWeatherSourceViewModel is
        /// assigned. Only CanConfirmWeatherSource checks it for null; the other members dereference
        /// it directly.
        /// </summary>
        private ChooseWeatherSourceViewModel _chooseWeatherSourceViewModel;
        private RelayCommand _confirmWeatherSourceCommand;
        /// <summary>
        /// Built either during deferred setup or on each choose click. DownloadSelectedStation does
        /// nothing while it is null.
        /// </summary>
        public SelectWeatherStation mSelectWeatherStation;
        private DispatcherTimer InitTimer;

		public ChooseWeatherSource()
		{
			this.InitializeComponent();
			this.DataContextChanged += new DependencyPropertyChangedEventHandler(ChooseWeatherSourceDataContextChanged);
		}

		public ICommand ConfirmWeatherSourceCommand
		{
			get
			{
				if (_confirmWeatherSourceCommand == null)
				{
					// Created once on first access and then reused. Whether it is enabled is
					// decided by CanConfirmWeatherSource.
					_confirmWeatherSourceCommand = new RelayCommand(
					  new Action(ConfirmWeatherSource),
					  new Func<bool>(CanConfirmWeatherSource)
					  );
				}
				return _confirmWeatherSourceCommand;
			}
		}

        public void DownloadSelectedStation()
        {
            // Only the EPW source with a prepared dialog downloads; any other source returns
            // without doing anything.
            if ((_chooseWeatherSourceViewModel.WeatherDataSource != WeatherDataSource.Epw) || (mSelectWeatherStation == null))
                return;
            mSelectWeatherStation.DownloadSelectedStation();
        }

        private void ChooseWeatherSourceDataContextChanged(Object sender, DependencyPropertyChangedEventArgs e)
        {
            _chooseWeatherSourceViewModel = e.NewValue as ChooseWeatherSourceViewModel;
            if (_chooseWeatherSourceViewModel == null)
                return;
            // Stops a timer left from an earlier data context, so only the newest view model's
            // setup runs.
            if (InitTimer != null)
            {
                InitTimer.Stop();
            }
            // Loaded priority with a 20 ms interval runs setup after the control has been loaded,
            // not inside the data-context change itself.
            InitTimer = new DispatcherTimer(DispatcherPriority.Loaded);
            InitTimer.Interval = TimeSpan.FromSeconds(0.020);
            InitTimer.Tick += new EventHandler(InitTimer_Tick);
            InitTimer.Start();
        }

        private void InitTimer_Tick(Object sender, EventArgs e)
        {
            // Stopped first so setup runs once per data-context change.
            InitTimer.Stop();
            _chooseWeatherSourceViewModel.SetupEpwIndexFilesAndDefaultStations();
            // The manager list is indexed by the static WeatherSummaryViewModel.WeatherDataSource
            // cast to int. A null entry means that source has no manager, so no dialog is
            // prepared.
            if (_chooseWeatherSourceViewModel.WeatherSummaryViewModel.WeatherViewModelManagers[(int)WeatherSummaryViewModel.WeatherDataSource] != null)
            {
                mSelectWeatherStation = new SelectWeatherStation()
                {
                    DataContext = _chooseWeatherSourceViewModel.WeatherSummaryViewModel.WeatherViewModelManagers[(int)WeatherSummaryViewModel.WeatherDataSource].SelectWeatherStationViewModel
                };
            }
            // Reset after setup so the view model starts clean, whatever the setup calls changed.
            _chooseWeatherSourceViewModel.IsDirty = false;
        }

        private void ConfirmWeatherSource()
		{
		}

		private bool CanConfirmWeatherSource()
		{
            if (_chooseWeatherSourceViewModel == null)
                return true;
            // With no view model the command stays enabled. Non-EPW sources can always confirm;
            // EPW can confirm only when the station name text differs, ignoring case, from the
            // localized "none" placeholder.
            return ((_chooseWeatherSourceViewModel.WeatherDataSource != WeatherDataSource.Epw) || !string.Equals(this.textBlockStationName.Text, Locale.LoadString("SuperWizard_SelectDefaultEpwNone"), StringComparison.InvariantCultureIgnoreCase));
        }

        private void ChooseClicked(Object sender, RoutedEventArgs e)
        {
            // With no manager for the current source, a localized service-unavailable error is
            // shown and nothing else happens.
            if(_chooseWeatherSourceViewModel.WeatherSummaryViewModel.WeatherViewModelManagers[(int)WeatherSummaryViewModel.WeatherDataSource] == null)
            {
                MessageBox.Show(Locale.LoadString("SuperWizard_SelectDefaultEpwServiceUnavailable"), Locale.LoadString("SuperWizard_SelectDefaultEpwTitle"), MessageBox.MessageBoxIcon.Error);
                return;
            }
            // A fresh dialog is made on each click, replacing any dialog prepared during setup.
            mSelectWeatherStation = new SelectWeatherStation()
            {
                DataContext = _chooseWeatherSourceViewModel.WeatherSummaryViewModel.WeatherViewModelManagers[(int)WeatherSummaryViewModel.WeatherDataSource].SelectWeatherStationViewModel
            };
            Nullable<Boolean> result = mSelectWeatherStation.ShowDialog();
            // Continues only when the dialog returned true; false or null leaves the view model
            // unchanged.
            if ((result != true) || !(result.Value))
                return;
            // The result is read from the default stations view model that the dialog was bound
            // through.
            var viewModel = _chooseWeatherSourceViewModel.WeatherSummaryViewModel.WeatherViewModelManagers[(int)WeatherSummaryViewModel.WeatherDataSource].SelectWeatherStationViewModel.DefaultWeatherStationsViewModel;
            _chooseWeatherSourceViewModel.EpwWeatherData = viewModel.WeatherData;
            _chooseWeatherSourceViewModel.ActiveStation = viewModel.ActiveStation;
        }

        private void UpdateMeteonorThermalBounds(Object sender, RoutedEventArgs e)
        {
            _chooseWeatherSourceViewModel.UpdateMeteonorm();
        }
    }
}

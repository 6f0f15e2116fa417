using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using ManagedCore;
using ManagedCore.Weather.WeatherDataModels;
using ManagedCore.Weather.WeatherDataReader;
using ManagedLocale;
using ManagedGui.ViewModels;
using ManagedGui.Views;

namespace ManagedGui
{
    /// <summary>
    /// The session panel: the weather summary of the open session. It makes a SessionController
    /// for each session that Session.Instance is set to.
    /// </summary>
    public partial class SessionProperties
    {
        private readonly WeatherSummaryViewModel mWeatherSummaryViewModel = new WeatherSummaryViewModel();

        public SessionProperties()
        {
            InitializeComponent();
            mWeatherSummary.DataContext = mWeatherSummaryViewModel;
            Session.SessionInstanceChanged += OnSessionInstanceChanged;
        }

        public WeatherSummaryViewModel WeatherSummaryViewModel
        {
            get { return mWeatherSummaryViewModel; }
        }

        public SessionController SessionController
        {
            get { return mWeatherSummaryViewModel.SessionController; }
        }

        public bool HasWeather()
        {
            return SessionController != null && SessionController.Session.WeatherData != null;
        }

        /// <summary>
        /// Runs the wizard that sets up the session (its site and weather) and its first design;
        /// on OK applies the weather it chose and registers the design.
        /// </summary>
        public void RunAutoSessionWizard()
        {
            var superWizardViewModel = ManagedGuiRoot.Instance.NewSuperWizardViewModel();
            superWizardViewModel.WeatherSummaryViewModel.SessionController = SessionController;
            superWizardViewModel.WeatherSummaryViewModel.ActiveStation = mWeatherSummaryViewModel.ActiveStation;
            var superWizard = new SuperWizardView { DataContext = superWizardViewModel };
            superWizard.SuperWizard.SuperWizardType = SuperWizard.WizardType.Session;
            bool? showDialogResult = superWizard.ShowDialog();
            if (showDialogResult == true)
            {
                mWeatherSummary.ApplyWeatherSource((ChooseWeatherSourceViewModel)superWizard.mChooseWeatherSource.DataContext);
            }
            ManagedGuiRoot.Instance.AddWizardDesign(superWizardViewModel, showDialogResult);
        }

        /// <summary>
        /// Opens the weather source dialog as the weather summary's button does.
        /// </summary>
        public void ClickSelectWeatherStationBtn()
        {
            mWeatherSummary.selectWeatherStationBtn.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
        }

        private void OnSessionInstanceChanged(Session newSession)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(() => OnSessionInstanceChanged(newSession));
                return;
            }
            mWeatherSummaryViewModel.SessionController = newSession != null ? new SessionController(newSession) : null;
            // The station shown is the session's weather; a session without weather gets the
            // invalid placeholder the weather chooser uses.
            WeatherData weather = newSession != null ? newSession.WeatherData : null;
            mWeatherSummaryViewModel.ActiveStation = new StationViewModel(new Station
            {
                Name = weather != null ? weather.Name : Locale.LoadString("Information_Default_Station"),
                Longitude = weather != null ? weather.Longitude : Double.NaN,
                Latitude = weather != null ? weather.Latitude : Double.NaN,
                Source = weather != null ? weather.Source : string.Empty
            }) { IsValid = weather != null };
        }
    }
}

/*
 * A modal dialog for choosing a weather station, whose OK button downloads the chosen station and
 * then closes with a true result. The constructor replaces the standard OK handling and binds the
 * OK button's enabled state to dummyBtn, so the XAML controls OK through that button.
 * DownloadSelectedStation runs the view model's select command while a modal progress dialog is
 * shown, and the downloader's CloseProgressDialog event closes that dialog. The download result
 * then decides whether an error message appears, worded according to the current data source.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ManagedCore;
using ManagedLocale;
using ManagedGui.MvvmFoundation;
using ManagedGui.ViewModels;

namespace ManagedGui
{
    public partial class SelectWeatherStation : Dialog
    {
        private DownloadProgress downloadProgress;

        public SelectWeatherStation()
        {
            InitializeComponent();
            // The default OK handling is cleared so that only OkBtnClicked runs.
            this.mStdDlgBtns.ClearOkBtnClickEvent();
            this.mStdDlgBtns.OkBtn.Click += new RoutedEventHandler(OkBtnClicked);
            Binding enableBinding = new Binding("IsEnabled");
            enableBinding.Source = this.dummyBtn;
            this.mStdDlgBtns.OkBtn.SetBinding(UIElement.IsEnabledProperty, enableBinding);
        }

        public void DownloadSelectedStation()
        {
            SelectWeatherStationViewModel viewModel = this.DataContext as SelectWeatherStationViewModel;
            // DataContext must be a SelectWeatherStationViewModel. The close handler is hooked
            // before the command runs so that a close request from the downloader reaches the
            // progress dialog.
            downloadProgress = new DownloadProgress() { Title = ManagedLocale.Locale.LoadString("DesignBuilderSummaryDownload"), DataContext = viewModel.DefaultWeatherStationsViewModel.WeatherDownloader, CancelAbility = false };
            viewModel.DefaultWeatherStationsViewModel.WeatherDownloader.CloseProgressDialog += new EventHandler(DownloaderCloseProgressDialog);
            viewModel.SelectWeatherStationCommand.Execute(null);
            try
            {
                // ShowDialog blocks until the progress dialog is closed. Exceptions from showing
                // or closing it are swallowed, and the result is read either way.
                downloadProgress.ShowDialog();
                downloadProgress.Close();
            }
            catch (Exception)
            { }

            // FileError shows the downloader's own description and stops. Error goes on to a
            // source-specific message, and any other code returns quietly.
            switch (viewModel.DefaultWeatherStationsViewModel.WeatherDownloader.ResultOfDownload.Result)
            {
                case DownloadDataViewModel.DownloadResult.ResultCode.FileError:
                    MessageBox.Show(viewModel.DefaultWeatherStationsViewModel.WeatherDownloader.ResultOfDownload.Description, ManagedLocale.Locale.LoadString("DesignBuilderSummaryDownloadFailedTitle"), MessageBox.MessageBoxIcon.Error);
                    return;
                case DownloadDataViewModel.DownloadResult.ResultCode.Error:
                    break;
                default:
                    return;
            }
            // The Web message appends the downloader's description on a new line when it is not
            // empty. DVD and Local use fixed messages, and other sources show nothing.
            switch (WeatherSummaryViewModel.WeatherDataSource)
            {
                case WeatherSummaryViewModel.DataSource.Web:
                    string message = Locale.LoadString("DesignBuilderSummaryDownloadFailed");
                    if (!string.IsNullOrEmpty(viewModel.DefaultWeatherStationsViewModel.WeatherDownloader.ResultOfDownload.Description))
                    {
                        message += Environment.NewLine + viewModel.DefaultWeatherStationsViewModel.WeatherDownloader.ResultOfDownload.Description;
                    }
                    MessageBox.Show(message, ManagedLocale.Locale.LoadString("DesignBuilderSummaryDownloadFailedTitle"), MessageBox.MessageBoxIcon.Error);
                    break;
                case WeatherSummaryViewModel.DataSource.DVD:
                    MessageBox.Show(Locale.LoadString("DesignBuilderSummaryDownloadNotFoundDVD"), Locale.LoadString("DesignBuilderSummaryDownloadFailedTitle"), MessageBox.MessageBoxIcon.Error);
                    break;
                case WeatherSummaryViewModel.DataSource.Local:
                    MessageBox.Show(Locale.LoadString("DesignBuilderSummaryDownloadNotFoundLocal"), Locale.LoadString("DesignBuilderSummaryDownloadFailedTitle"), MessageBox.MessageBoxIcon.Error);
                    break;
                default:
                    break;
            }
        }

        private void OkBtnClicked(Object sender, RoutedEventArgs e)
        {
            DownloadSelectedStation();
            // True is set whatever the download outcome, after any error box has been dismissed.
            this.DialogResult = true;
            Close();
        }

        private void DownloaderCloseProgressDialog(Object sender, EventArgs e)
        {
            SelectWeatherStationViewModel viewModel = this.DataContext as SelectWeatherStationViewModel;
            // A new delegate for the same target and method compares equal, so this removes the
            // earlier subscription and the handler runs once per download.
            viewModel.DefaultWeatherStationsViewModel.WeatherDownloader.CloseProgressDialog -= new EventHandler(DownloaderCloseProgressDialog);
            downloadProgress.Close();
        }
    }
}

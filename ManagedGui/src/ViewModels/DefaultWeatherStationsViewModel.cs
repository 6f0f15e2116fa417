using System;
using System.IO;
using System.Windows.Input;
using ManagedCore.Weather.WeatherDataModels;
using ManagedGui.MvvmFoundation;
using WeatherData = ManagedCore.Weather.WeatherDataReader.WeatherData;
using WeatherDataReader = ManagedCore.Weather.WeatherDataReader.WeatherDataReader;

namespace ManagedGui.ViewModels
{
    /// <summary>
    /// The station browser: the active station (at first the one nearest to the session's site)
    /// and the command that fetches its weather file and reads it into WeatherData.
    /// </summary>
    public class DefaultWeatherStationsViewModel : ViewModelBase
    {
        private readonly WeatherManagerViewModel mWeatherManagerViewModel;
        private readonly DownloadDataViewModel mWeatherDownloader = new DownloadDataViewModel();
        private StationViewModel mActiveStation;
        private WeatherData mWeatherData;
        private RelayCommand mSelectWeatherStationCommand;
        private string mDownloadedFile;

        public DefaultWeatherStationsViewModel(WeatherManagerViewModel weatherManagerViewModel, double longitude, double latitude)
        {
            mWeatherManagerViewModel = weatherManagerViewModel;
            mWeatherDownloader.DownloadCompleted += OnWeatherDownloadCompleted;
            mActiveStation = weatherManagerViewModel.GetClosestWeatherStation(longitude, latitude);
        }

        public WeatherManagerViewModel WeatherManagerViewModel
        {
            get { return mWeatherManagerViewModel; }
        }

        public SelectWeatherStationViewModel ParentViewModel { get; set; }

        public DownloadDataViewModel WeatherDownloader
        {
            get { return mWeatherDownloader; }
        }

        public StationViewModel ActiveStation
        {
            get { return mActiveStation; }
            set
            {
                mActiveStation = value;
                OnPropertyChanged("ActiveStation");
            }
        }

        /// <summary>
        /// The weather data read for the active station by the last select.
        /// </summary>
        public WeatherData WeatherData
        {
            get { return mWeatherData; }
            private set
            {
                mWeatherData = value;
                OnPropertyChanged("WeatherData");
            }
        }

        public ICommand SelectWeatherStationCommand
        {
            get
            {
                if (mSelectWeatherStationCommand == null)
                    mSelectWeatherStationCommand = new RelayCommand(SelectWeatherStation, CanSelectWeatherStation);
                return mSelectWeatherStationCommand;
            }
        }

        private bool CanSelectWeatherStation()
        {
            return mActiveStation != null && mActiveStation.IsValid;
        }

        /// <summary>
        /// Fetches the station's zipped weather file from the weather source (the server, a disc or
        /// a local folder) into the local weather folder; the download unpacks it, and its
        /// completion reads the file.
        /// </summary>
        private void SelectWeatherStation()
        {
            Uri localFile = new Uri(WeatherManager.LocalUri, mActiveStation.RealtivePath);
            mDownloadedFile = localFile.LocalPath;
            string zipName = Path.ChangeExtension(mActiveStation.RealtivePath.OriginalString, ".zip");
            Uri remoteZip = new Uri(WeatherManager.RemoteBaseUri, new Uri(zipName, UriKind.Relative));
            mWeatherDownloader.DownloadAsync(remoteZip, Path.GetDirectoryName(mDownloadedFile));
        }

        private void OnWeatherDownloadCompleted(object sender, EventArgs e)
        {
            WeatherData = WeatherDataReader.ReadData(mDownloadedFile);
        }
    }
}

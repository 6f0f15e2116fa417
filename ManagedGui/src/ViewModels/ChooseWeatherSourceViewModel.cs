/*
 * Holds a user's choice of weather data source and temperature source, and prepares the data
 * behind that choice. SetupEpwIndexFilesAndDefaultStations tries the web server, then a DVD, then
 * a local folder, and keeps one manager per source in WeatherSummaryViewModel's array before it
 * selects a station; SetupEpwResults then copies the chosen station and EPW data into this model.
 * ComputeData runs Meteonorm hourly-data or min/max temperature work on a background worker behind
 * a modal wait view, and caches each result so it is computed again only while it is null or NaN.
 * UpdateMeteonormCheck compares a downloaded version file with the local one to raise
 * MeteonormUpdateNeeded, and UpdateMeteonorm downloads fresh data into a staging folder and copies
 * it into the local Meteonorm folder. WeatherSummaryViewModel must be assigned before either setup
 * method runs, because both dereference it.
 */
using System;
using System.IO;
using System.Windows.Input;

using System.ComponentModel;

using ManagedCore;
using ManagedCore.Weather.WeatherDataReader;
using ManagedCore.Weather.WeatherDataModels;

using ManagedGui.Views;

using BelroVel;

using Utility = ManagedCore.Utility;

using ManagedLocale;
using ManagedCore.Weather.Meteonorm;

namespace ManagedGui.ViewModels
{
    public class ChooseWeatherSourceViewModel : ViewModelBase
    {
        /// <summary>
        /// Static, so it is shared by every instance: each Meteonorm worker method stores its
        /// BackgroundWorker here, and UpdateMeteonormDownload reports progress through whichever
        /// worker stored it last.
        /// </summary>
        private static BackgroundWorker m_Worker;
        /// <summary>
        /// Local version file, read as the current version by UpdateMeteonormCheck; UpdateMeteonorm
        /// deletes and re-downloads a file at this same path after a successful update.
        /// </summary>
        private readonly string m_UpdateCheckFile;
        /// <summary>
        /// Reused for every synchronous download in this class; each use replaces the previous
        /// instance.
        /// </summary>
        private DownloadDataViewModel m_Download;
        /// <summary>
        /// The async downloader and its progress dialog exist only for UpdateMeteonorm;
        /// OnDownloadFinished closes the dialog when the download ends.
        /// </summary>
        private AsyncDownloadDataViewModel m_DownloadViewModel;
        private DownloadProgress m_DownloadDialog;

        /// <summary>
        /// Set to true by the setters of WeatherDataSource, MinMaxTemperatureSource,
        /// MinTemperature, MaxTemperature and ActiveStation; nothing in this class sets it back to
        /// false.
        /// </summary>
        public bool IsDirty { get; set; }

        public ChooseWeatherSourceViewModel()
        {
            // Built by plain string concatenation, so PathToLocalMeteonormChecksum must already
            // end with a path separator.
            m_UpdateCheckFile = LocalStations.PathToLocalMeteonormChecksum() + "LOCAL_data\\" + LocalStations.FileForLocalMeteonormChecksum();

            MeteoNormStationViewModel = new MeteoNormStationViewModel(new MeteoNormStation());

            // NaN means the Meteonorm temperatures have not been computed yet; ComputeData tests
            // for NaN to decide whether to run the temperature worker.
            MeteonormMinTemperature = Double.NaN;
            MeteonormMaxTemperature = Double.NaN;
            MeteonormIsAvaliable = false;
            MeteonormUpdateNeeded = false;
        }
        #region Public properties
        MeteoNormStationViewModel meteoNormStationViewModel;
        public MeteoNormStationViewModel MeteoNormStationViewModel
        {
            get { return meteoNormStationViewModel; }
            set { meteoNormStationViewModel = value; }
        }

        bool meteonormUpdateNeeded;
        public bool MeteonormUpdateNeeded
        {
            get { return meteonormUpdateNeeded; }
            set
            {
                meteonormUpdateNeeded = value;
                OnPropertyChanged("MeteonormUpdateNeeded");
            }
        }

        bool meteonormIsAvailiable;
        public bool MeteonormIsAvaliable
        {
            get { return meteonormIsAvailiable; }
            set
            {
                meteonormIsAvailiable = value;
                OnPropertyChanged("MeteonormIsAvaliable");
            }
        }

        /// <summary>
        /// Changing the source or the station marks the model dirty; ComputeData branches on this
        /// value and on MinMaxTemperatureSource.
        /// </summary>
        WeatherDataSource weatherDataSource;
        public WeatherDataSource WeatherDataSource
        {
            get { return weatherDataSource; }
            set
            {
                weatherDataSource = value;
                OnPropertyChanged("WeatherDataSource");
                IsDirty = true;
            }
        }

        MinMaxTemperatureSource minMaxTemperatureSource;
        public MinMaxTemperatureSource MinMaxTemperatureSource
        {
            get { return minMaxTemperatureSource; }
            set
            {
                minMaxTemperatureSource = value;
                OnPropertyChanged("MinMaxTemperatureSource");
                IsDirty = true;
            }
        }

        /// <summary>
        /// This property and the properties that follow up to TimeZone are plain storage and raise
        /// no PropertyChanged, so a bound view will not refresh when they are assigned.
        /// </summary>
        double meteonormMinTemperature;
        public double MeteonormMinTemperature
        {
            get { return meteonormMinTemperature; }
            set
            {
                meteonormMinTemperature = value;
            }
        }

        double meteonormMaxTemperature;
        public double MeteonormMaxTemperature
        {
            get { return meteonormMaxTemperature; }
            set
            {
                meteonormMaxTemperature = value;
            }
        }

        WeatherSummaryViewModel weatherSummaryViewModel;
        public WeatherSummaryViewModel WeatherSummaryViewModel
        {
            get { return weatherSummaryViewModel; }
            set
            {
                weatherSummaryViewModel = value;
            }
        }

        WeatherData epwWeatherData;
        public WeatherData EpwWeatherData
        {
            get { return epwWeatherData; }
            set
            {
                epwWeatherData = value;
            }
        }

        WeatherData meteonormWeatherData;
        public WeatherData MeteoNormWeatherData
        {
            get { return meteonormWeatherData; }
            set
            {
                meteonormWeatherData = value;
            }
        }

        /// <summary>
        /// Latitude, Longitude and TimeZone are the inputs that the Meteonorm workers read on the
        /// background thread; TimeZone is passed to the converter as a float.
        /// </summary>
        float longitude;
        public float Longitude
        {
            get { return longitude; }
            set
            {
                longitude = value;
            }
        }

        float latitude;
        public float Latitude
        {
            get { return latitude; }
            set
            {
                latitude = value;
            }
        }

        int timeZone;
        public int TimeZone
        {
            get { return timeZone; }
            set
            {
                timeZone = value;
            }
        }

        double minTemperature;
        public double MinTemperature
        {
            get { return minTemperature; }
            set
            {
                minTemperature = value;

                OnPropertyChanged("MinTemperature");

                // Keeps min no greater than max by raising max. For example, setting Min to 30
                // while Max is 20 sets Max to 30; the Max setter then tests 30 > 30, which is
                // false, so the mutual calls stop after one step.
                if (MaxTemperature < MinTemperature)
                {
                    MaxTemperature = MinTemperature;
                }

                IsDirty = true;
            }
        }

        double maxTemperature;
        public double MaxTemperature
        {
            get { return maxTemperature; }
            set
            {
                maxTemperature = value;

                OnPropertyChanged("MaxTemperature");

                // The mirror of the MinTemperature rule. Setting Max to 5 while Min is 10 lowers
                // Min to 5, and the Min setter then finds 5 < 5 false and stops; both setters
                // raise notifications and mark IsDirty on the way.
                if (MinTemperature > MaxTemperature)
                {
                    MinTemperature = MaxTemperature;
                }

                IsDirty = true;
            }
        }

        StationViewModel activeStation;
        public StationViewModel ActiveStation
        {
            get { return activeStation; }
            set
            {
                activeStation = value;
                OnPropertyChanged("ActiveStation");
                IsDirty = true;
            }
        }
        #endregion

        /// <summary>
        /// Chooses a source for the EPW station index, builds that source's manager if it does not
        /// already exist, and then selects a station in it. A wait cursor is shown for the whole
        /// run and is always cleared in the finally block.
        /// </summary>
        public void SetupEpwIndexFilesAndDefaultStations()
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // The first source tried depends only on whether the server answers; when it does
                // not, the web step is skipped and the DVD is tried first.
                WeatherSummaryViewModel.WeatherDataSource = ManagedCore.LanlevioServer.IsAvailiable()
                    ? WeatherSummaryViewModel.DataSource.Web
                    : WeatherSummaryViewModel.DataSource.DVD;

                // Each pass handles the current source. A failure switches to the next source
                // (Web, then DVD, then Local) and loops again; the Local branch always ends the
                // loop with either break or return.
                while (true)
                {
                    if (WeatherSummaryViewModel.WeatherDataSource == WeatherSummaryViewModel.DataSource.Web)
                    {
                        // First attempt to use the weather WEB server
                        WeatherManager.RemoteBaseUri = ManagedCore.LanlevioServer.WeatherDataWEBUri;

                        // Managers are cached by source index, so a source that already has a
                        // manager skips the download and is reused at once.
                        if (WeatherSummaryViewModel.WeatherViewModelManagers[(int)WeatherSummaryViewModel.WeatherDataSource] == null)
                        {
                            // This attempts to download the index files from the weather server and load them. 
                            try
                            {
                                m_Download = new DownloadDataViewModel();
                                // Downloads the index file from the server into the local weather
                                // data folder; the manager is built only after this download
                                // succeeds.
                                m_Download.Download(new Uri(WeatherManager.RemoteBaseUri, new Uri(LocalStations.WeatherIndexFile, UriKind.Relative)), LocalStations.PathToWeatherData());
                            }
                            // If an exception then fall back to the DVD data.
                            catch (Exception ex)
                            {
                                string errorMsg = Locale.LoadString("Error_File_Reading");
                                if (!string.IsNullOrEmpty(ex.Message))
                                {
                                    errorMsg += Environment.NewLine + ex.Message;
                                }
                                MessageBox.Show(errorMsg,
                                    Locale.LoadString("Error_Local_File_Not_Found"), MessageBox.MessageBoxIcon.Error);
                                // A failed web download reports the error and retries the loop
                                // using the DVD.
                                WeatherSummaryViewModel.WeatherDataSource = WeatherSummaryViewModel.DataSource.DVD;
                                continue;
                            }

                            // After the index files are loaded then process the files
                            WeatherSummaryViewModel.WeatherViewModelManagers[(int)WeatherSummaryViewModel.WeatherDataSource] = new WeatherSummary.WeatherViewModelManager(WeatherSummaryViewModel);
                        }
                        break;
                    }
                    else if (WeatherSummaryViewModel.WeatherDataSource == WeatherSummaryViewModel.DataSource.DVD)
                    {
                        // Shows a CD cursor while the drive is probed; the finally block still
                        // resets it to normal.
                        Mouse.OverrideCursor = Cursors.ArrowCD;

                        try
                        {
                            // The && means the DVD search runs only when a drive exists; when it
                            // succeeds it sets RemoteBaseUri, which the download below relies on.
                            if (Utility.HasCDRom() && WeatherSummary.FindWeatherDataOnDVDAndSetRemoteUri())
                            {
                                // Load DVD Data
                                if (WeatherSummaryViewModel.WeatherViewModelManagers[(int)WeatherSummaryViewModel.WeatherDataSource] == null)
                                {
                                    try
                                    {
                                        m_Download = new DownloadDataViewModel();
                                        m_Download.Download(new Uri(WeatherManager.RemoteBaseUri, new Uri(LocalStations.WeatherIndexFile, UriKind.Relative)), LocalStations.PathToWeatherData());
                                    }
                                    catch (Exception ex)
                                    {
                                        string errorMsg = Locale.LoadString("Error_File_Reading");
                                        if (!string.IsNullOrEmpty(ex.Message))
                                        {
                                            errorMsg += Environment.NewLine + ex.Message;
                                        }
                                        MessageBox.Show(errorMsg,
                                            Locale.LoadString("Error_No_Data_Available"), MessageBox.MessageBoxIcon.Error);
                                        // A failed DVD index download falls back to local data on
                                        // the next pass.
                                        WeatherSummaryViewModel.WeatherDataSource = WeatherSummaryViewModel.DataSource.Local;
                                        continue;
                                    }
                                    WeatherSummaryViewModel.WeatherViewModelManagers[(int)WeatherSummaryViewModel.WeatherDataSource] = new WeatherSummary.WeatherViewModelManager(WeatherSummaryViewModel);
                                }
                                break;
                            }

                            // No CD Drive or no data on it, so move on to local data.
                            WeatherSummaryViewModel.WeatherDataSource = WeatherSummaryViewModel.DataSource.Local;
                        }
                        catch (Exception ex)
                        {
                            string errorMsg = Locale.LoadString("Exception_Error");
                            if (!string.IsNullOrEmpty(ex.Message))
                            {
                                errorMsg += Environment.NewLine + ex.Message;
                            }
                            MessageBox.Show(errorMsg,
                                Locale.LoadString("Error_CD_ROM_Drive_Unknown"), MessageBox.MessageBoxIcon.Error);
                            // An exception while probing the DVD also switches to Local; there is
                            // no break here, so the loop runs again and enters the Local branch.
                            WeatherSummaryViewModel.WeatherDataSource = WeatherSummaryViewModel.DataSource.Local;
                        }
                    }
                    else
                    {
                        try
                        {
                            // Forces Local even when this branch was reached with some other
                            // unhandled source value, so the manager slot used below is always the
                            // Local one.
                            WeatherSummaryViewModel.WeatherDataSource = WeatherSummaryViewModel.DataSource.Local;

                            // For local data the base URI points at the LOCAL_data folder on disk
                            // instead of at a server.
                            WeatherManager.RemoteBaseUri = new Uri(LocalStations.PathToWeatherData() + "LOCAL_data\\");
                            if (WeatherSummaryViewModel.WeatherViewModelManagers[(int)WeatherSummaryViewModel.WeatherDataSource] == null)
                            {
                                // Try again to use the local data, if there is no data then exit
                                if (File.Exists(LocalStations.PathToWeatherData() + LocalStations.WeatherIndexFile))
                                {
                                    // Local data is never downloaded; a manager is built only if
                                    // the index file already exists in the weather data folder.
                                    WeatherSummaryViewModel.WeatherViewModelManagers[(int)WeatherSummaryViewModel.WeatherDataSource] = new WeatherSummary.WeatherViewModelManager(WeatherSummaryViewModel);
                                }
                                else
                                {
                                    MessageBox.Show(Locale.LoadString("No_LocalWeather_Data_Found"), Locale.LoadString("Error_No_Data_Available"), MessageBox.MessageBoxIcon.Error);
                                    // With no local index the method returns with no station
                                    // selected; the cursor is still restored by the finally block.
                                    return;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            string errorMsg = Locale.LoadString("Exception_Error");
                            if (!string.IsNullOrEmpty(ex.Message))
                            {
                                errorMsg += Environment.NewLine + ex.Message;
                            }
                            MessageBox.Show(errorMsg,
                                Locale.LoadString("Error_Avtmy.prj_Not_Found"), MessageBox.MessageBoxIcon.Error);
                            // Any exception while setting up local data ends the method after the
                            // message, again without selecting a station.
                            return;
                        }
                        break;
                    }
                }
                // When the session already has a valid station that is not from Meteonorm, the
                // same station is looked up by full name in the chosen source's list; otherwise
                // the station nearest the session's coordinates is used. Exceptions in either path
                // are swallowed, which leaves ActiveStation unchanged.
                if (WeatherSummaryViewModel.ActiveStation.IsValid && !WeatherSummaryViewModel.ActiveStation.IsMeteoNorm())
                {
                    try
                    {
                        WeatherSummaryViewModel.WeatherViewModelManagers[(int)WeatherSummaryViewModel.WeatherDataSource].WeatherManagerViewModel.SelectStation(WeatherSummaryViewModel.WeatherViewModelManagers[(int)WeatherSummaryViewModel.WeatherDataSource].WeatherManagerViewModel.FindStationByName(WeatherSummaryViewModel.ActiveStation.FullName));
                        // ActiveStation is read back from the manager's
                        // DefaultWeatherStationsViewModel after selection, not taken from the
                        // lookup result.
                        ActiveStation = WeatherSummaryViewModel.WeatherViewModelManagers[(int)WeatherSummaryViewModel.WeatherDataSource].SelectWeatherStationViewModel.DefaultWeatherStationsViewModel.ActiveStation;
                    }
                    catch (Exception) { }
                }
                // Set up the Epw data and Weather Station list as indicated by the lat/lon in the Global Data Model
                else
                {
                    try
                    {
                        // The session is cast to MgSession to get its coordinates; a failed cast
                        // or a failed lookup is caught by the empty catch below.
                        StationViewModel station = WeatherSummaryViewModel.WeatherViewModelManagers[(int)WeatherSummaryViewModel.WeatherDataSource].WeatherManagerViewModel.GetClosestWeatherStation(((MgSession)WeatherSummaryViewModel.SessionController.Session).Longitude, ((MgSession)WeatherSummaryViewModel.SessionController.Session).Latitude);
                        WeatherSummaryViewModel.WeatherViewModelManagers[(int)WeatherSummaryViewModel.WeatherDataSource].WeatherManagerViewModel.SelectStation(station, false);

                        ActiveStation = station;
                    }
                    catch (Exception) { }
                }
            }
            finally
            {
                // Put back to normal
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Same as a manual run: the wait dialogs use the computing titles, not the
        /// auto-recalculation ones.
        /// </summary>
        public void ComputeData()
        {
            ComputeData(false);
        }

        /// <summary>
        /// Two independent steps, each run only when its source is Meteonorm and its cached result
        /// is missing. The isAutoRefresh flag only changes the titles of the wait dialogs.
        /// </summary>
        public void ComputeData(bool isAutoRefresh)
        {
            // Compute any Meteonorm data
            if (WeatherDataSource == ManagedGui.ViewModels.WeatherDataSource.Meteonorm && MeteoNormWeatherData == null)
            {
                try
                {
                    Mouse.OverrideCursor = Cursors.Wait;

                    // WaitViewModel wraps GetMeteonormWeatherData as the worker's DoWork;
                    // ShowModalAndRunWorker blocks until the work completes, and its result is
                    // then read from waitView.Result.Result.
                    WaitViewModel waitViewModel = new WaitViewModel(GetMeteonormWeatherData);
                    WaitView waitView = new ManagedGui.Views.WaitView() { DataContext = waitViewModel, IsIndeterminate = true };
                    waitView.ShowModalAndRunWorker(isAutoRefresh ? Locale.LoadString("Title_Automatic_Recalculation", "Information_Automatic_Recalculation")
                        : Locale.LoadString("Title_Computing_Meteonorm_Hourly_Weather_Data", "Information_Computing_Meteonorm_Hourly_Weather_Data"));

                    // If the result is not a WeatherData, 'as' yields null, so the null check
                    // above will run the computation again on the next call.
                    MeteoNormWeatherData = waitView.Result.Result as WeatherData;
                }
                finally
                {
                    // Put back to normal
                    Mouse.OverrideCursor = null;
                }
            }

            // Compute any MinMax data
            if (MinMaxTemperatureSource == ManagedGui.ViewModels.MinMaxTemperatureSource.Meteonorm)
            {
                // NaN in either value recomputes both, because the worker returns min and max
                // together.
                if (Double.IsNaN(MeteonormMaxTemperature) || Double.IsNaN(MeteonormMinTemperature))
                {
                    try
                    {
                        Mouse.OverrideCursor = Cursors.Wait;

                        WaitViewModel waitViewModel = new WaitViewModel(GetMeteonormTempData);
                        WaitView waitView = new ManagedGui.Views.WaitView() { DataContext = waitViewModel, IsIndeterminate = true };
                        waitView.ShowModalAndRunWorker(isAutoRefresh ? Locale.LoadString("Title_Automatic_Recalculation", "Information_Automatic_Recalculation")
                            : Locale.LoadString("Title_Computing_Meteonorm_Ambient_Temperatures", "Information_Computing_Meteonorm_Ambient_Temperatures"));

                        // Index 0 is taken as the minimum and index 1 as the maximum. These values
                        // are stored only in the Meteonorm properties and do not change
                        // MinTemperature or MaxTemperature.
                        float[] temperatures = waitView.Result.Result as float[];
                        MeteonormMinTemperature = temperatures[0];
                        MeteonormMaxTemperature = temperatures[1];
                    }
                    finally
                    {
                        // Put back to normal
                        Mouse.OverrideCursor = null;
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribes itself so the handler runs once per download, then closes the dialog, which
        /// makes the ShowDialog call in UpdateMeteonorm return.
        /// </summary>
        private void OnDownloadFinished(object sender, EventArgs args)
        {
            if (sender is AsyncDownloadDataViewModel)
                (sender as AsyncDownloadDataViewModel).UnsubscribeDownloadFinished(OnDownloadFinished);
            m_DownloadDialog.Close();
        }

        /// <summary>
        /// Downloads a fresh Meteonorm data set and replaces the local copy only when the download
        /// result is Ok; every other outcome shows a message and leaves the local files alone. Any
        /// exception is reported as a connection failure.
        /// </summary>
        public void UpdateMeteonorm()
        {
            // Nothing is deleted or downloaded when the server cannot be reached.
            if (!ManagedCore.LanlevioServer.IsAvailiable())
            {
                MessageBox.Show(Locale.LoadString("Error_Server_Not_Available"), Locale.LoadString("Error_Update_Unable_Connect"), MessageBox.MessageBoxIcon.Error);
                return;
            }

            try
            {
                // Option to stop download and exit if user wants.
                m_DownloadViewModel = new AsyncDownloadDataViewModel();
                // Subscribes before the download starts so that a quick finish still closes the
                // dialog.
                m_DownloadViewModel.SubscribeDownloadFinished(OnDownloadFinished);
                m_DownloadDialog = new DownloadProgress { Title = Locale.LoadString("Title_Downloading_Meteonorm"), CancelAbility = true, DataContext = m_DownloadViewModel };

                // Empties the staging folder first so that only newly downloaded files are copied
                // later; files that cannot be deleted are skipped.
                DirectoryInfo downloadTarget = new DirectoryInfo(LocalStations.PathToFromLanlevioMeteonorm());

                foreach (FileInfo file in downloadTarget.GetFiles())
                {
                    try
                    {
                        file.Delete();
                    }
                    catch (Exception)
                    {
                        // Ignore errors, it's just a temp folder
                    }
                }

                // Starts the asynchronous download of the server's DATA folder into the staging
                // folder, and the modal dialog below is shown while it runs.
                m_DownloadViewModel.DownloadAsync(new Uri(ManagedCore.LanlevioServer.MeteonormDataWEBUri, new Uri("DATA\\", UriKind.Relative)),
                    LocalStations.PathToFromLanlevioMeteonorm( ));
                try
                {
                    // ShowDialog blocks until OnDownloadFinished or the user closes the dialog;
                    // Close is then called again, and any exception from either call is ignored.
                    m_DownloadDialog.ShowDialog();
                    m_DownloadDialog.Close();
                }
                catch (Exception) { }

                // Undefined is treated the same as Canceled, so a download that never reported a
                // result is shown to the user as a cancelled update.
                switch (m_DownloadViewModel.ResultOfDownload.Result)
                {
                    case DownloadDataViewModel.DownloadResult.ResultCode.Undefined:
                    case DownloadDataViewModel.DownloadResult.ResultCode.Canceled:
                        MessageBox.Show(Locale.LoadString("Error_Update_Cancelled"), Locale.LoadString("Warning"), MessageBox.MessageBoxIcon.Information);
                        break;

                    case DownloadDataViewModel.DownloadResult.ResultCode.FileError:
                        MessageBox.Show(m_DownloadViewModel.ResultOfDownload.Description, Locale.LoadString("Error_File_Download_Error"), MessageBox.MessageBoxIcon.Error);
                        break;

                    case DownloadDataViewModel.DownloadResult.ResultCode.Error:
                        string errorMsg = Locale.LoadString("Error_Unable_Meteonorm_File");
                        if (!string.IsNullOrEmpty(m_DownloadViewModel.ResultOfDownload.Description))
                        {
                            errorMsg += Environment.NewLine + m_DownloadViewModel.ResultOfDownload.Description;
                        }
                        MessageBox.Show(errorMsg, Locale.LoadString("Error_File_Download_Error"), MessageBox.MessageBoxIcon.Error);
                        break;
                    // On success the old local files are removed, the staged files are copied in,
                    // and the version file is fetched again so that the next check compares
                    // against the new version.
                    case DownloadDataViewModel.DownloadResult.ResultCode.Ok:
                        // Delete all old meteonorm/combo data files
                        DirectoryInfo directory = new DirectoryInfo(LocalStations.PathToLocalMeteonorm());
                        foreach (FileInfo file in directory.GetFiles())
                        {
                            try
                            {
                                file.Delete();
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // Copy new files from download folder to the final folder
                        directory = new DirectoryInfo(LocalStations.PathToFromLanlevioMeteonorm());
                        foreach (FileInfo file in directory.GetFiles())
                        {
                            try
                            {
                                // File.Copy does not overwrite, so a file whose old copy could not
                                // be deleted above throws here; it is skipped and stays in the
                                // staging folder.
                                File.Copy(file.FullName, LocalStations.PathToLocalMeteonorm() + file.Name);
                                file.Delete();
                            }
                            catch (Exception)
                            {
                                continue;
                            }
                        }

                        // Removes the local version file, which is the same path as
                        // m_UpdateCheckFile, before downloading the server's current version file
                        // into the checksum folder.
                        File.Delete(LocalStations.PathToLocalMeteonormChecksum() + "LOCAL_data\\" + LocalStations.FileForLocalMeteonormChecksum());

                        m_Download = new DownloadDataViewModel();
                        m_Download.Download(new Uri(ManagedCore.LanlevioServer.MeteonormWEBUri, new Uri(LocalStations.FileForLocalMeteonormChecksum(), UriKind.Relative)),
                            LocalStations.PathToLocalMeteonormChecksum());

                        // Clears the update flag and marks Meteonorm as available, but only in
                        // this Ok case.
                        MeteonormUpdateNeeded = false;
                        MeteonormIsAvaliable = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                string errorMsg = Locale.LoadString("Exception_Error");
                if (!string.IsNullOrEmpty(ex.Message))
                {
                    errorMsg += Environment.NewLine + ex.Message;
                }
                MessageBox.Show(errorMsg,
                    Locale.LoadString("Error_Update_Unable_Connect"), MessageBox.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns the version stored in the given XML file. A missing file is first written as
        /// version 1.1.1, so a missing current or downloaded file compares as 1.1.1 rather than
        /// failing.
        /// </summary>
        private MeteonormDataVersion OpenMeteonormData(string updateTempFile)
        {
            // Reads the version file, creating a default one if it is missing, and returns the version number
            if (!File.Exists(updateTempFile))
            {
                MeteonormDataVersion temp = new MeteonormDataVersion { Major = 1, Minor = 1, Revision = 1 };
                XmlSerializerHelper.Write<MeteonormDataVersion>(updateTempFile, temp);
            }
            return XmlSerializerHelper.Read<MeteonormDataVersion>(updateTempFile);
        }

        /// <summary>
        /// Runs on the BackgroundWorker thread. It names the thread only if it has no name yet,
        /// because a thread's name can be set only once, and it returns the hourly WeatherData
        /// through args.Result.
        /// </summary>
        private void GetMeteonormWeatherData(object sender, DoWorkEventArgs args)
        {
            if (System.Threading.Thread.CurrentThread.Name == null)
            {
                System.Threading.Thread.CurrentThread.Name = "MinMax.Meteonorm";
            }
            // Let Meteonorm Weather Data Converter do all the work
            ManagedCore.Weather.Meteonorm.MeteonormWeatherDataConverter mwdc = new MeteonormWeatherDataConverter(LocalStations.PathToLocalMeteonorm());
            // Stored in the static field so that UpdateMeteonormDownload can report progress
            // through this worker.
            m_Worker = sender as BackgroundWorker;

            args.Result = mwdc.GetWeatherData(Latitude, Longitude, (float)TimeZone);
        }

        /// <summary>
        /// Runs on the worker thread like GetMeteonormWeatherData, but returns the converter's
        /// temperatures, which ComputeData reads as a float array of min then max.
        /// </summary>
        private void GetMeteonormTempData(object sender, DoWorkEventArgs args)
        {
            if (System.Threading.Thread.CurrentThread.Name == null)
            {
                System.Threading.Thread.CurrentThread.Name = "MinMax.Weather";
            }
            // Let Meteonorm Weather Data Converter do all the work
            ManagedCore.Weather.Meteonorm.MeteonormWeatherDataConverter mwdc = new MeteonormWeatherDataConverter(LocalStations.PathToLocalMeteonorm());
            m_Worker = sender as BackgroundWorker;

            args.Result = mwdc.GetTemperatures(Latitude, Longitude, (float)TimeZone);
        }

        /// <summary>
        /// Copies the selected source's EPW data and active station into this model. With no
        /// manager, or with no active station, it falls back to Session.NoWeatherData and a
        /// placeholder station.
        /// </summary>
        public void SetupEpwResults()
        {
            // Default case when no weather data manager has been set up
            if (WeatherSummaryViewModel.WeatherViewModelManagers[(int)WeatherSummaryViewModel.WeatherDataSource] == null)
            {
                // The placeholder station has NaN coordinates and IsValid set to false, so later
                // code can tell it from a real station.
                EpwWeatherData = Session.NoWeatherData;
                Station station = new Station
                {
                    Name = Locale.LoadString("Information_Default_Station"),
                    Longitude = Double.NaN,
                    Latitude = Double.NaN,
                    Source = string.Empty
                };                
                StationViewModel stationViewModel = new StationViewModel(station) { IsValid = false };
                ActiveStation = stationViewModel;
            }
            else
            {
                DefaultWeatherStationsViewModel defaultWeatherStationsViewModel = WeatherSummaryViewModel.WeatherViewModelManagers[(int)WeatherSummaryViewModel.WeatherDataSource].SelectWeatherStationViewModel.DefaultWeatherStationsViewModel;

                // A null WeatherData from the station list is replaced by Session.NoWeatherData,
                // so EpwWeatherData is not set to null by this line.
                EpwWeatherData = defaultWeatherStationsViewModel.WeatherData != null ? defaultWeatherStationsViewModel.WeatherData : Session.NoWeatherData;

                // Get the results from the SelectWeatherStationViewModel in case there has been a change in Weather Data Source
                if (defaultWeatherStationsViewModel.ActiveStation != null)
                {
                    // Taken from the station list so that a change of weather data source is
                    // reflected here; assigning it marks the model dirty.
                    ActiveStation = defaultWeatherStationsViewModel.ActiveStation;
                }
                else
                {
                    // Same invalid placeholder as above, used when the manager exists but has no
                    // active station.
                    Station tempStation = new Station
                    {
                        Name = Locale.LoadString("Information_Default_Station"),
                        Longitude = Double.NaN,
                        Latitude = Double.NaN,
                        Source = string.Empty
                    };
                    StationViewModel stationViewModel = new StationViewModel(tempStation) { IsValid = false };
                    ActiveStation = stationViewModel;
                }
            }
        }

        /// <summary>
        /// Forwards the converter's progress value to the last stored worker, so it must only run
        /// while a Meteonorm worker started by ComputeData is active.
        /// </summary>
        private void UpdateMeteonormDownload(object sender, MeteonormWeatherDataConverter.IntEventArgs e)
        {
            m_Worker.ReportProgress(e.Value);
        }

        /// <summary>
        /// Sets MeteonormUpdateNeeded when the server's version file is newer than the local one;
        /// any failure leaves the flag as it was.
        /// </summary>
        public void UpdateMeteonormCheck()
        {
            // Check to see if there is a new version of Meteonorm data
            MeteonormDataVersion currentMeteonormTempDataVersion, newMeteonormTempDataVersion;

            try
            {
                // Download just the temp data version file
                m_Download = new DownloadDataViewModel();
                // Removes any earlier downloaded version file before the new download.
                File.Delete(LocalStations.PathToFromLanlevioMeteonorm() + "LOCAL_data\\" + LocalStations.FileForLocalMeteonormChecksum());
                m_Download.Download(new Uri(ManagedCore.LanlevioServer.MeteonormWEBUri, new Uri(LocalStations.FileForLocalMeteonormChecksum(), UriKind.Relative)),
                    LocalStations.PathToDownloadedMeteonormChecksum());

                // The local file is read from m_UpdateCheckFile and the downloaded one from the
                // downloaded-checksum folder; either file is created as 1.1.1 if it is missing.
                currentMeteonormTempDataVersion = OpenMeteonormData(m_UpdateCheckFile);
                newMeteonormTempDataVersion = OpenMeteonormData(LocalStations.PathToDownloadedMeteonormChecksum() + "LOCAL_data\\" + LocalStations.FileForDownloadedMeteonormChecksum());
            }
            catch
            {
                // A failed download or read ends the check silently without changing the flag.
                return;
            }

            // Only ever sets the flag to true; UpdateMeteonorm clears it after a successful
            // update.
            if (newMeteonormTempDataVersion.IsGreater(currentMeteonormTempDataVersion))
            {
                MeteonormUpdateNeeded = true;
            }
        }
    }
}

using System;
using System.Windows;
using System.Windows.Threading;
using ManagedCore;
using ManagedGui.ViewModels;
using ManagedLocale;
using Lanlevio.Equipment;
using System.IO;

namespace ManagedGui
{
    /// <summary>
    /// Checks the lanlevio server to see if there has been an update to the equipment database.  If so, asks
    /// the user if they want to apply the update.
    /// <para/>
    /// If the user picks yes it downlaods the update and apply it.  The downloaded update is only applied for this current
    /// running instance.  The next time the program is started, the new database will be used.
    /// </summary>
    public class EquipmentDatabaseUpdater
    {
        private readonly string _IndexFileName;
        private readonly string _EquipmentDatabaseName;
        private readonly string _IndexFilePath;
        private readonly string _UpdatedDatabasePath;
        private readonly Dispatcher _UIDispatcher;
        private readonly EquipmentDatabaseMode _EquipmentDatabaseMode;
        private DownloadDataViewModel _DownloadDataViewModel;
        private DownloadProgress _DownloadProgress;

        /// <summary>
        /// Constructs the updater for modules and inverters.
        /// </summary>
        /// <param name="mode"></param>
        public EquipmentDatabaseUpdater(EquipmentDatabaseMode mode)
        {
            // The update folder is named after the module index file with spaces removed, and both
            // modes share it, so the inverter check also downloads its index there.
            _UpdatedDatabasePath = Path.Combine(LanlevioPath.Get(), Lanlevio.Equipment.EquipmentName.ModuleIndex);
            _UpdatedDatabasePath = _UpdatedDatabasePath.Replace(" ", string.Empty);
            _EquipmentDatabaseMode = mode;

            if (_EquipmentDatabaseMode == EquipmentDatabaseMode.Modules)
            {
                _IndexFileName = Lanlevio.Equipment.EquipmentName.ModuleIndex;
                _EquipmentDatabaseName = Lanlevio.Equipment.EquipmentName.ModuleDatabaseArchive;
            }
            else if (_EquipmentDatabaseMode == EquipmentDatabaseMode.Inverters)
            {
                _IndexFileName = Lanlevio.Equipment.EquipmentName.InverterIndex;
                _EquipmentDatabaseName = Lanlevio.Equipment.EquipmentName.InverterDatabaseArchive;
            }

            // The current index is read from the program folder, while the freshly downloaded one
            // is read from the update folder; comparing the two decides whether an update is
            // offered.
            _IndexFilePath = Path.Combine(LanlevioPath.Get(), _IndexFileName);
            // Captured on the constructing thread so the index download completion, which may
            // arrive on another thread, can be marshalled back before showing message boxes.
            _UIDispatcher = Dispatcher.CurrentDispatcher;
        }

        /// <summary>
        /// Update module or inverter equipment file if there is a update.
        /// </summary>
        public void TryUpdate()
        {
            // With the server unavailable nothing is downloaded and the user is never asked.
            if (LanlevioServer.IsAvailiable())
            {
                CheckForEquipmentDataUpdate();
            }
        }

        /// <summary>
        /// This will be called after the index file has been downloaded.
        /// </summary>
        /// <param name="indexFileResult"></param>
        private void HandleIndexFileDownloadCompleted(DownloadDataViewModel.DownloadResult indexFileResult)
        {
            Logger.WriteLine("Checking " + _EquipmentDatabaseMode);

            // A cancelled or failed index download ends the check silently; only the log records
            // it.
            if (DownloadDataViewModel.DownloadResult.ResultCode.Ok != indexFileResult.Result)
            {
                Logger.WriteLine("equipment index file download canceled or failed : " + _EquipmentDatabaseMode);
                return;
            }

            EquipmentDataVersion currentVersion;
            EquipmentDataVersion downloadedVersion;

            // Either index file may be missing or malformed; any read failure abandons the update
            // rather than asking the user.
            try
            {
                currentVersion = ReadEquipmentDataVersion(_IndexFilePath);
                downloadedVersion = ReadEquipmentDataVersion(_UpdatedDatabasePath + @"\" + _IndexFileName);
            }

            catch (Exception exception)
            {
                Logger.WriteLine(string.Format("Error reading Module Index File {0} ", _EquipmentDatabaseMode) +
                                 exception.Message);
                return;
            }

            // check if there is an update on the server
            if (!currentVersion.IsCompatibility(downloadedVersion) ||
                !downloadedVersion.IsGreater(currentVersion))
            {
                Logger.WriteLine("Using current " + _EquipmentDatabaseMode);
                return; //File is up to date no need to request download
            }

            // MessageBox here is the project's own class, whose Show returns true for Yes.
            bool shouldDownload = MessageBox.Show(_EquipmentDatabaseMode == EquipmentDatabaseMode.Modules ? Locale.LoadString("ModuleDataRevisedMessage") : Locale.LoadString("InverterDataRevisedMessage"),
                _EquipmentDatabaseMode == EquipmentDatabaseMode.Modules ? Locale.LoadString("UpdateModuleDataTitle") : Locale.LoadString("UpdateInverterDataTitle"), MessageBox.ButtonStyle.YesNo);
            if (!shouldDownload)
            {
                Logger.WriteLine("User does not want to down load the latest " + _EquipmentDatabaseMode);
                return;
            }

            // the user wants to download the database
            var result = DownloadUpdateResult();

            if (DownloadDataViewModel.DownloadResult.ResultCode.Canceled == result.Result)
            {
                Logger.WriteLine("User canceled download of " + _EquipmentDatabaseMode);
                return; // user cancelled
            }
            if (DownloadDataViewModel.DownloadResult.ResultCode.Error == result.Result)
            {
                // There was an error downloading the file.                
                string errorMessage = _EquipmentDatabaseMode == EquipmentDatabaseMode.Modules ? Locale.LoadString("ModuleDatabaseDownloadError") : Locale.LoadString("InverterDatabaseDownloadError");

                if (!string.IsNullOrEmpty(result.Description))
                {
                    //generally telling the user that the file could not be downloaded
                    // does not do any good, but the exceptiion message might
                    errorMessage = Environment.NewLine + result.Description;
                }

                MessageBox.Show(errorMessage,
                    Locale.LoadString("DbDlErrTitle"), MessageBox.MessageBoxIcon.Error);
                Logger.WriteLine("Error downloading " + _EquipmentDatabaseMode);
                return; // error
            }
            // The local index is rewritten only after a successful archive download, so a
            // cancelled or failed download leaves the old version in place and the update is
            // offered again next time.
            if (DownloadDataViewModel.DownloadResult.ResultCode.Ok == result.Result)
            {
                XmlSerializerHelper.Write(_IndexFilePath, downloadedVersion);

                MessageBox.Show(_EquipmentDatabaseMode == EquipmentDatabaseMode.Modules ? Locale.LoadString("ModuleDataDownloadedMessage") : Locale.LoadString("InverterDataDownloadedMessage"),
                                Locale.LoadString("UpdateData"),
                                MessageBox.MessageBoxIcon.Information);
            }

            Logger.WriteLine("Successfully downloaded " + _EquipmentDatabaseMode);
        }

        /// <summary>
        /// Reads the index file.
        /// </summary>
        /// <param name="fullpath">full path and file name of the index file</param>
        /// <returns></returns>
        private EquipmentDataVersion ReadEquipmentDataVersion(string fullpath)
        {
            return XmlSerializerHelper.Read<EquipmentDataVersion>(fullpath);
        }

        /// <summary>
        /// Download the index file asynchronously.
        /// </summary>
        private void CheckForEquipmentDataUpdate()
        {
            // A new view model per download; the same field is reused for the archive download, so
            // this handler must finish with it before DownloadUpdateResult replaces it.
            _DownloadDataViewModel = new DownloadDataViewModel();
            _DownloadDataViewModel.DownloadCompleted += IndexFileDownloadCompleted;
            // The index URI is relative to the equipment data server base; the file lands in the
            // update folder read by HandleIndexFileDownloadCompleted.
            _DownloadDataViewModel.DownloadAsync(new Uri(LanlevioServer.EquipmentDataWEBUri, new Uri(_IndexFileName, UriKind.Relative)), _UpdatedDatabasePath);
        }

        /// <summary>
        /// Download the module database. Opens up the progress dialog while in progress.
        /// </summary>
        /// <returns>result of the operation</returns>
        private DownloadDataViewModel.DownloadResult DownloadUpdateResult()
        {
            _DownloadDataViewModel = new DownloadDataViewModel {ProgressPercentage = 0};
            _DownloadProgress = new DownloadProgress{
                Title = _EquipmentDatabaseMode == EquipmentDatabaseMode.Modules ? Locale.LoadString("DownloadModuleDatabaseMessage") : Locale.LoadString("DownloadInverterDatabaseMessage"),
                CancelAbility = true,
                DataContext = _DownloadDataViewModel
            };
            // The view model raises CloseProgressDialog when the download ends or is cancelled,
            // which closes the modal dialog and lets ShowDialog return.
            _DownloadDataViewModel.CloseProgressDialog += CloseProgress;
            // The archive is saved to the program folder, not the update folder used for the
            // index.
            _DownloadDataViewModel.DownloadAsync(new Uri(LanlevioServer.EquipmentDataWEBUri, new Uri(_EquipmentDatabaseName, UriKind.Relative)), LanlevioPath.Get());


            // Exceptions from showing or closing the dialog are swallowed; the download result is
            // still returned.
            try
            {
                _DownloadProgress.ShowDialog();
                _DownloadProgress.Close();
            }
            catch(Exception)
            {
                ;
            }
            Logger.WriteLine("Ending DownloadUpdateResult " + _EquipmentDatabaseMode);
            return _DownloadDataViewModel.ResultOfDownload;
        }

        private void IndexFileDownloadCompleted(object source, EventArgs args)
        {
            // Unsubscribed first so the handler runs at most once per view model.
            _DownloadDataViewModel.DownloadCompleted -= IndexFileDownloadCompleted;
            // Invoke is synchronous, so this download thread waits while the user answers the
            // prompts.
            _UIDispatcher.Invoke(new CheckIndexFileDownloadResults(HandleIndexFileDownloadCompleted),
                                         ((DownloadDataViewModel)source).ResultOfDownload);
        }

        private void CloseProgress(object sender, EventArgs args)
        {
            // Unsubscribes only when raised by the view model; the dialog is closed either way.
            if(sender is DownloadDataViewModel)
            {
                ((DownloadDataViewModel)sender).CloseProgressDialog -= CloseProgress;
            }
            _DownloadProgress.Close();
        }

        private delegate void CheckIndexFileDownloadResults(DownloadDataViewModel.DownloadResult downloadResult);

        public enum EquipmentDatabaseMode
        {
            Modules,
            Inverters
        }
    }
}

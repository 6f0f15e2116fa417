/*
 * Downloads a remote file into a destination folder through one WebClient and publishes progress
 * and status through change-notified properties for a progress dialog. Zip archives go into a
 * fresh temporary folder, are unpacked there and their top-level files are copied to the
 * destination. DownloadAsync stores the zip flag and both paths in fields, and the WebClient
 * completion handler reads them back to unzip, set ResultOfDownload and raise the events. Download
 * is a blocking variant that unzips inline and reports failures by throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;
using ManagedLocale;
using ManagedCore;
using Ionic.Zip;
using System.ComponentModel;


namespace ManagedGui.ViewModels
{
    public class DownloadDataViewModel : ViewModelBase
    {
        /// <summary>
        /// Outcome of one download: a code, plus explanatory text only when an exception supplied
        /// one.
        /// </summary>
        public class DownloadResult
        {
            #region Enums

            public enum ResultCode
            {
                /// <summary>
                /// Zero value; ResultOfDownload holds it from construction until the first
                /// asynchronous completion.
                /// </summary>
                Undefined = 0,
                Error,
                FileError,
                Canceled,
                Ok
            }

            #endregion

            #region Methods

            public DownloadResult(DownloadResult.ResultCode result)
            {
                this.Result = result;
            }
            public DownloadResult(DownloadResult.ResultCode result, string description)
            {
                this.Result = result;
                this.Description = description;
            }

            #endregion

            #region Properties

            public DownloadResult.ResultCode Result { get; set; }
            public string Description { get; set; }

            #endregion
        }

        #region Members
        /// <summary>
        /// Single client per instance, so IsBusy and CancelDownload always refer to its one current
        /// transfer; WebClient throws if a second asynchronous download starts while it is busy.
        /// </summary>
        protected readonly WebClient mWebCient;
        protected long mBytesReceived;
        /// <summary>
        /// This and the next two fields carry state from DownloadAsync to Completed;
        /// mDownloadedFilePath is only written and read on the zip path.
        /// </summary>
        protected string mDownloadedFilePath;
        protected string mFileToUnzip;
        protected bool mProcessZipFile;
        protected double mProgressPercentage;
        protected long mTotalBytesToReceive;

        private string mDescription;
        private bool mIsIndeterminate;
        private bool mCanCancel;

        /// <summary>
        /// Backing delegates for the two custom events below; Completed invokes them directly after
        /// a null check.
        /// </summary>
        private EventHandler<EventArgs>  DownloadCompletedEvent;
        private EventHandler             CloseProgressBarEvent;
        private DownloadResult           mResultOfDownload;
        #endregion

        #region Constructor, destructor

        public DownloadDataViewModel()
            : base()
        {
            this.mWebCient = new WebClient();
            this.mWebCient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(this.ProgressChanged);
            this.mWebCient.DownloadFileCompleted += new AsyncCompletedEventHandler(this.Completed);

            this.ResultOfDownload = new DownloadResult(DownloadResult.ResultCode.Undefined);

            CanCancel = true;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised only after a successful download and, for archives, a successful unzip; it fires
        /// before CloseProgressDialog.
        /// </summary>
        public event EventHandler<EventArgs> DownloadCompleted
        {
            add
            {
                this.DownloadCompletedEvent = (EventHandler<EventArgs>)Delegate.Combine(this.DownloadCompletedEvent, value);
            }
            remove
            {
                this.DownloadCompletedEvent = (EventHandler<EventArgs>)Delegate.Remove(this.DownloadCompletedEvent, value);
            }
        }

        /// <summary>
        /// Raised from the finally block of Completed, so subscribers get it for every outcome,
        /// including errors and cancellation.
        /// </summary>
        public event EventHandler CloseProgressDialog
        {
            add
            {
                this.CloseProgressBarEvent = (EventHandler)Delegate.Combine(this.CloseProgressBarEvent, value);
            }
            remove
            {
                this.CloseProgressBarEvent = (EventHandler)Delegate.Remove(this.CloseProgressBarEvent, value);
            }
        }

        #endregion

        #region Properties

        public string Description
        {
            get
            {
                return this.mDescription;
            }

            set
            {
                this.mDescription = value;
                this.OnPropertyChanged("Description");
            }
        }

        public bool IsIndeterminate
        {
            get
            {
                return this.mIsIndeterminate;
            }

            set
            {
                this.mIsIndeterminate = value;
                this.OnPropertyChanged("IsIndeterminate");
            }
        }

        public bool CanCancel
        {
            get
            {
                return this.mCanCancel;
            }

            set
            {
                this.mCanCancel = value;
                this.OnPropertyChanged("CanCancel");
            }
        }

        /// <summary>
        /// Unlike the other properties, setting this raises no PropertyChanged, so bound views are
        /// not told of a new result.
        /// </summary>
        public DownloadResult ResultOfDownload 
        { 
            get
            {
                return this.mResultOfDownload;
            }
            set
            {
                this.mResultOfDownload = value;
            }
        }

        public bool IsBusy
        {
            get
            {
                return this.mWebCient.IsBusy;
            }
        }
        public double ProgressPercentage
        {
            get
            {
                return this.mProgressPercentage;
            }
            set
            {
                this.mProgressPercentage = value;
                this.OnPropertyChanged("ProgressPercentage");
            }
        }
        public long BytesReceived
        {
            get
            {
                return this.mBytesReceived;
            }
            set
            {
                this.mBytesReceived = value;
                this.OnPropertyChanged("BytesReceived");
            }
        }
        public long TotalBytesToReceive
        {
            get
            {
                return this.mTotalBytesToReceive;
            }
            set
            {
                this.mTotalBytesToReceive = value;
                this.OnPropertyChanged("TotalBytesToReceive");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Error is checked before Cancelled, so a cancel that surfaces as a WebException with
        /// status RequestCanceled is also reported as Canceled. On success, a ZipException from
        /// unzipping gives Error with a combined message, and DownloadCompleted is not raised. Any
        /// other exception, including one thrown by a DownloadCompleted handler, replaces the Ok
        /// result with Error carrying that exception's message.
        /// </summary>
        protected virtual void Completed(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                Logger.WriteLine("Download completed");

                if (e.Error != null)
                {
                    if (e.Error is WebException && (e.Error as WebException).Status == WebExceptionStatus.RequestCanceled)
                    {
                        this.ResultOfDownload = new DownloadResult(DownloadResult.ResultCode.Canceled);
                    }
                    else
                    {
                        this.ResultOfDownload = new DownloadResult(DownloadResult.ResultCode.Error);
                    }
                }
                else if (e.Cancelled)
                {
                    this.ResultOfDownload = new DownloadResult(DownloadResult.ResultCode.Canceled);
                }
                else
                {
                    if (this.mProcessZipFile)
                    {
                       this.UnzipDataFromRemoteSource(this.mFileToUnzip, this.mDownloadedFilePath);
                    }
                    this.ResultOfDownload = new DownloadResult(DownloadResult.ResultCode.Ok);

                    if (DownloadCompletedEvent != null)
                    {
                        DownloadCompletedEvent(this, new EventArgs());
                    }
                    
                }
            }
            catch (Ionic.Zip.ZipException ex)
            {
                // The {1}{1} inserts two line breaks, leaving a blank line between the library
                // message and the localized explanation.
                string errorText = String.Format("Not a zip archive : {0} {1}{1}{2}", ex.Message, Environment.NewLine,
                                                Locale.LoadString("ID_DLD_NOT_ZIPARCIVE"));
                this.ResultOfDownload = new DownloadResult(DownloadResult.ResultCode.Error, errorText);
            }
            catch (Exception ex)
            {
                this.ResultOfDownload = new DownloadResult(DownloadResult.ResultCode.Error, ex.Message);
            }
            finally
            {
                if (CloseProgressBarEvent != null)
                {
                    CloseProgressBarEvent(this, new EventArgs());
                }
                // Resetting after the close event means the next download starts its bar from
                // zero.
                this.ProgressPercentage = 0.0;
                Logger.WriteLine("Completed method finished");
            }
        }
        /// <summary>
        /// Copies the WebClient counters as they arrive; ProgressPercentage is the client's integer
        /// 0 to 100 widened to double.
        /// </summary>
        protected void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
           this.TotalBytesToReceive = e.TotalBytesToReceive;
           this.BytesReceived = e.BytesReceived;
           this.ProgressPercentage = e.ProgressPercentage;
        }
        public void CancelDownload()
        {
            // The client then completes with Cancelled set or a RequestCanceled error, and
            // Completed maps both to Canceled.
            this.mWebCient.CancelAsync();
        }

        /// <summary>
        /// Returns as soon as the transfer is started; the outcome is only known once Completed has
        /// set ResultOfDownload.
        /// </summary>
        public void DownloadAsync(Uri remoteUri, string downloadedFilePath)
        {
            Logger.WriteLine("DownloadAsync from remote server");

            // Forcing creation if the folder does not exist.
            if (!Directory.Exists(downloadedFilePath))
            {
                Directory.CreateDirectory(downloadedFilePath);
            }

            // A zip archive is named by the end of the full URI text, ignoring case, or is one of
            // the equipment database archives, which carry no extension.
            string remoteFileName = Path.GetFileName(remoteUri.LocalPath);
            if (remoteUri.ToString().EndsWith(".zip", StringComparison.CurrentCultureIgnoreCase)
                || remoteFileName == Lanlevio.Equipment.EquipmentName.ModuleDatabaseArchive || remoteFileName == Lanlevio.Equipment.EquipmentName.InverterDatabaseArchive)
            {
                this.mDownloadedFilePath = downloadedFilePath;
                this.mProcessZipFile = true;
                // A new random folder holds only the archive, so UnzipDataFromRemoteSource can
                // later delete that whole folder to remove it.
                DirectoryInfo tempDirInfo = Directory.CreateDirectory(Path.GetTempPath() + Path.GetRandomFileName());
                string unzippedFileName = tempDirInfo.FullName + Path.DirectorySeparatorChar + Path.GetFileName(remoteUri.ToString());
                this.mFileToUnzip = unzippedFileName;

                Logger.WriteLine(String.Format("Download remote file {0} into {1}", remoteUri, unzippedFileName));

                this.Description = "DownloadDataInProgress";
                this.mWebCient.DownloadFileAsync(remoteUri, unzippedFileName);
            }
            else
            {
                // Non-archives are saved straight into the destination, and Completed skips
                // unzipping for them.
                this.mProcessZipFile = false;

                // Forcing creation if the folder does not exist.
                if (!Directory.Exists(downloadedFilePath))
                {
                    Directory.CreateDirectory(downloadedFilePath);
                }

                string unzippedFileName = downloadedFilePath + Path.DirectorySeparatorChar + Path.GetFileName(remoteUri.ToString());

                Logger.WriteLine(String.Format("Download remote file {0} into {1}", remoteUri, unzippedFileName));
                this.Description = "ID_DLD_DOWNLOADINPROGRESS";
                this.mWebCient.DownloadFileAsync(remoteUri, unzippedFileName);
            }
            Logger.WriteLine("DownloadAsync from remote server : OK");
        }

        /// <summary>
        /// Blocking variant: WebClient and unzip exceptions reach the caller and ResultOfDownload
        /// is not changed. Only a ".zip" ending marks an archive here, not the database archive
        /// names checked in DownloadAsync.
        /// </summary>
        public void Download(Uri remoteUri, string downloadedFilePath)
        {
            // Forcing creation if the folder does not exist.
            if (!Directory.Exists(downloadedFilePath))
            {
                Directory.CreateDirectory(downloadedFilePath);
            }

            if (remoteUri.ToString().EndsWith(".zip", StringComparison.CurrentCultureIgnoreCase))
            {
                DirectoryInfo tempDirInfo = Directory.CreateDirectory(Path.GetTempPath() + Path.GetRandomFileName());
                string unzippedFileName = tempDirInfo.FullName + Path.DirectorySeparatorChar + Path.GetFileName(remoteUri.ToString());

                this.mWebCient.DownloadFile(remoteUri, unzippedFileName);
                this.UnzipDataFromRemoteSource(unzippedFileName, downloadedFilePath);
                // Only the archive path resets the percentage, which the unzip step does not
                // otherwise touch.
                this.ProgressPercentage = 0.0;
            }
            else
            {
                this.Description = "ID_DLD_DOWNLOADINPROGRESS";
                this.mWebCient.DownloadFile(remoteUri, downloadedFilePath + Path.DirectorySeparatorChar + Path.GetFileName(remoteUri.ToString()));
            }
        }

        /// <summary>
        /// Returns how many files were copied to destinationDataPath. sourceFileName must be alone
        /// in its own folder, because on success that whole folder is deleted.
        /// </summary>
        protected virtual int UnzipDataFromRemoteSource(string sourceFileName, string destinationDataPath)
        {
            int copiedFileCount = 0;

            // Extraction uses its own random temporary folder, separate from the one holding the
            // archive.
            DirectoryInfo tempDirInfo = Directory.CreateDirectory(Path.GetTempPath() + Path.GetRandomFileName());

            this.Description = "ID_DLD_UNPACKINGDATA";

            try
            {
                using (ZipFile zip1 = ZipFile.Read(sourceFileName))
                {
                    foreach (ZipEntry e in zip1)
                    {
                        // Each entry is checked before it is extracted; a rejected entry ends the
                        // loop with earlier entries already extracted, and the finally block
                        // removes them.
                        if (!IsInsideFolder(tempDirInfo.FullName, e.FileName))
                        {
                            throw new InvalidDataException(String.Format("Zip entry outside of the extraction folder : {0}", e.FileName));
                        }
                        e.Extract(tempDirInfo.FullName, ExtractExistingFileAction.OverwriteSilently);
                    }
                }
                // GetFiles lists only the top level, so entries placed in subfolders are extracted
                // but not copied; existing destination files are overwritten.
                foreach (FileInfo file in tempDirInfo.GetFiles())
                {
                    File.Copy(file.FullName, destinationDataPath + Path.DirectorySeparatorChar + file.Name, true);
                    ++copiedFileCount;
                }
            }
            finally
            {
                // Runs on success and failure alike; when an exception escapes, the archive folder
                // deletion below is skipped.
                Directory.Delete(tempDirInfo.FullName, true);
            }

            // Removing zip file
            Directory.Delete(Path.GetDirectoryName(sourceFileName), true);

            // Reached only when extraction and copying both succeeded.
            return copiedFileCount;
        }

        /// <summary>
        /// Resolves the entry against the base folder and requires the result to start with the
        /// base path plus one separator. This keeps "C:\tmp\abc" from accepting "C:\tmp\abcd\x". An
        /// entry such as "../x.txt" resolves outside the base folder and is rejected. A rooted
        /// entry name also fails, since Path.Combine returns it unchanged.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string entryName)
        {
            string basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string entryPath = Path.GetFullPath(Path.Combine(basePath, entryName.Replace('/', Path.DirectorySeparatorChar)));
            // Ignoring case matches how paths are compared on Windows file systems.
            return entryPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
        #endregion
    }
}

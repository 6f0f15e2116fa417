/*
 * Waits for a removable disk to appear and, when it holds weather data files, points the weather
 * manager at them and closes the dialog with a true result. The constructor subscribes a WMI
 * watcher to logical-disk creation events with drive type 2, polled every second. Each event runs
 * USBHasBeenModified on a thread other than the UI thread, so every UI change there goes through
 * the Dispatcher. OnClosing stops the watcher, and the constructor's catch does the same if setup
 * fails.
 */
using System;
using System.ComponentModel;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using ManagedGui.ViewModels;
using ManagedCore.Weather.WeatherDataModels;
using ManagedLocale;

namespace ManagedGui
{
    /// <summary>
    /// Interaction logic for BrowseForWeatherData.xaml
    /// </summary>
    public partial class BrowseForWeatherData : Dialog
    {
        /// <summary>
        /// Null whenever no watch is running, which OnClosing checks before stopping it.
        /// </summary>
        ManagementEventWatcher watcher;

        public BrowseForWeatherData()
        {
            this.InitializeComponent();
            // The OK button loses its click handling and is hidden; in this class a true result is
            // set only in USBHasBeenModified.
            this.mStdDlgBtns.ClearOkBtnClickEvent();
            this.mStdDlgBtns.OkBtn.Visibility = System.Windows.Visibility.Collapsed;

            ConnectionOptions options = new ConnectionOptions();
            options.EnablePrivileges = true;
            ManagementScope scope = new ManagementScope("root\\CIMV2", options);

            try
            {
                WqlEventQuery query = new WqlEventQuery(); 
                query.EventClassName = "__InstanceCreationEvent";
                query.WithinInterval = new TimeSpan(0, 0, 1);
                query.Condition = "TargetInstance ISA 'Win32_LogicalDisk' and targetInstance.DriveType = 2";
                watcher = new ManagementEventWatcher(scope, query);

                watcher.EventArrived += new EventArrivedEventHandler(this.USBHasBeenModified);
                watcher.Start();
            }
            catch (Exception) //Stop watching for USB Drives if the watcher could not be started
            {
                // Start may have thrown after the watcher was assigned, so the watcher is stopped
                // and dropped; if construction threw first, watcher is still null and this is
                // skipped.
                if (watcher != null)
                {
                    watcher.Stop();
                    watcher = null;
                }
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (watcher != null)
            {
                watcher.Stop();
                watcher = null;
            }
            base.OnClosing(e);
        }

        private void USBHasBeenModified(object sender, EventArrivedEventArgs e)
        {
            // TargetInstance holds the newly created Win32_LogicalDisk object; if it is not a
            // management object, the handler ends.
            PropertyData pd = e.NewEvent.Properties["TargetInstance"];
            ManagementBaseObject instance = pd.Value as ManagementBaseObject;
            if (instance == null) { return; }

            // A disk without a volume name only gets the WStatusNoFiles status text, and no file
            // search is made.
            if (instance.Properties["VolumeName"].Value == null)
            {
                if (this.Dispatcher.CheckAccess()) // CheckAccess returns true if you're on the dispatcher thread
                {
                    diskStatus.Text = Locale.LoadString("WStatusNoFiles");
                }
                else
                {
                    this.Dispatcher.Invoke(new Action(() => diskStatus.Text = Locale.LoadString("WStatusNoFiles")));
                }
            }
            else if (instance.Properties["VolumeName"].Value != null)
            {
                // Searches the Weather Data Files folder at the root of the new drive: for
                // DeviceID E: the path is E:\Weather Data Files. An empty result means nothing was
                // found.
                String USBFileExistsCheck = WeatherManagerViewModel.LookForWeatherDataFiles("RemoteWeatherData", instance.Properties["DeviceID"].Value + "\\" + "Weather Data Files");

                if (USBFileExistsCheck != string.Empty)
                {
                    // The found path becomes the remote base URI before the dialog closes with a
                    // true result.
                    WeatherManager.RemoteBaseUri = new Uri(USBFileExistsCheck);
                    if (this.Dispatcher.CheckAccess())
                    {
                        this.DialogResult = true;
                        this.Close();
                    }
                    else
                    {
                        this.Dispatcher.Invoke(new Action(() => { this.DialogResult = true; this.Close(); }));
                    }

                }
                else //Else only when usb is plugged in with out initial files
                {
                    if (this.Dispatcher.CheckAccess()) // CheckAccess returns true if you're on the dispatcher thread
                    {
                        diskStatus.Text = Locale.LoadString("StatusNoFiles");
                    }
                    else
                    {
                        this.Dispatcher.Invoke(new Action(() => diskStatus.Text = Locale.LoadString("StatusNoFiles")));
                    }
                }
            }


        }
    }
}

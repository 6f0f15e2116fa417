/*
 * Opens the weather source dialog for the weather summary and applies what it returns as one
 * undoable step. The click handler copies the session's location, time zone and min/max
 * temperature settings into a ChooseWeatherSourceViewModel and shows the dialog. On OK it hands
 * that view model to ApplyWeatherSource, which builds the weather-data and temperature commands
 * and invokes them as a chain. A static helper finds weather data on an optical drive or asks the
 * user to browse, and a nested class wires up the chain of station-picking view models.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ManagedCore;
using ManagedCore.Weather.WeatherDataModels;
using ManagedGui.ViewModels;
using Station = ManagedCore.Weather.WeatherDataModels.Station;

namespace ManagedGui
{
    /// <summary>
    /// Interaction logic for WeatherSummary.xaml
    /// </summary>
    public partial class WeatherSummary
    {
        public WeatherSummary()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Returns null when DataContext is not a WeatherSummaryViewModel, and the handlers below
        /// use it without a check, so the view needs that data context before any click.
        /// </summary>
        private WeatherSummaryViewModel ViewModel
        {
            get { return this.DataContext as WeatherSummaryViewModel; }
        }

        private void WeatherSummaryButtonClick(object sender, RoutedEventArgs e)
        {
            // MeteonormIsAvaliable is read once, when the dialog opens, through a static call on
            // SessionController.
            var chooseWeatherSourceViewModel = new ChooseWeatherSourceViewModel
            {
                ActiveStation = this.ViewModel.ActiveStation,
                TimeZone = (int)this.ViewModel.SessionController.Session.TimeZone,
                Latitude = this.ViewModel.SessionController.Session.Latitude,
                Longitude = this.ViewModel.SessionController.Session.Longitude,
                WeatherSummaryViewModel = this.ViewModel,
                MinMaxTemperatureSource = this.ViewModel.SessionController.MinMaxTemperatureSource,
                MinTemperature = this.ViewModel.SessionController.MinTemperature,
                MaxTemperature = this.ViewModel.SessionController.MaxTemperature,
                MeteonormIsAvaliable = SessionController.MeteonormIsAvailable()
            };

            if (chooseWeatherSourceViewModel.ActiveStation.IsValid && chooseWeatherSourceViewModel.ActiveStation.IsMeteoNorm())
            {
                // In the case the session is using meteonorm weather, Set ViewModel Station & weather data to meteonorm
                // Set the view model and dialog to epw weather data is true so that when Ok is chosen the weather data get set to epw and added to undo/redo
                chooseWeatherSourceViewModel.WeatherDataSource = WeatherDataSource.Meteonorm;
                chooseWeatherSourceViewModel.MeteoNormWeatherData = this.ViewModel.SessionController.Session.WeatherData;

                // The placeholder has NaN coordinates and is marked invalid. The converters in
                // this document treat an invalid station as no station, which gives the no-station
                // text and a Visible distance text.
                var epwNotFoundStation = new Station
                {
                    Name = ManagedLocale.Locale.LoadString("EpwWeatherDataNotFound"),
                    Longitude = double.NaN,
                    Latitude = double.NaN,
                    Source = string.Empty
                };

                var stationViewModel = new StationViewModel(epwNotFoundStation)
                {
                    IsValid = false
                };

                // The Station ViewModel is what is used to show the name and distance from session location to active station
                chooseWeatherSourceViewModel.ActiveStation = stationViewModel;
            }
            else
            {
                chooseWeatherSourceViewModel.WeatherDataSource = WeatherDataSource.Epw;
            }

            // The Meteonorm check is updated only when the server reports itself available;
            // otherwise the view model keeps the state it already had.
            if (LanlevioServer.IsAvailiable())
            {
                chooseWeatherSourceViewModel.UpdateMeteonormCheck();
            }

            var chooseWeatherSourceDialog = new ChooseWeatherSourceDialog
            {
                DataContext = chooseWeatherSourceViewModel
            };

            // ShowDialog returns a nullable bool, and only an explicit true applies anything, so
            // cancelling or closing leaves the session unchanged.
            if (chooseWeatherSourceDialog.ShowDialog() == true)
            {
                ApplyWeatherSource(chooseWeatherSourceViewModel);
            }
        }

        /// <summary>
        /// Applies the weather data and the min/max temperatures a source dialog or the session
        /// wizard chose, as one chained command, so a single undo reverts them all.
        /// </summary>
        internal void ApplyWeatherSource(ChooseWeatherSourceViewModel chooseWeatherSourceViewModel)
        {
            var commands = new List<DoCommand>();

            // Meteonorm data is applied together with the Meteonorm station view model. EPW data
            // is applied only when some was loaded, so if EPW is chosen and none was loaded, only
            // the temperature commands run.
            if (chooseWeatherSourceViewModel.WeatherDataSource == WeatherDataSource.Meteonorm)
            {
                commands.Add(new ChangeWeatherDataDoCommand(
                    chooseWeatherSourceViewModel.MeteoNormStationViewModel,
                    chooseWeatherSourceViewModel.MeteoNormWeatherData,
                    this.ViewModel));
            }
            else if (chooseWeatherSourceViewModel.EpwWeatherData != null)
            {
                commands.Add(new ChangeWeatherDataDoCommand(
                    chooseWeatherSourceViewModel.ActiveStation,
                    chooseWeatherSourceViewModel.EpwWeatherData,
                    this.ViewModel));
            }

            // Each branch sets min, then max, then the source, taking either the Meteonorm values
            // or the user's own. An unknown source throws before anything is invoked, so nothing
            // is applied.
            switch (chooseWeatherSourceViewModel.MinMaxTemperatureSource)
            {
               case MinMaxTemperatureSource.Meteonorm:
                    commands.Add(new MinSessionTemperatureCommand(chooseWeatherSourceViewModel.MeteonormMinTemperature,
                        this.ViewModel.SessionController));
                    commands.Add(new MaxSessionTemperatureCommand(chooseWeatherSourceViewModel.MeteonormMaxTemperature,
                        this.ViewModel.SessionController));
                    commands.Add(new MinMaxTemperatureSourceCommand(MinMaxTemperatureSource.Meteonorm,
                    this.ViewModel.SessionController));
                    break;
               case MinMaxTemperatureSource.Custom:
                    commands.Add(new MinSessionTemperatureCommand(chooseWeatherSourceViewModel.MinTemperature,
                        this.ViewModel.SessionController));
                    commands.Add(new MaxSessionTemperatureCommand(chooseWeatherSourceViewModel.MaxTemperature,
                        this.ViewModel.SessionController));
                    commands.Add(new MinMaxTemperatureSourceCommand(MinMaxTemperatureSource.Custom,
                    this.ViewModel.SessionController));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The list is never empty here, because both switch branches add three commands.
            DoCommand.Invoke(new ChainedDoCommand(commands, ManagedLocale.Locale.LoadString("DoCommandWeatherData")));
        }

        public static bool FindWeatherDataOnDVDAndSetRemoteUri()
        {
            bool foundUrl = false;

            // Only CD-ROM drives are searched, in the order GetDrives returns them, and the first
            // one whose lookup returns a root wins.
            var drives = DriveInfo.GetDrives();

            foreach (var drive in drives)
            {
                if (drive.DriveType == DriveType.CDRom)
                {
                    string driveRoot = string.Empty;
                    try
                    {
                        // driveRoot stays empty if the lookup throws, so a failing drive is
                        // skipped instead of ending the search.
                        driveRoot = WeatherManagerViewModel.LookForWeatherDataFiles("Weather Data", drive.Name);
                    }
                    catch 
                    {
                        // Fails if there is no media in the drive.
                    }
                    if (driveRoot != string.Empty)
                    {
                        // The static base URI is set only on a drive hit; the browse path below
                        // returns the dialog result without setting it here.
                        WeatherManager.RemoteBaseUri = new Uri(driveRoot);
                        foundUrl = true;
                        break;
                    }
                }
            }

            if (!foundUrl)
            {
                // Clearing the override cursor first means the browse dialog shows the normal
                // cursor instead of any override in effect.
                Mouse.OverrideCursor = null;
                var browserDialog = new BrowseForWeatherData();
                var dialogResult = browserDialog.ShowDialog();

                // A null dialog result counts as not found.
                if (dialogResult.HasValue)
                    foundUrl = dialogResult.Value;
            }

            return foundUrl;
        }

        /// <summary>
        /// Builds the view models used to choose a station and links them upward:
        /// WeatherManagerViewModel to DefaultWeatherStationsViewModel, then to
        /// SelectWeatherStationViewModel, then to the summary view model. Each child is built
        /// before its parent, so the ParentViewModel links are set after construction.
        /// </summary>
        public class WeatherViewModelManager
        {
            private readonly DefaultWeatherStationsViewModel defaultWeatherStationsViewModel;
            private readonly SelectWeatherStationViewModel selectWeatherStationViewModel;
            private readonly ManagedCore.Weather.WeatherDataModels.WeatherManager weatherManager;
            private readonly WeatherManagerViewModel weatherManagerViewModel;

            public WeatherViewModelManager(WeatherSummaryViewModel weatherSummaryViewModel)
            {
                // Reads the index fetched into the local weather folder, into which its station
                // files resolve; the last argument turns on local-only mode when the summary data
                // source is Local.
                this.weatherManager = new WeatherManager(LocalStations.PathToWeatherData() + LocalStations.WeatherIndexFile, new Uri(LocalStations.PathToWeatherData()), WeatherSummaryViewModel.WeatherDataSource == WeatherSummaryViewModel.DataSource.Local);
                // The local-only flag comes from the static WeatherDataSource, read once here, so
                // changing it later leaves this manager as it was built.
                this.weatherManagerViewModel = new WeatherManagerViewModel(this.weatherManager);
                // The session coordinates are passed longitude first, then latitude.
                this.defaultWeatherStationsViewModel = new DefaultWeatherStationsViewModel(this.weatherManagerViewModel, weatherSummaryViewModel.SessionController.Session.Longitude, weatherSummaryViewModel.SessionController.Session.Latitude);
                this.weatherManagerViewModel.ParentViewModel = this.defaultWeatherStationsViewModel;
                this.selectWeatherStationViewModel = new SelectWeatherStationViewModel(this.defaultWeatherStationsViewModel)
                {
                    ParentViewModel = weatherSummaryViewModel
                };
                // This link can only be made once the select view model exists, so it must follow
                // that construction.
                this.defaultWeatherStationsViewModel.ParentViewModel = this.selectWeatherStationViewModel;
            }

            public DefaultWeatherStationsViewModel DefaultWeatherStationsViewModel
            {
                get { return this.defaultWeatherStationsViewModel; }
            }

            public ManagedCore.Weather.WeatherDataModels.WeatherManager WeatherManager
            {
                get { return this.weatherManager; }
            }

            public WeatherManagerViewModel WeatherManagerViewModel
            {
                get { return this.weatherManagerViewModel; }
            }

            public SelectWeatherStationViewModel SelectWeatherStationViewModel
            {
                get { return this.selectWeatherStationViewModel; }
            }
        }
    }
}

using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using ManagedCore.Weather.WeatherDataModels;

namespace ManagedGui.ViewModels
{
    /// <summary>
    /// The weather station list (regions, states, stations) of a WeatherManager, and the selection
    /// in it.
    /// </summary>
    public class WeatherManagerViewModel : ViewModelBase
    {
        private readonly WeatherManager mWeatherManager;
        private readonly ObservableCollection<RegionViewModel> mRegions = new ObservableCollection<RegionViewModel>();

        public WeatherManagerViewModel(WeatherManager weatherManager)
        {
            mWeatherManager = weatherManager;
            foreach (Region region in weatherManager.Regions.OrderBy(a => a.LocalizedName))
                mRegions.Add(new RegionViewModel(region));
        }

        /// <summary>
        /// Raised when the selection has changed and the lists are to show it.
        /// </summary>
        public event EventHandler ScrollIntoView;

        public DefaultWeatherStationsViewModel ParentViewModel { get; set; }

        public ObservableCollection<RegionViewModel> Regions
        {
            get { return mRegions; }
        }

        /// <summary>
        /// Drops every handler of ScrollIntoView (the view re-subscribes when its DataContext changes).
        /// </summary>
        public void ClearScrollIntoViewEvent()
        {
            ScrollIntoView = null;
        }

        /// <summary>
        /// Selects the station, its state and its region, makes it the active station, and asks
        /// the view to scroll to it when scrollIntoView is true. A null station clears nothing.
        /// </summary>
        public void SelectStation(StationViewModel station, bool scrollIntoView = true)
        {
            if (station == null)
                return;
            foreach (RegionViewModel region in mRegions)
            {
                foreach (StateViewModel state in region.StatesInRegion)
                {
                    bool inState = false;
                    foreach (StationViewModel s in state.StationsInState)
                    {
                        s.IsSelected = s == station;
                        inState |= s.IsSelected;
                    }
                    state.IsSelected = inState;
                }
                region.IsSelected = region.StatesInRegion.Any(a => a.IsSelected);
            }
            if (ParentViewModel != null)
                ParentViewModel.ActiveStation = station;
            if (scrollIntoView && ScrollIntoView != null)
                ScrollIntoView(this, EventArgs.Empty);
        }

        public StationViewModel FindStationByName(string fullName)
        {
            return AllStations().FirstOrDefault(a => a.FullName == fullName);
        }

        /// <summary>
        /// The station nearest to the given place, or null when the list is empty.
        /// </summary>
        public StationViewModel GetClosestWeatherStation(double longitude, double latitude)
        {
            StationViewModel closest = null;
            double best = double.MaxValue;
            foreach (StationViewModel station in AllStations())
            {
                double distance = WeatherManager.CalculateDistance(latitude, longitude, station.SystemLatitude, station.SystemLongitude);
                if (distance < best)
                {
                    best = distance;
                    closest = station;
                }
            }
            return closest;
        }

        /// <summary>
        /// The folder named folderName under root, with a trailing separator, when it exists and
        /// holds files; otherwise an empty string.
        /// </summary>
        public static string LookForWeatherDataFiles(string folderName, string root)
        {
            string folder = Path.Combine(root, folderName);
            if (Directory.Exists(folder) && Directory.EnumerateFileSystemEntries(folder).Any())
                return folder + Path.DirectorySeparatorChar;
            return string.Empty;
        }

        private System.Collections.Generic.IEnumerable<StationViewModel> AllStations()
        {
            return mRegions.SelectMany(r => r.StatesInRegion).SelectMany(s => s.StationsInState);
        }
    }
}

using System.Collections.ObjectModel;
using System.Linq;
using ManagedCore.Weather.WeatherDataModels;

namespace ManagedGui.ViewModels
{
    /// <summary>
    /// View Model for a State, contains a list of weather stations residing in a state.
    /// </summary>
    public class StateViewModel : ViewModelBase
    {
        /// <summary>
        /// Contains a reference to the model used for this State. 
        /// </summary>
        private readonly State _state;

        /// <summary>
        /// Contains a list of all StationViewModels that are in this State.
        /// </summary>
        private readonly ObservableCollection<StationViewModel> _stationsInState;

        /// <summary>
        /// Internal backing field used to indicate whether this state is selected.
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// Represents a region at the parent level this state resides in, if any.
        /// </summary>
        private RegionViewModel _parentRegion;

        /// <summary>
        /// Creates a new instance of this state view model with the given state and given parent region. 
        /// </summary>
        /// <param name="state"></param>
        /// <param name="parentRegion"></param>
        public StateViewModel(State state, RegionViewModel parentRegion)
        {
            // The collection is created before the loop because each StationViewModel receives
            // this instance as its parent while the constructor is still running; a null state
            // throws when its Stations are read.
            _stationsInState = new ObservableCollection<StationViewModel>();

            // set this state to the given state.
            _state = state;

            // set the parent region to the given parent region.
            ParentRegion = parentRegion;

            //sort stations in state by SortName
            foreach (StationViewModel stationView in state.Stations.OrderBy(a => a.SortName).Select(a=>new StationViewModel(a, this)).ToList())
            {
                // Items are added in SortName order, so the list is sorted only as built; stations
                // added later are not re-sorted. No handlers can be attached yet, so the per-item
                // change events reach nobody.
                _stationsInState.Add(stationView);
            }
        }

        /// <summary>
        /// Gets the list of all station view models that are within this state view model.
        /// </summary>
        public ObservableCollection<StationViewModel> StationsInState { get { return _stationsInState; } }

        /// <summary>
        /// Gets and Sets the parent region that this state view model resides in.
        /// </summary>
        public RegionViewModel ParentRegion
        {
            get { return _parentRegion; }
            // No change notification is raised, so bindings to ParentRegion do not see
            // reassignments.
            set { _parentRegion = value; }
        }

        /// <summary>
        /// Gets the localized name of the state from the instance passed in into the constructor for
        /// this class.
        /// </summary>
        public string Name { get { return _state.LocalizedName; } }

        /// <summary>
        /// Gets and Sets the value of whether or not this State View Model is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                // return the _isSelected backing field.
                return _isSelected;
            }
            // Every set notifies listeners, whether or not the value differs.
            set
            {
                // set the _isSelected backing field based on the given value.
                _isSelected = value;
                // The name passed here must match the property name exactly, or bindings to
                // IsSelected will not refresh; the event fires on every set, even when the value
                // is unchanged.
                OnPropertyChanged("IsSelected");
            }
        }
    }
}

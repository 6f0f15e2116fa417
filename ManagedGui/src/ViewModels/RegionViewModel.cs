using System.Collections.ObjectModel;
using System.Linq;
using ManagedCore.Weather.WeatherDataModels;

namespace ManagedGui.ViewModels
{
    /// <summary>
    /// A region of the weather station list, with its states in name order.
    /// </summary>
    public class RegionViewModel : ViewModelBase
    {
        private readonly Region _region;
        private readonly ObservableCollection<StateViewModel> _statesInRegion = new ObservableCollection<StateViewModel>();
        private bool _isSelected;

        public RegionViewModel(Region region)
        {
            _region = region;
            // The list is built once, in name order, and does not follow later changes to
            // region.States.
            foreach (State state in region.States.OrderBy(a => a.LocalizedName))
            {
                _statesInRegion.Add(new StateViewModel(state, this));
            }
        }

        public ObservableCollection<StateViewModel> StatesInRegion { get { return _statesInRegion; } }

        public string Name { get { return _region.LocalizedName; } }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Raises PropertyChanged even when the value is unchanged.
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
    }
}

/*
 * Wraps the select command of the default weather stations view model in a command of its own, so
 * both execution and enablement follow that inner command.
 */
using System.Windows.Input;
using ManagedGui.MvvmFoundation;
using ManagedCore;

namespace ManagedGui.ViewModels
{
    public class SelectWeatherStationViewModel : ViewModelBase
    {
        private RelayCommand selectWeatherStationCommand;
        private WeatherSummaryViewModel parentViewModel;
        private DefaultWeatherStationsViewModel defaultWeatherStationsViewModel;

        public SelectWeatherStationViewModel(DefaultWeatherStationsViewModel dwsvm)
        {
            this.DefaultWeatherStationsViewModel = dwsvm;
        }

        public WeatherSummaryViewModel ParentViewModel
        {
            // Settable from outside but readable only inside this class.
            private get { return parentViewModel; }
            set { parentViewModel = value; }
        }

        public DefaultWeatherStationsViewModel DefaultWeatherStationsViewModel
        {
            get { return defaultWeatherStationsViewModel; }
            private set { defaultWeatherStationsViewModel = value; }
        }

        public ICommand SelectWeatherStationCommand
        {
            get
            {
                // Created on the first read and reused afterwards, so every binding gets the same
                // command instance.
                if (this.selectWeatherStationCommand == null)
                    this.selectWeatherStationCommand = new RelayCommand(SelectWeatherStation, CanSelectWeatherStation);
                return this.selectWeatherStationCommand;
            }
        }

        void SelectWeatherStation()
        {
            // Forwards with a null parameter, as the CanExecute check below also does.
            this.DefaultWeatherStationsViewModel.SelectWeatherStationCommand.Execute(null);
        }

        bool CanSelectWeatherStation()
        {
            return this.DefaultWeatherStationsViewModel.SelectWeatherStationCommand.CanExecute(null);
        }
    }
}

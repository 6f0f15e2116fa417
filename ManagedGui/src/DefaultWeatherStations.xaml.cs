/*
 * Code-behind for a control with three lists, mRegions, mStates and mStations, that keeps each
 * list scrolled to its chosen entry and passes station picks to the view model. When the
 * DataContext becomes a DefaultWeatherStationsViewModel, the control subscribes to that model's
 * WeatherManagerViewModel.ScrollIntoView event. That event and the Loaded event both run the same
 * scrolling routine. Selecting a station calls WeatherManagerViewModel.SelectStation.
 * StatesToGridLengthConverter shrinks the states area to automatic size when it has no real states
 * to show.
 */
using ManagedGui.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ManagedLocale;
using ManagedCore;
using System.Globalization;
using System.Windows.Markup;

namespace ManagedGui
{
    /// <summary>
    /// DefaultWeatherStations.xaml
    /// </summary>
    public partial class DefaultWeatherStations : UserControl
    {
        public DefaultWeatherStations()
        {
            InitializeComponent();
            // Subscribing in the constructor, before any DataContext arrives, lets
            // OnDataContextChanged see the first view model assigned as well as later ones.
            DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
            this.Loaded += new RoutedEventHandler(OnLoaded);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Logger.WriteLine("OnLoaded Called");
            // Calls the event handler directly with null arguments; the handler never reads its
            // sender or EventArgs.
            OnWeatherManagerViewModelScrollIntoView(this, null);
            Logger.WriteLine("OnWeatherManagerViewModelScrollIntoView Complete");
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The outgoing view model has its ScrollIntoView event cleared, so it no longer calls
            // back into this control; a DataContext of any other type is ignored.
            if (e.OldValue != null && e.OldValue is DefaultWeatherStationsViewModel)
            {
                (e.OldValue as DefaultWeatherStationsViewModel).WeatherManagerViewModel.ClearScrollIntoViewEvent();
            }

            // The incoming view model's event is cleared before this control's handler is added,
            // so assigning the view model again does not add a second handler through this path.
            if (e.NewValue != null && e.NewValue is DefaultWeatherStationsViewModel)
            {
                (e.NewValue as DefaultWeatherStationsViewModel).WeatherManagerViewModel.ClearScrollIntoViewEvent();
                (e.NewValue as DefaultWeatherStationsViewModel).WeatherManagerViewModel.ScrollIntoView += new EventHandler(OnWeatherManagerViewModelScrollIntoView);
            }
        }

        /// <summary>
        /// A station picked in the list becomes the active station.
        /// </summary>
        private void OnStationSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem is null when the selection is cleared, and the as cast yields null for
            // any item that is not a station; in both cases nothing is passed on.
            StationViewModel station = mStations.SelectedItem as StationViewModel;
            if (station != null)
                (DataContext as DefaultWeatherStationsViewModel).WeatherManagerViewModel.SelectStation(station, false);
        }

        /// <summary>
        /// Each of the three lists gets the same treatment: scroll to the list's own SelectedItem
        /// if it has one, otherwise scroll to the first item whose view model reports IsSelected. A
        /// list with neither is left where it is.
        /// </summary>
        private void OnWeatherManagerViewModelScrollIntoView(object sender, EventArgs e)
        {
            if (mRegions.SelectedItem != null)
            {
                mRegions.ScrollIntoView(mRegions.SelectedItem);
            }
            else
            {
                // This fallback covers an item flagged as selected in the view model while the
                // list control itself has no selection.
                foreach (Object lRegion in mRegions.Items)
                {
                    if (lRegion is RegionViewModel && (lRegion as RegionViewModel).IsSelected == true)
                    {
                        mRegions.ScrollIntoView(lRegion);
                        break;
                    }
                }
            }

            if (mStates.SelectedItem != null)
            {
                mStates.ScrollIntoView(mStates.SelectedItem);
            }
            else
            {
                foreach (Object lState in mStates.Items)
                {
                    if (lState is StateViewModel && (lState as StateViewModel).IsSelected == true)
                    {
                        mStates.ScrollIntoView(lState);
                        break;
                    }
                }
            }

            if (mStations.SelectedItem != null)
            {
                mStations.ScrollIntoView(mStations.SelectedItem);
                return;
            }
            else
            {
                foreach (Object lStation in mStations.Items)
                {
                    if (lStation is StationViewModel && (lStation as StationViewModel).IsSelected == true)
                    {
                        mStations.ScrollIntoView(lStation);
                        break;
                    }
                }
            }
        }
    }

    [ValueConversion(typeof(ObservableCollection<StateViewModel>), typeof(GridLength))]
    public class StatesToGridLengthConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            ObservableCollection<StateViewModel> lStates = value as ObservableCollection<StateViewModel>;
            if (lStates == null || lStates.Count == 0)
                return new GridLength(1, GridUnitType.Auto);
            // Example: a states collection holding only the localized not-applicable entry yields
            // Auto, the same as an empty or null one, while two states yield one star.
            if (lStates.Count == 1 && lStates[0].Name == Locale.LoadString("StrNotApplicable"))
                return new GridLength(1, GridUnitType.Auto);
            // A star value of 1 makes the row or column take the remaining space instead of sizing
            // to its content.
            return new GridLength(1, GridUnitType.Star); 
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // Only source-to-target conversion is supported; any ConvertBack call throws.
            throw new Exception("The method or operation is not implemented.");
        }
    }
}

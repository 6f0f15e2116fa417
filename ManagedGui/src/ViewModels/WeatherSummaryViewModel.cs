/*
 * Holds weather summary state for binding and maps the DataSource enum to an icon key, a tooltip
 * and a visibility. The view model re-raises any unit change as a Temperature change. Its data
 * source is a static shared by every instance, while SessionController and ActiveStation raise a
 * change notice on each set. The three converters accept the four named DataSource members: each
 * member gets an icon key and a tooltip, and only Local is visible. Any other value throws
 * ArgumentOutOfRangeException, and every ConvertBack throws.
 */
using System;
using System.Windows.Data;
using ManagedCore;
using ManagedLocale;
using ManagedGui.ViewModels;

namespace ManagedGui.ViewModels {
    public class WeatherSummaryViewModel : ViewModelBase {
        /// <summary>
        /// The array always has three slots; the field is readonly but its entries are not, and
        /// this class assigns none of them.
        /// </summary>
        public readonly WeatherSummary.WeatherViewModelManager[] WeatherViewModelManagers = 
            new WeatherSummary.WeatherViewModelManager[3];

        public WeatherSummaryViewModel() {
            Units.Instance.PropertyChanged += Units_PropertyChanged;
        }

        /// <summary>
        /// Static, so every instance reads and writes one value, and setting it raises no change
        /// notice.
        /// </summary>
        private static DataSource weatherDataSource;
        public static DataSource WeatherDataSource {
            get { return weatherDataSource; }
            set { weatherDataSource = value; }
        }

        private SessionController _session_controller;
        public SessionController SessionController {
            get {
                return _session_controller;
            }
            set {
                _session_controller = value;
                // The notice fires even when the same value is set again.
                OnPropertyChanged("SessionController");
            }
        }

        private StationViewModel _station;
        public StationViewModel ActiveStation {
            get {
                return _station;
            }
            set {
                _station = value;
                OnPropertyChanged("ActiveStation");
            }
        }

        /// <summary>
        /// Every unit property change, whatever its name, raises Temperature so that bindings read
        /// it again in the new units.
        /// </summary>
        private void Units_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            OnPropertyChanged("Temperature");
        }

        public enum DataSource {
            Invalid = -1,
            Web = 0,
            DVD = 1,
            Local = 2
        };
    }

    [ValueConversion(typeof(WeatherSummaryViewModel.DataSource), typeof(string))]
    //Maps enum to filename corresponding to the icon
    public class DataSourceToPathStringConverter : System.Windows.Data.IValueConverter {

        public Object Convert(Object value, Type targetType, Object parameter,
          System.Globalization.CultureInfo culture) {

            // This is an unboxing cast, so a null or non-DataSource value throws here before the
            // switch.
            WeatherSummaryViewModel.DataSource source = (WeatherSummaryViewModel.DataSource)value;

            switch(source) {
                case WeatherSummaryViewModel.DataSource.Invalid:
                    return "IconDataSource";
                case WeatherSummaryViewModel.DataSource.Web:
                    return "IconWeb";
                case WeatherSummaryViewModel.DataSource.DVD:
                    return "IconDisc";
                case WeatherSummaryViewModel.DataSource.Local:
                    return "IconFolder";
            }

            // Reached only by values outside the four named members, e.g. (DataSource)5.
            throw new ArgumentOutOfRangeException();
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter,
           System.Globalization.CultureInfo culture) {
            // Bindings using this converter must not write back, because ConvertBack always throws
            // a plain Exception.
            throw new Exception("Unexpected call to ConvertBack.");
        }
    }

    [ValueConversion(typeof(WeatherSummaryViewModel.DataSource), typeof(string))]
    public class DataSourceToTooltipConverter : System.Windows.Data.IValueConverter {
        public object Convert(object value, Type targetType, object parameter,
          System.Globalization.CultureInfo culture) {
            WeatherSummaryViewModel.DataSource source = (WeatherSummaryViewModel.DataSource)value;

            switch (source) {
                case WeatherSummaryViewModel.DataSource.Invalid:
                    // Invalid gets fixed English text, while the other cases load localized
                    // strings by key.
                    return "State has not been initialised";
                case WeatherSummaryViewModel.DataSource.Web:
                    return Locale.LoadString("Tooltip.WeatherSummaryWeb");
                case WeatherSummaryViewModel.DataSource.DVD:
                    return Locale.LoadString("Tooltip.WeatherSummaryDisc");
                case WeatherSummaryViewModel.DataSource.Local:
                    return Locale.LoadString("Tooltip.WeatherSummaryLocal");
            }

            throw new ArgumentOutOfRangeException();
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter,
           System.Globalization.CultureInfo culture) {
            throw new Exception("Unexpected call to ConvertBack.");
        }
    }

    [ValueConversion(typeof(WeatherSummaryViewModel.DataSource), typeof(System.Windows.Visibility))]
    public class DataSourceToVisibilityConverter : System.Windows.Data.IValueConverter {
        public object Convert(object value, Type targetType, object parameter,
          System.Globalization.CultureInfo culture) {
            WeatherSummaryViewModel.DataSource source = (WeatherSummaryViewModel.DataSource)value;

            // Only Local is Visible; Invalid, Web and DVD give Collapsed, so the element takes no
            // layout space.
            switch (source) {
                case WeatherSummaryViewModel.DataSource.Invalid:
                case WeatherSummaryViewModel.DataSource.Web:
                case WeatherSummaryViewModel.DataSource.DVD:
                    return System.Windows.Visibility.Collapsed;
                case WeatherSummaryViewModel.DataSource.Local:
                    return System.Windows.Visibility.Visible;
            }

            // As with the other converters, any value outside the four members ends here.
            throw new ArgumentOutOfRangeException();
        }

        public object ConvertBack(object value, Type targetType, object parameter,
           System.Globalization.CultureInfo culture) {
            throw new Exception("Unexpected call to ConvertBack.");
        }
    }
}

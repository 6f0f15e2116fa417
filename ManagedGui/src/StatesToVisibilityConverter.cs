/*
 * Maps a bound collection of state view models to a WPF Visibility, hiding the target when the
 * collection is missing, empty or holds only the localized "none" placeholder.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;
using ManagedGui.ViewModels;

namespace ManagedGui
{
    [ValueConversion(typeof(ObservableCollection<StateViewModel>), typeof(Visibility))]
    public class StatesToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value that is not this collection type becomes null here and so collapses the
            // target.
            var states = value as ObservableCollection<StateViewModel>;

            if (states == null || states.Count == 0)
                return Visibility.Collapsed;

            // The comparison uses the localized text, so the placeholder's Name must match the
            // current locale's string.
            if (states.Count == 1 && states[0].Name == ManagedLocale.Locale.LoadString("State_None"))
                return Visibility.Collapsed;

            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Reverse conversion always throws, so bindings using this converter must be one-way.
            throw new Exception("Invalid call");
        }

    }
}

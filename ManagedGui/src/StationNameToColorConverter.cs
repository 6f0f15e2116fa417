/*
 * A converter that paints a station name red when it equals the localized data-errors text,
 * ignoring case, and black otherwise. ConvertBack yields null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

using ManagedLocale;

namespace ManagedGui
{
    public class StationNameToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-string value becomes null through the as cast, compares unequal to the text
            // and so stays black.
            if (0 == string.Compare(value as string, Locale.LoadString("DesignBuilderSummaryDataErrors"), StringComparison.InvariantCultureIgnoreCase))
                return new SolidColorBrush(Colors.Red);
            return new SolidColorBrush(Colors.Black);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}

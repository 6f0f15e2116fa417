/*
 * Maps a MinMaxTemperatureSource value to its localized label for display. The value must be that
 * enum: null or another type makes the cast throw.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ManagedGui.ViewModels;
using ManagedLocale;

namespace ManagedGui
{
    public class TempSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var source = (MinMaxTemperatureSource)value;
            switch (source)
            {
                case MinMaxTemperatureSource.Meteonorm:
                    return Locale.LoadString("LanlevioMeteonorm");
                case MinMaxTemperatureSource.Custom:
                    return Locale.LoadString("CustomMinMaxProperty");
                    // Any member other than Meteonorm or Custom throws, so a new enum member needs
                    // its own case here.
                    default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}

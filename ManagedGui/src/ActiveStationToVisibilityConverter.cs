/*
 * Decides whether the distance text is shown, using the same station and session-controller inputs
 * as the text converter. A missing or invalid station or a missing controller keeps it Visible,
 * and a Meteonorm station always hides it. Any other station shows it only when it is 100000
 * system units or more away.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using ManagedGui.ViewModels;

namespace ManagedGui
{
    public class ActiveStationToVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var activeStation = values[0] as StationViewModel;

            if (activeStation == null || !activeStation.IsValid)
                return Visibility.Visible;

            var sessionController = values[1] as SessionController;

            if (sessionController == null)
                return Visibility.Visible;

            if (activeStation.IsValid && activeStation.IsMeteoNorm())
                return Visibility.Collapsed;

            var distance = ManagedCore.Weather.WeatherDataModels.WeatherManager.CalculateDistance(
                activeStation.SystemLatitude,
                activeStation.SystemLongitude,
                (double)sessionController.Session.Latitude,
                (double)sessionController.Session.Longitude);

            // Keep this threshold equal to the one in ActiveStationToStringConverter so the text
            // and its visibility switch together.
            return distance >= 100000 ? Visibility.Visible : Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

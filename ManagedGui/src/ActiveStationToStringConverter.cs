/*
 * Turns the active station and the session into a localized distance text for a multi-binding,
 * where values[0] is the station view model and values[1] the session controller. A missing
 * station gives empty text and an invalid one gives the no-station message, both before the
 * controller is read. A missing controller also gives empty text. Only a station at least 100000
 * system distance units from the session location produces a distance text.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ManagedCore;
using ManagedCore.Weather.WeatherDataModels;
using ManagedGui.ViewModels;
using ManagedLocale;

namespace ManagedGui
{
    public class ActiveStationToStringConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var activeStation = values[0] as StationViewModel;

            if (activeStation == null)
                return string.Empty;

            if (!activeStation.IsValid)
                return Locale.LoadString("WeatherSummary_NoStationSelected");

            var sessionController = values[1] as SessionController;

            if (sessionController == null)
                return string.Empty;

            var distance = WeatherManager.CalculateDistance(
                activeStation.SystemLatitude,
                activeStation.SystemLongitude,
                (double) sessionController.Session.Latitude,
                (double) sessionController.Session.Longitude);

            // The threshold and the distance go through the same unit that
            // MetricOrImperialConverter picks, so they share one unit. A distance of 250000 gives
            // text, and 99999 gives an empty string.
            return distance >= 100000
                ? Locale.FormatString("WeatherSummary_StationDistanceText", Units.Instance.ConvertFromSystem(UnitType.Distance, (
                    (DistanceUnit) Units.Instance.MetricOrImperialConverter(Units.DistanceKilometers)), 100000)
                    .ToString("f0"), //text will never be used - just added to make sure there is space
                Units.Instance.ConvertFromSystem(UnitType.Distance, ((DistanceUnit) Units.Instance.MetricOrImperialConverter(Units.DistanceKilometers)), distance),
                Units.Instance.MetricOrImperialConverter(Units.DistanceKilometers).Abbreviation
                )
                : string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

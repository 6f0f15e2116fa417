/*
 * Builds a two-line legend title for a WPF multi-binding: a localized insolation label, a line
 * break, then the session's best insolation divided by 1000 and shown without decimals, followed
 * by a localized unit.
 */
using System;
using System.Windows.Data;
using ManagedLocale;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ManagedGui
{
    public class InsolLegendTitleConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            PvLayoutPlaneController controller = values[0] as PvLayoutPlaneController;
            // Only values[0] is read, and it must be a PvLayoutPlaneController with the whole
            // parent chain set. For example, 1234567 / 1000 = 1234.567 is shown as "1,235" under
            // an English current culture.
            double insol = controller.ParentMountingModelController.ParentScenarioController.ParentScenarioManagerController.ScenarioManager.ParentSession.BestInsolation/1000.0;
            return Locale.LoadString("Insolation") + Environment.NewLine + insol.ToString("N0") + " " + Locale.LoadString("kWh/m²");
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}

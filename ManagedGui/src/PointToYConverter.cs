/*
 * Binding converter that shows a Point's Y coordinate as a double. ConvertBack builds a point from
 * the edited Y and the selected layout plane's current sky-shade location X.
 */
namespace ManagedGui
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    [ValueConversion(typeof(Point), typeof(double))]
    public class PointToYConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value or one that is not a Point throws on the unboxing cast.
            return ((Point)value).Y;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // X comes from the controller at edit time, so only Y changes. For example, a current
            // location of (7, 3) with input 12 gives (7, 12).
            return new Point(MountingModelArea.Instance.ScenarioController.MountingModelController.SelectedPvLayoutPlaneController.SkyShadeSelectedLocation.X, (double)value);
        }

        #endregion
    }
}

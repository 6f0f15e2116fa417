/*
 * Binding converter that shows a Rect's left edge as a double. ConvertBack moves the selected
 * layout plane's roof vertex selection rectangle sideways to the edited left value.
 */
namespace ManagedGui
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    [ValueConversion(typeof(Rect), typeof(double))]
    public class RoofRectangleToLeftConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ((Rect)value).Left;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The rectangle is read from the controller at edit time, not taken from the binding.
            // The whole chain from MountingModelArea.Instance down must be non-null.
            Rect r = MountingModelArea.Instance.ScenarioController.MountingModelController.SelectedPvLayoutPlaneController.RoofVertexSelectionBoundingRect;
            // Only Left changes, while Top and Size are kept, so the rectangle moves without
            // resizing. For example, (10, 20, 30×40) with input 15 gives (15, 20, 30×40).
            Rect ret = new Rect(new Point((double)value, r.Top), r.Size);
            return ret;
        }
    }
}

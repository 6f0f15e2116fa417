/*
 * Binding converter that shows a Rect's bottom edge as a double. ConvertBack moves the selected
 * layout plane's roof vertex selection rectangle vertically so that its bottom lands on the edited
 * value.
 */
namespace ManagedGui
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    [ValueConversion(typeof(Rect), typeof(double))]
    public class RoofRectangleToBottomConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ((Rect)value).Bottom;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The rectangle is read from the controller at edit time, not taken from the binding.
            // The whole chain from MountingModelArea.Instance down must be non-null.
            Rect r = MountingModelArea.Instance.ScenarioController.MountingModelController.SelectedPvLayoutPlaneController.RoofVertexSelectionBoundingRect;
            // Top is derived as the input minus the height, so that Bottom equals the input. For
            // example, a height of 40 with input 100 gives Top 60 and Bottom 100, and the size is
            // unchanged.
            Rect ret = new Rect(new Point(r.Left, (double)value - r.Height), r.Size);
            return ret;
        }
    }
}

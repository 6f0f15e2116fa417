/*
 * Binding converter that shows a Rect's right edge as a double. ConvertBack moves the selected
 * layout plane's roof vertex selection rectangle sideways so that its right edge lands on the
 * edited value.
 */
namespace ManagedGui
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    [ValueConversion(typeof(Rect), typeof(double))]
    public class RoofRectangleToRightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ((Rect)value).Right;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The rectangle is read from the controller at edit time, not taken from the binding.
            // The whole chain from MountingModelArea.Instance down must be non-null.
            Rect r = MountingModelArea.Instance.ScenarioController.MountingModelController.SelectedPvLayoutPlaneController.RoofVertexSelectionBoundingRect;
            // Left is derived as the input minus the width, so that Right equals the input. For
            // example, a width of 30 with input 100 gives Left 70 and Right 100, and the size is
            // unchanged.
            Rect ret = new Rect(new Point((double)value - r.Width, r.Top), r.Size);
            return ret;
        }
    }
}

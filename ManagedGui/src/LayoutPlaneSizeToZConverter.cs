/*
 * Two-way WPF binding converter that exposes the Z extent of a Size3D as a double. ConvertBack
 * puts the edited Z back into the last size that Convert received.
 */
namespace ManagedGui
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media.Media3D;

    [ValueConversion(typeof(Size3D), typeof(double))]
    public class LayoutPlaneSizeToZConverter : IValueConverter
    {
        private Size3D _size3d;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The whole size is kept so that ConvertBack can restore X and Y. A null value or one
            // that is not a Size3D throws on the unboxing cast.
            this._size3d = (Size3D)value;
            return this._size3d.Z;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // For example, a stored size of (4, 2, 6) with input 9 returns (4, 2, 9). A negative
            // input makes the Size3D setter throw.
            this._size3d.Z = (double)value;
            return this._size3d;
        }
    }
}

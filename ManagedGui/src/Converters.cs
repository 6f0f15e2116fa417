using System;
using System.Globalization;
using System.Windows.Data;

namespace ManagedGui
{
    /// <summary>
    /// true to false and back.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(bool))]
    public class InvertBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }
    }

    /// <summary>
    /// A radio button of an enum choice: checked while the value's name is the parameter; checking
    /// it sets the value the parameter names.
    /// </summary>
    public class EnumToCheckedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && value.ToString() == (string)parameter;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool && (bool)value ? Enum.Parse(targetType, (string)parameter) : Binding.DoNothing;
        }
    }

    /// <summary>
    /// The layout editor's largest zoom, from its smallest (the zoom at which the whole plane
    /// fits): values[0] is MinZoomFactor.
    /// </summary>
    public class MaxZoomFactorConverter : IMultiValueConverter
    {
        /// <summary>
        /// How many times the fitting zoom the editor may zoom in.
        /// </summary>
        private const double MaxZoomRatio = 10.0;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return (double)values[0] * MaxZoomRatio;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// The equipment chooser's model list: values[0] is the database, values[1] the selected
    /// manufacturer; the models of that manufacturer, or none.
    /// </summary>
    public class EquipmentOfManufacturerConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var database = values[0] as ManagedCore.EquipmentDatabase;
            var manufacturer = values[1] as string;
            return database == null || manufacturer == null ? null : database.GetEquipmentOfManufacturer(manufacturer);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// The "edit custom equipment" button is enabled when the database holds a custom item:
    /// values[0] is the database's CustomEquipment.
    /// </summary>
    public class EditCustomEquipmentBtnEnabledConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values.Length > 0 && values[0] != null && values[0] != System.Windows.DependencyProperty.UnsetValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}

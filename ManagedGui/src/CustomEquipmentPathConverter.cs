/*
 * Formats an Equipment for display as its Model, adding its EquipmentPath on a second line when a
 * file exists there; null input gives an empty string.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using ManagedCore;

namespace ManagedGui
{
    [ValueConversion(typeof(Equipment), typeof(string))]
    public class CustomEquipmentPathConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var thisEquipment = value as Equipment;

            if (thisEquipment == null)
                return string.Empty;

            // For Model X1 and an existing file at C:\a.txt the result is "X1 ", then a newline,
            // then " (C:\a.txt)".
            if (File.Exists(thisEquipment.EquipmentPath))
                return string.Format("{0} {1} ({2})", thisEquipment.Model, Environment.NewLine, thisEquipment.EquipmentPath);
            else
                return thisEquipment.Model;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}

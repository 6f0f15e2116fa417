/*
 * Builds the display name for an equipment entry in a multi-binding and sets the colour of the
 * target TextBlock. A selected Equipment shows its Model in the theme colour, and no selection
 * shows a red localized prompt. The theme brush lives in a static field shared by every instance,
 * so it survives the red override between calls. Any exception, including fewer than three values
 * or a missing TextBlock, yields a localized error text.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using ManagedCore;
using ManagedLocale;

namespace ManagedGui
{
    public class CustomEquipmentNameConverter : IMultiValueConverter
    {
        /// <summary>
        /// Last non-red foreground seen, restored when an Equipment is shown again.
        /// </summary>
        private static Brush _userThemeForegroundBrush;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var thisEquipment = values[0] as Equipment;
                var te = values[1] as EquipmentDatabase;
                var itm = values[2] as TextBlock;

                // Comparing by reference against Brushes.Red keeps the red prompt colour from
                // overwriting the remembered theme brush.
                if (itm.Foreground != Brushes.Red)
                {
                    _userThemeForegroundBrush = itm.Foreground;
                }

                if (thisEquipment != null)
                {
                    itm.Foreground = _userThemeForegroundBrush;
                    return thisEquipment.Model;
                }
                else
                {
                    if (te != null)
                    {
                        switch (te.EquipmentType)
                        {
                            case Equipment.EquipmentType.Module:
                                itm.Foreground = Brushes.Red;
                                return Locale.LoadString("Select a Switch");
                            case Equipment.EquipmentType.Inverter:
                                itm.Foreground = Brushes.Red;
                                return Locale.LoadString("Select a Location");
                            default:
                                // Types other than Module and Inverter throw here and end up in
                                // the catch, which returns the error text.
                                throw new ArgumentOutOfRangeException();
                        }
                    }
                    return string.Empty;
                }
            }
            catch (Exception)
            {
                return Locale.LoadString("name converter error");
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}

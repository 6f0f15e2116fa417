/*
 * Supplies the notes text for a multi-binding of the selected Equipment and its EquipmentDatabase.
 * With no selection it returns a localized prompt chosen by the database's equipment type, or an
 * empty string if the database is also missing. With a selection it returns the notes, or a
 * localized fallback when there are none.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ManagedCore;
using ManagedLocale;

namespace ManagedGui
{
    [ValueConversion(typeof(Equipment), typeof(string))]
    public class CustomEquipmentNotesConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var thisEquipment = values[0] as Equipment;
                var te = values[1] as EquipmentDatabase;

                if (thisEquipment == null)
                {
                    if (te != null)
                    {
                        switch (te.EquipmentType)
                        {
                            case Equipment.EquipmentType.Module:
                                return Locale.LoadString("Select a Switch to the left");
                            case Equipment.EquipmentType.Inverter:
                                return Locale.LoadString("Select a Location to the left");
                            default:
                                // Types other than Module and Inverter end here, and the catch
                                // below turns them into the error text.
                                throw new ArgumentOutOfRangeException();
                        }
                    }
                    return string.Empty;
                }

                // Null notes and empty notes both get the fallback message.
                if (string.IsNullOrEmpty(thisEquipment.Notes))
                {
                    return Locale.LoadString("No notes on that...");
                }

                return thisEquipment.Notes;
            }
            catch (Exception)
            {
               return Locale.LoadString("Notes converter error");
            }
        }

        /// <summary>
        /// Returns null, so nothing is written back to the source.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}

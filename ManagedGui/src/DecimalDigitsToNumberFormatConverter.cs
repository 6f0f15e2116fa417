/*
 * A binding converter that turns a decimal-digit count into a NumberFormatInfo of the current
 * thread culture with that many decimal digits. ConvertBack yields null.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Data;

namespace ManagedGui
{
    public class DecimalDigitsToNumberFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A null or non-int value fails the cast, and a count outside 0–99 is rejected by
                // NumberDecimalDigits. Both fall back to the unmodified culture format.
                int decimalDigits = (int)value;
                // The clone is a writable copy, so the culture's own format is left as it is.
                NumberFormatInfo nfi = Thread.CurrentThread.CurrentCulture.NumberFormat.Clone() as NumberFormatInfo;
                nfi.NumberDecimalDigits = decimalDigits;
                return nfi;
            }
            catch (Exception)
            {
                return Thread.CurrentThread.CurrentCulture.NumberFormat;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}

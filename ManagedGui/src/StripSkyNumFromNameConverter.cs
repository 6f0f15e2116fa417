/*
 * One-way converter that drops the first three characters of a name and normalizes the number that
 * follows, optionally with a hyphen and a suffix. Any failure gives a localized fallback string.
 */
using System;
using System.Linq;
using System.Windows.Data;
using ManagedLocale;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ManagedGui
{
    [ValueConversion(typeof(string), typeof(string))]
    public class StripSkyNumFromNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                var str = (string)value;
                // For example, "abc007" becomes "7" and "abc012-b" becomes "12-b". A null value, a
                // string shorter than three characters, or a non-numeric part ends in the catch
                // block.
                var ret = str.Substring(3);
                if (ret.Contains("-"))
                {
                    var strs = ret.Split('-');
                    // Only the first two hyphen-separated parts are kept, so "abc1-2-3" becomes
                    // "1-2".
                    return string.Format("{0}-{1}", int.Parse(strs[0], System.Globalization.CultureInfo.InvariantCulture).ToString(), strs[1]);
                }
                return int.Parse(ret, System.Globalization.CultureInfo.InvariantCulture).ToString();
            }
            catch (Exception)
            {
                return Locale.LoadString("undefiniert"); 
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}

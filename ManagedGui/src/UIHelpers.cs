/*
 * WPF value converters for a PV layout view. One turns a skyline shading controller into a display
 * label. One lists shading file names that no loaded shading uses yet. Four give upper and lower
 * bounds for the spacing between modules, vertically and horizontally. None of them keeps state,
 * and values arrive by position, so the order of the bindings must match the indexes each
 * converter reads. Every ConvertBack returns null, so these converters only work in one direction.
 */
namespace ManagedGui
{
    using System;
    using System.Windows.Data;

    using ManagedCore;
    using System.Text;
    using ManagedLocale;
    using System.Linq;
    using System.Windows;
    using System.Collections.ObjectModel;
    using System.Windows.Media.Media3D;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using ManagedGui.ViewModels.Inverters;
    using System.IO;


    [ValueConversion(typeof(PvSkylineShadingController), typeof(string))]
    public class SkyShadeToNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            PvSkylineShadingController pvSkylineShadingController = value as PvSkylineShadingController;

            StringBuilder ret = new StringBuilder();

            // The prefix is the localized label text. GetFileNameWithoutExtension removes both the
            // directory and the extension, so "roof.shd" is shown as "roof".
            ret.AppendFormat(Locale.LoadString("LID_LABEL_SHADEFILE") + ": {0}", System.IO.Path.GetFileNameWithoutExtension(pvSkylineShadingController.SessionSkylineName));
            string note = pvSkylineShadingController.PvSkylineShading.Note;
            // The note is only added when it is non-empty. It is wrapped in quotes after a spaced
            // dash.
            if (!string.IsNullOrEmpty(note))
            {
                ret.AppendFormat("  -  \"{0}\"", note);
            }

            return ret.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Returns a new list of base file names taken from the shading file paths, leaving out any
    /// that already match a loaded shading.
    /// </summary>
    public class SkylinesForLayoutConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Uses direct casts, so the items at indexes 1 and 2 must have exactly these
            // collection types.
            ObservableCollection<PvSkylineShading> skyshadings = (ObservableCollection<PvSkylineShading>)values[1];
            List<string> shadingFilePaths = (List<string>)values[2];

            List<string> ret = new List<string>();

            bool add = false;
            // The flag is reset to true for each path and cleared on the first shading whose
            // SessionSkylineName equals the path's base name. The comparison is ordinal and
            // case-sensitive, so "Roof" and "roof" count as different names.
            foreach (string x in shadingFilePaths)
            {
                add = true;
                foreach (PvSkylineShading shading in skyshadings)
                {
                    if (shading.SessionSkylineName == Path.GetFileNameWithoutExtension(x))
                    {
                        add = false;
                        break;
                    }
                }

                if (add)
                {
                    ret.Add(Path.GetFileNameWithoutExtension(x));
                }
            }

            return ret;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    public class VerticalSpreadMaxConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Index 0 is the outer size and index 1 is the module collection. An empty collection
            // returns double.MaxValue, so there is no upper limit.
            Size3D size = (Size3D)values[0];
            ObservableCollection<PvModuleViewModel> mods = values[1] as ObservableCollection<PvModuleViewModel>;

            if (mods.Count == 0)
            {
                return double.MaxValue;
            }

            // The leftover height is split evenly over the gaps between stacked modules. For
            // example, Z of 10 with module heights 2, 3 and 1 leaves 4, and 4 divided by 2 gaps
            // gives 2.
            double modSumY = mods.Sum(e => e.PvModule.GetOrientationSizeXZ().Height);
            // With a single module the divisor is zero, so double arithmetic gives infinity or NaN
            // and does not throw.
            double distY = (size.Z - modSumY) / (mods.Count - 1);

            return distY;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    public class VerticalSpreadMinConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ObservableCollection<PvModuleViewModel> mods = values[0] as ObservableCollection<PvModuleViewModel>;

            if (mods.Count == 0)
            {
                return double.MinValue;
            }

            // The lower bound is the negative of the tallest module height, so modules of heights
            // 1 and 2.5 give -2.5. An empty collection gives double.MinValue.
            var y = mods.Max(e => e.PvModule.GetOrientationSizeXZ().Height);

            return -1 * y;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    public class HorizontalSpreadMaxConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Size3D size = (Size3D)values[0];
            ObservableCollection<PvModuleViewModel> mods = values[1] as ObservableCollection<PvModuleViewModel>;

            if (mods.Count == 0)
            {
                return double.MaxValue;
            }

            // This works the same way as the vertical maximum, but uses widths along X. For
            // example, X of 12 with two modules of width 3 gives (12 - 6) / 1 = 6.
            double modSumX = mods.Sum(e => e.PvModule.GetOrientationSizeXZ().Width);
            double distX = (size.X - modSumX) / (mods.Count - 1);

            return distX;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    public class HorizontalSpreadMinConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ObservableCollection<PvModuleViewModel> mods = values[0] as ObservableCollection<PvModuleViewModel>;

            if (mods.Count == 0)
            {
                return double.MinValue;
            }

            // The lower bound is the negative of the widest module width. Here the collection is
            // read from index 0, not index 1.
            var x = mods.Max(e => e.PvModule.GetOrientationSizeXZ().Width);

            return -1 * x;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}

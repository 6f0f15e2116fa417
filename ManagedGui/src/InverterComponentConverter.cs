using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Media3D;
using ManagedGui.ViewModels.Inverters;
using ManagedCore;

namespace ManagedGui
{
    /// <summary>
    /// Converter für die vertikale Zoom-Funktion.
    /// </summary>
    public class VerticalZoomConverter : IMultiValueConverter
    {
        /// <summary>
        /// Konvertierungsmethode.
        /// </summary>
        /// <param name="values">Ausgangswerte.</param>
        /// <param name="targetType">Ergebnis-Typ.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Kultur.</param>
        /// <returns>Ergebnis der Konvertierung.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var groessePSground = (Size3D)values[0];
            var zoomfaktor = (double)values[1];
            var unit = (Unit)values[2];
            var scale = (double)values[3];

            // The incoming zoom factor is multiplied by scale before the unit conversion, so both
            // values affect the result.
            zoomfaktor = scale * zoomfaktor;

            var erg = 0.0;
            switch (unit)
            {
                case Unit.Feet:
                    // The padded ground depth is converted to DIPs: 3.2808399 ft per m and 1152
                    // DIPs per foot, which is 96 per inch times 12. Zoom is the scaled zoom
                    // divided by that length. For example, with a scaled zoom of 2 and a padded
                    // depth of 10 m, the result is 2 / (10 * 3.2808399 * 1152) ≈ 5.3e-5.
                    erg = zoomfaktor / ((groessePSground.Z + 2 * Ruler.ContentPadding) * 3.2808399 * 1152.0);
                    break;
                case Unit.Meter:
                    // 3779.5275552 DIPs per meter is 96 DIPs per inch divided by 0.0254 m per
                    // inch.
                    erg = zoomfaktor / ((groessePSground.Z + 2 * Ruler.ContentPadding) * 3779.5275552);
                    break;
                case Unit.Cm:
                case Unit.Inch:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // Cm and Inch, and any zero or negative result, fall back to a factor of 1.0.
            return erg <= 0 ? 1.0 : erg;
        }

        /// <summary>
        /// Konvertierung zurück.
        /// </summary>
        /// <param name="value">Ausgangswert.</param>
        /// <param name="targetTypes">Ziel-Typen.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Kultur.</param>
        /// <returns>Ergebnis.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Converter für die horizontale Zoom-Funktion.
    /// </summary>
    public class HorizontalZoomConverter : IMultiValueConverter
    {
        /// <summary>
        /// Konvertierungsmethode.
        /// </summary>
        /// <param name="values">Ausgangswerte.</param>
        /// <param name="targetType">Ergebnis-Typ.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Kultur.</param>
        /// <returns>Konvertierungsergebnis.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var groessePSground = (Size3D)values[0];
            var zoomfaktor = (double)values[1];
            var unit = (Unit)values[2];
            var scale = (double)values[3];
            zoomfaktor = scale * zoomfaktor;

            var erg = 0.0;
            switch (unit)
            {
                case Unit.Feet:
                    // This matches the vertical converter but uses the X extent of the ground (its
                    // width) instead of Z.
                    erg = zoomfaktor / ((groessePSground.X + 2 * Ruler.ContentPadding) * 3.2808399 * 1152.0);
                    break;
                case Unit.Meter:
                    erg = zoomfaktor / ((groessePSground.X + 2 * Ruler.ContentPadding) * 3779.5275552);
                    break;
                case Unit.Cm:
                case Unit.Inch:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return erg <= 0 ? 1.0 : erg;
        }

        /// <summary>
        /// Konvertierung zurück.
        /// </summary>
        /// <param name="value">Ausgangswert.</param>
        /// <param name="targetTypes">Ziel-Typen.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Kultur.</param>
        /// <returns>Ergebnis.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Converter für den minimalen Zoomfaktor.
    /// </summary>
    public class MinZoomFactorConverter : IMultiValueConverter
    {
        /// <summary>
        /// Konvertierungsmethode.
        /// </summary>
        /// <param name="values">Ausgangswerte.</param>
        /// <param name="targetType">Ergebnis-Typ.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Kultur.</param>
        /// <returns>Konvertierungsergebnis.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var groessePSground = (Size3D)values[0];
            var width = (double)values[1];
            var height = (double)values[2];
     
            var border = values[3] as Border;
            

            // Border thickness on both sides is subtracted, so only the inner area of the border
            // counts. values[3] must be a Border.
            var totalWidth = width - (border.BorderThickness.Left
                    + border.BorderThickness.Right);
            var totalHeight = height - (border.BorderThickness.Top
                    + border.BorderThickness.Bottom);

            // The result is the largest whole number of DIPs per ground unit at which the padded
            // ground fits both the inner width and the inner height. For example, an inner size of
            // 798 x 598 and a padded ground of 20 x 15 give min(39.9, 39.87), which floors to 39.
            var zoom = Math.Floor(Math.Min(totalWidth / (groessePSground.X + 2 * Ruler.ContentPadding),
                totalHeight / (groessePSground.Z + 2 * Ruler.ContentPadding)));
            return zoom;
        }

        /// <summary>
        /// Konvertierung zurück.
        /// </summary>
        /// <param name="value">Ausgangswert.</param>
        /// <param name="targetTypes">Ziel-Typen.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Kultur.</param>
        /// <returns>Konvertierungsergebnis.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Converter für die horizontale Verschiebung.
    /// </summary>
    public class HorizontalCountShiftConverter : IMultiValueConverter
    {
        /// <summary>
        /// Konvertierungsmethode.
        /// </summary>
        /// <param name="values">Ausgangswerte.</param>
        /// <param name="targetType">Ergebnis-Typ.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Kultur.</param>
        /// <returns>Konvertierungsergebnis.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var groessePSground = (Size3D)values[0];
            var breite = (double)values[1];
            // Only indices 0, 1, 3 and 6 to 10 are read. The binding must supply at least 11
            // values in this order.
            var border = values[3] as Border;
            var unit = (Unit)values[6];
            var min = (double)values[7];
            var zoom = (double)values[8];
            var zoomMax = (double)values[9];
            var ruler = values[10] as Ruler;

            breite = zoom * breite;
            var totalSize = border.ActualWidth - (border.BorderThickness.Left + border.BorderThickness.Right);
            // MinMaxMode is reset on every conversion so that it stays set only while the content
            // overflows the border.
            ruler.MinMaxMode = false;
            if (breite >= totalSize)
            {
                // When the zoomed content is at least as wide as the inner border, the ruler is
                // put into MinMaxMode and the offset is the negated padded ground width scaled by
                // min / zoomMax. For example, with a padded width of 20 m, min 0.5 and zoomMax 2,
                // the result is -5 m. Feet multiplies that by 3.2808399 first.
                ruler.MinMaxMode = true;
                switch (unit)
                {
                    case Unit.Cm:
                    case Unit.Inch:
                        break;
                    case Unit.Feet:
                        return -(groessePSground.X + 2 * Ruler.ContentPadding) * 3.2808399 * (min / zoomMax);
                    case Unit.Meter:
                        return -(groessePSground.X + 2 * Ruler.ContentPadding) * (min / zoomMax);
                    default:
                        throw new ArgumentOutOfRangeException();
                }

            }
            var away = 0.0;
            var facetAway = 0.0;

            var add = Ruler.ContentPadding;
            switch (unit)
            {
                case Unit.Feet:
                    // away and facetAway share one divisor: the zoomed width divided by the padded
                    // ground width in DIPs. So both are the DIP lengths converted to the unit,
                    // then rescaled from screen size to ground size.
                    away = DipHelper.DipToFeet(breite) / (breite / ((groessePSground.X + 2 * Ruler.ContentPadding) * 3.2808399 * 1152.0));
                    facetAway = DipHelper.DipToFeet(totalSize) / (breite / ((groessePSground.X + 2 * Ruler.ContentPadding) * 3.2808399 * 1152.0));
                    // The padding is kept in meters and converted to feet here, so that add uses
                    // the same unit as away and facetAway.
                    add = Ruler.ContentPadding * 3.2808399;
                    break;
                case Unit.Meter:
                    away = DipHelper.DipToMeter(breite) / (breite / ((groessePSground.X + 2 * Ruler.ContentPadding) * 3779.5275552));
                    facetAway = DipHelper.DipToMeter(totalSize) / (breite / ((groessePSground.X + 2 * Ruler.ContentPadding) * 3779.5275552));
                    add = Ruler.ContentPadding;
                    break;
                // Cm and Inch leave away, facetAway and add at their defaults, so the result is
                // -Ruler.ContentPadding.
                case Unit.Cm:
                case Unit.Inch:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
         
            // The shift is half the difference between the visible extent and the content extent,
            // in the chosen unit, moved back by the padding so the ruler's zero sits at the edge
            // of the ground and not at the padding edge.
            var hshift = -((facetAway - away) / 2) - add;
            return hshift;
        }

        /// <summary>
        /// Konvertierung zurück.
        /// </summary>
        /// <param name="value">Ausgangswert.</param>
        /// <param name="targetTypes">Ziel-Typen.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Kultur.</param>
        /// <returns>Konvertiertes Ergebnis.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Converter für die vertikale Verschiebung.
    /// </summary>
    public class VerticalCountShiftConverter : IMultiValueConverter
    {
        /// <summary>
        /// Konvertierungsmethode.
        /// </summary>
        /// <param name="values">Ausgangswerte.</param>
        /// <param name="targetType">Ziel-Typen.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Kultur.</param>
        /// <returns>Ergenbis.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var groessePSground = (Size3D)values[0];
            var hoehe = (double)values[2];
            var border = values[3] as Border;
            var unit = (Unit)values[6];
            var min = (double)values[7];
            var zoom = (double)values[8];
            var zoomMax = (double)values[9];
            var ruler = values[10] as Ruler;

            hoehe = zoom * hoehe;
            var totalSize = border.ActualHeight - (border.BorderThickness.Top + border.BorderThickness.Bottom);
            ruler.MinMaxMode = false;
            // This mirrors the horizontal converter, using height, the top and bottom border
            // thickness and the Z extent of the ground.
            if (hoehe >= totalSize)
            {
                ruler.MinMaxMode = true;
                switch (unit)
                {
                    case Unit.Cm:
                    case Unit.Inch:
                        break;
                    case Unit.Feet:
                        return -(groessePSground.Z + 2 * Ruler.ContentPadding) * 3.2808399 * (min / zoomMax);
                    case Unit.Meter:
                        return -(groessePSground.Z + 2 * Ruler.ContentPadding) * (min / zoomMax);
                    default:
                        throw new ArgumentOutOfRangeException();
                }

            }

            var away = 0.0;
            var facetAway = 0.0;
       
            var add = Ruler.ContentPadding;
            switch (unit)
            {
                case Unit.Feet:
                    // The divisor is the zoomed height over the padded ground depth in DIPs. A
                    // zoomed height of zero makes the divisor zero.
                    away = DipHelper.DipToFeet(hoehe) / (hoehe / ((groessePSground.Z + 2 * Ruler.ContentPadding) * 3.2808399 * 1152.0));
                    facetAway = DipHelper.DipToFeet(totalSize) / (hoehe / ((groessePSground.Z + 2 * Ruler.ContentPadding) * 3.2808399 * 1152.0));
                    add = Ruler.ContentPadding * 3.2808399;
                    break;
                case Unit.Meter:
                    away = DipHelper.DipToMeter(hoehe) / (hoehe / ((groessePSground.Z + 2 * Ruler.ContentPadding) * 3779.5275552));
                    facetAway = DipHelper.DipToMeter(totalSize) / (hoehe / ((groessePSground.Z + 2 * Ruler.ContentPadding) * 3779.5275552));
                    add = Ruler.ContentPadding;
                    break;
                case Unit.Cm:
                case Unit.Inch:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            var vshift = -((facetAway - away) / 2) - add;
            return vshift;
        }

        /// <summary>
        /// Convertierung zurück.
        /// </summary>
        /// <param name="value">Ausgangswert.</param>
        /// <param name="targetTypes">Ziel-Typen.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Kultur.</param>
        /// <returns>Konvertiertes Ergebnis.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Converter für die Umrechnung der Modul-Position zum Mittelpunkt des Elements zur linken oberen Ecke.
    /// </summary>
    public class PvModCenterPosToLeftConverter : IMultiValueConverter
    {
        /// <summary>
        /// Konvertierungsmethode.
        /// </summary>
        /// <param name="values">Ausgangswerte.</param>
        /// <param name="targetType">Ziel-Typen.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Kultur.</param>
        /// <returns>Konvertiertes Ergebnis.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var pos = (Point3D)values[2];
            var vm = (PvModuleViewModel)values[3];
            double left;
            // In portrait, X is moved left by half the portrait width. In landscape the sign
            // flips: the result is pos.X plus half the portrait height.
            if (vm.Orientation == PvModule.PvModuleOrientation.Portrait)
                left = vm.PortraitSize.Width / 2;
            else
                left = -(vm.PortraitSize.Height / 2);
            return pos.X - left;
        }

        /// <summary>
        /// Konvertierung zurück.
        /// </summary>
        /// <param name="value">Ausgangswert.</param>
        /// <param name="targetTypes">Ziel-Typen.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Kultur.</param>
        /// <returns>Konvertiertes Ergebnis.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Converter für die Umrechnung der Modul-Position zum Mittelpunkt des Elements zur oberen linken Ecke.
    /// </summary>
    public class PvModCenterPosToTopConverter : IMultiValueConverter
    {
        /// <summary>
        /// Konvertierungsmethode.
        /// </summary>
        /// <param name="values">Ausgangswerte.</param>
        /// <param name="targetType">Ziel-Typen.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Kultur.</param>
        /// <returns>Konvertiertes Ergebnis.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var pos = (Point3D)values[2];
            var vm = (PvModuleViewModel)values[3];
            double top;
            // In portrait the top edge is half the portrait height above Z. In landscape, half the
            // portrait width is used, because the sides are swapped.
            if (vm.Orientation == PvModule.PvModuleOrientation.Portrait)
                top = vm.PortraitSize.Height / 2;
            else
                top = vm.PortraitSize.Width / 2;
            return pos.Z - top;
        }

        /// <summary>
        /// Konvertierung zurück.
        /// </summary>
        /// <param name="value">Ausgangswert.</param>
        /// <param name="targetTypes">Ziel-Typen.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Kultur.</param>
        /// <returns>Konvertiertes Ergebnis.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Konvertiert die Orientierung des Moduls in eine Ausrichtung.
    /// </summary>
    public class PvModOrientationToOrientationConverter : IMultiValueConverter
    {
        /// <summary>
        /// Konvertierungsmethode.
        /// </summary>
        /// <param name="values">Ausgangswerte.</param>
        /// <param name="targetType">Ziel-Typen.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Kultur.</param>
        /// <returns>Konvertiertes Ergebnis.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var orient = (PvModule.PvModuleOrientation)values[0];
            var vm = (PvModuleViewModel)values[1];
            // A module whose portrait width exceeds its height is laid out Horizontal in portrait
            // and Vertical in landscape. Any other module gets the opposite directions.
            if (orient == PvModule.PvModuleOrientation.Portrait)
            {
                if (vm.PortraitSize.Width > vm.PortraitSize.Height)
                    return System.Windows.Controls.Orientation.Horizontal;

                return System.Windows.Controls.Orientation.Vertical;
            }

            // Any orientation that is not Portrait is handled as landscape here.
            if (vm.PortraitSize.Width > vm.PortraitSize.Height)
            {
                return System.Windows.Controls.Orientation.Vertical;
            }else
                return  System.Windows.Controls.Orientation.Horizontal;
            
        }

        /// <summary>
        /// Konvertierung zurück.
        /// </summary>
        /// <param name="value">Ausgangswert.</param>
        /// <param name="targetTypes">Ziel-Typen.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Kultur.</param>
        /// <returns>Konvertiertes Ergebnis.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Konvertiert das Template des Schattens.
    /// </summary>
    [ValueConversion(typeof (bool), typeof (ControlTemplate))]
    public class SkyShadeTemplateConverter : IValueConverter
    {
        /// <summary>
        /// Ausgeschaltet.
        /// </summary>
        private static readonly ControlTemplate OffTemplate;

        /// <summary>
        /// Eingeschaltet.
        /// </summary>
        private static readonly ControlTemplate OnTemplate;

        /// <summary>
        /// Statischer Konstruktor.
        /// </summary>
        static SkyShadeTemplateConverter()
        {
            // Both templates are loaded once per application domain, from MiscResource.xaml in the
            // ManagedGui assembly, and shared by all instances. The keys OffTemplate and OnTemplate
            // must exist there, or the fields remain null.
            var resourceDictionary =
                Application.LoadComponent(new Uri("/ManagedGui;component/Converters/MiscResource.xaml", UriKind.Relative)) as ResourceDictionary;

            OffTemplate = resourceDictionary["OffTemplate"] as ControlTemplate;
            OnTemplate = resourceDictionary["OnTemplate"] as ControlTemplate;
        }

        /// <summary>
        /// Konvertierung.
        /// </summary>
        /// <param name="value">Ausgangswert.</param>
        /// <param name="targetType">Ziel-Typ.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Kultur.</param>
        /// <returns>Konvertiertes Ergebnis.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value yields the integer 0, not a ControlTemplate.
            if (value == null)
                return 0;

            var showSky = (bool)value;
            if (!showSky)
                return OffTemplate;

            return OnTemplate;

        }

        /// <summary>
        /// Konvertierung zurück.
        /// </summary>
        /// <param name="value">Ausgangswert.</param>
        /// <param name="targetType">Ziel-Typ.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Kultur.</param>
        /// <returns>Konvertiertes Ergebnis.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Konvertierung des Cursors.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(System.Windows.Input.Cursor))]
    

    public class CursorConverter : IValueConverter
    {
        /// <summary>
        /// Der Cursor.
        /// </summary>
        private static readonly System.Windows.Input.Cursor CrossCursor;

        /// <summary>
        /// Statischer Konstruktor.
        /// </summary>
        static CursorConverter()
        {
            var assembly = typeof(CursorConverter).Assembly;
            // The pack URI is built from the assembly's own name, so Cross.cur must be compiled as
            // a resource under Converters in that assembly.
            var path = string.Format("pack://application:,,,/{0};component/Converters/Cross.cur", assembly.GetName().Name);
            // The cursor is created once in the static constructor and shared by every binding.
            CrossCursor = new System.Windows.Input.Cursor(Application.GetResourceStream(new Uri(path, UriKind.Absolute)).Stream);
        }

        /// <summary>
        /// Konvertierung.
        /// </summary>
        /// <param name="value">Ausgangswert.</param>
        /// <param name="targetType">Ziel-Typ.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Kultur.</param>
        /// <returns>Konvertiertes Ergebnis.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a non-null bool. False yields a null cursor and true yields the
            // crosshair.
            var showSky = (bool)value;
            if (!showSky)
                return null;
    
            return CrossCursor;

        }

        /// <summary>
        /// Konvertierung zurück.
        /// </summary>
        /// <param name="value">Ausgangswert.</param>
        /// <param name="targetType">Ziel-Typ.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Kultur.</param>
        /// <returns>Konvertiertes Ergebnis.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}

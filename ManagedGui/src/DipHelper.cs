using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace ManagedGui
{
    public static class DipHelper
    {
        /// <summary>
        /// 3779.5275552 is 96 DIPs per inch divided by 0.0254 metres per inch; 1152 is 96 DIPs per
        /// inch × 12 inches per foot.
        /// </summary>
        public const double NUM_DIP_PER_METER = 3779.5275552;
        public const double NUM_DIP_PER_FEET = 1152.0;

        public const double NUM_FEET_PER_METER = 3.2808399;
        
        public static double MmToDip(double mm)
        {
            return CmToDip(mm / 10.0);
        }
        
        public static double CmToDip(double cm)
        {
            return (cm * 96.0 / 2.54);
        }
        
        public static double MeterToDip(double meter)
        {
            return meter * 96.0 / 0.0254;
        }
        
        public static double FeetToDip(double feet)
        {
            return feet * 96.0 / (1.0 / 12.0);
        }
        
        public static double InchToDip(double inch)
        {
            return inch * 96.0;
        }

        public static double DipToInch(double dip)
        {
            return dip / 96.0;
        }
        
        public static double PtToDip(double pt)
        {
            return pt * 96 / 72.0;
        }

        public static double DipToCm(double dip)
        {
            return dip * 2.54 / 96.0;
        }

        public static double DipToMeter(double dip)
        {
            return dip * 0.0254 / 96.0;
        }
        
        public static double DipToFeet(double dip)
        {
            return dip * (1.0 / 12.0) / 96.0;
        }

        public static double DipToMm(double dip)
        {
            return DipToCm(dip) * 10.0;
        }

        /// <summary>
        /// Gets the scaling between device units and dips on x- and y- axis.
        /// </summary>
        /// <remarks>
        /// Since Microsoft's dip-definition is 96dpi series the scaling factors "deviate" a little bit to 1.
        /// </remarks>
        static Point GetScaleFactor()
        {
            // FromVisual returns null until the main window exists and is presented, and the next
            // line would then throw, so call this only after the main window is shown.
            var source = PresentationSource.FromVisual(Application.Current.MainWindow);
            // The diagonal of TransformToDevice gives device pixels per DIP, e.g. 1.25 when the
            // system runs at 120 dpi.
            var m = source.CompositionTarget.TransformToDevice;
            return new Point(m.M11, m.M22);
        }
        
        /// <summary>
        /// Calculates the system dpi values. Does not take displays physical size into account.
        /// </summary>
        public static Point GetSystemDpi()
        {
            Point scaleFactor = GetScaleFactor();
            return new Point(scaleFactor.X * 96.0, scaleFactor.Y * 96.0);
        }

        /// <summary>
        /// Gets the real dpi of the windows primary display. Take its physical size into account.
        /// </summary>
        /// <param name="diagonalScreenSize">
        /// The displays diagonal screen size (unit is inch).
        /// </param>
        public static Point GetPhysicalDpi(double diagonalScreenSize)
        {
            Point scaleFactor = GetScaleFactor();
            
            // PrimaryScreenWidth and PrimaryScreenHeight are in DIPs; scaling them turns them back
            // into device pixels.
            double screenWidth = SystemParameters.PrimaryScreenWidth * scaleFactor.X;
            double screenHeight = SystemParameters.PrimaryScreenHeight * scaleFactor.Y;
            
            double ratio = screenWidth / screenHeight;
            
            // Solves x² + y² = diagonal² with x = ratio × y. E.g. 1920×1080 at 24 inch: ratio
            // 1.778, y ≈ 11.77 in, x ≈ 20.92 in, and both dpi values round to 92.
            double y = diagonalScreenSize / Math.Sqrt(ratio * ratio + 1);
            double x = ratio * y;

            // A diagonal of zero makes x and y zero, so both results become infinite.
            double xDpi = Math.Round(screenWidth / x);
            double yDpi = Math.Round(screenHeight / y);

            return new Point(xDpi, yDpi);
        }

        /// <summary>
        /// Gets the scaling factor between originally dpis per unit inch and entered dpis.
        /// </summary>
        public static Point DpiToScaleFactor(Point dpi)
        {
            Point systemDpi = GetSystemDpi();
            // E.g. 92 physical dpi over 120 system dpi gives 0.767; scaling a DIP length by this
            // factor makes it span its real length on screen.
            return new Point(dpi.X / systemDpi.X, dpi.Y / systemDpi.Y);
        }

        /// <summary>
        /// Gets the determined scale factor between device and microsoft sped digital points simultaneously considering a display devices physically size.
        /// </summary>
        /// <param name="diagonalScreenSize">
        /// The displays diagonal screen size (unit is inch).
        /// </param>
        /// <remarks>
        /// Important detail: After application start the main window has to be specified once at least.
        /// </remarks>
        public static Point GetScreenIndependentScaleFactor(double diagonalScreenSize)
        {
            return DpiToScaleFactor(GetPhysicalDpi(diagonalScreenSize));
        }
    }
}

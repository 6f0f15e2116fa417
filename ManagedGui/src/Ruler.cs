using System;
using System.Globalization;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace ManagedGui
{
    /// <summary>
    /// A ruler beside the layout editor: a tick and a number at every whole unit, starting at
    /// CountShift and scaled by Zoom, and a red chip line at Chip (the mouse position; NaN hides
    /// it). Its settings are passed on to the GridLine that runs across it, and the grid line
    /// adorner is redrawn with it. It runs along its longer side.
    /// </summary>
    public class Ruler : FrameworkElement
    {
        /// <summary>
        /// The margin, in metres, left around the layout plane's content.
        /// </summary>
        public static double ContentPadding = 1.0;

        /// <summary>
        /// Register takes the property type from the default's runtime type, so each default must
        /// be of the exact type its accessor casts to. 1.0 gives double; a plain 1 would give Int32
        /// and break the (double) cast in Zoom.
        /// </summary>
        public static readonly DependencyProperty ZoomProperty = Register("Zoom", 1.0);
        public static readonly DependencyProperty CountShiftProperty = Register("CountShift", 0.0);
        public static readonly DependencyProperty MinMaxModeProperty = Register("MinMaxMode", false);
        public static readonly DependencyProperty UnitProperty = Register("Unit", Unit.Meter);
        public static readonly DependencyProperty ChipProperty = Register("Chip", double.NaN);

        private static readonly Pen TickPen = new Pen(Brushes.Black, 1.0);
        private ChipLineAdorner mChipLineAdorner;
        private GridLine mGridLine;

        public Ruler()
        {
            SizeChanged += (s, e) => UpdateGridLine();
            Loaded += (s, e) =>
            {
                // The adorner layer exists only once the ruler is in a visual tree, so it is
                // fetched on Loaded rather than in the constructor. Loaded can fire again after
                // re-parenting, and the null check keeps the chip adorner from being added twice.
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
                if (layer != null && mChipLineAdorner == null)
                {
                    mChipLineAdorner = new ChipLineAdorner(this);
                    layer.Add(mChipLineAdorner);
                }
            };
        }

        private static DependencyProperty Register(string name, object defaultValue)
        {
            return DependencyProperty.Register(name, defaultValue.GetType(), typeof(Ruler),
                new FrameworkPropertyMetadata(defaultValue, FrameworkPropertyMetadataOptions.AffectsRender, OnSettingChanged));
        }

        public double Zoom
        {
            get { return (double)GetValue(ZoomProperty); }
            set { SetValue(ZoomProperty, value); }
        }

        public double CountShift
        {
            get { return (double)GetValue(CountShiftProperty); }
            set { SetValue(CountShiftProperty, value); }
        }

        public bool MinMaxMode
        {
            get { return (bool)GetValue(MinMaxModeProperty); }
            set { SetValue(MinMaxModeProperty, value); }
        }

        public Unit Unit
        {
            get { return (Unit)GetValue(UnitProperty); }
            set { SetValue(UnitProperty, value); }
        }

        public double Chip
        {
            get { return (double)GetValue(ChipProperty); }
            set { SetValue(ChipProperty, value); }
        }

        /// <summary>
        /// The grid line that runs across this ruler; it takes the ruler's settings.
        /// </summary>
        public GridLine GridLine
        {
            get { return mGridLine; }
            set
            {
                mGridLine = value;
                UpdateGridLine();
            }
        }

        public GridLineAdorner GridLineAdorner { get; set; }

        private static void OnSettingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ruler = (Ruler)d;
            // Chip changes only move the chip line, so they redraw its adorner and skip the grid
            // line update. AffectsRender still re-runs OnRender.
            if (e.Property == ChipProperty)
            {
                if (ruler.mChipLineAdorner != null)
                    ruler.mChipLineAdorner.InvalidateVisual();
                return;
            }
            ruler.UpdateGridLine();
        }

        private void UpdateGridLine()
        {
            if (mGridLine == null)
                return;
            mGridLine.Zoom = Zoom;
            mGridLine.CountShift = CountShift;
            // The grid line covers as many units as the ruler is long.
            mGridLine.Length = Math.Max(ActualWidth, ActualHeight) / (UnitToDip(1.0) * Zoom);
            mGridLine.MinMaxMode = MinMaxMode;
            mGridLine.Unit = Unit;
            if (GridLineAdorner != null)
                GridLineAdorner.InvalidateVisual();
        }

        private double UnitToDip(double value)
        {
            switch (Unit)
            {
                case Unit.Cm:
                    return DipHelper.CmToDip(value);
                case Unit.Inch:
                    return DipHelper.InchToDip(value);
                case Unit.Feet:
                    return DipHelper.FeetToDip(value);
                case Unit.Meter:
                    return DipHelper.MeterToDip(value);
                default:
                    // An undefined Unit value ends here, both in rendering and in grid line
                    // updates.
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // A square ruler counts as horizontal.
            bool horizontal = ActualWidth >= ActualHeight;
            double extent = horizontal ? ActualWidth : ActualHeight;
            double across = horizontal ? ActualHeight : ActualWidth;
            double step = UnitToDip(1.0) * Zoom;
            // This guard stops the loop from never ending, or from drawing nothing useful, when
            // Zoom is zero, negative or NaN.
            if (step <= 0 || double.IsNaN(step) || double.IsInfinity(step))
                return;
            // Ticks fall on whole unit values. With CountShift 2.3, the first tick is labelled 3
            // and sits 0.7 × step from the start. A tick exactly at the far end is still drawn.
            double first = Math.Ceiling(CountShift);
            var typeface = new Typeface("Segoe UI");
            for (double value = first; ; value++)
            {
                double pos = (value - CountShift) * step;
                if (pos > extent)
                    break;
                Point a = horizontal ? new Point(pos, across) : new Point(across, pos);
                // The tick runs from the outer edge to the middle of the ruler's thickness, and
                // its label is drawn 2 DIP past it, at the opposite edge.
                Point b = horizontal ? new Point(pos, across / 2) : new Point(across / 2, pos);
                drawingContext.DrawLine(TickPen, a, b);
                var text = new FormattedText(value.ToString(CultureInfo.CurrentCulture), CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight, typeface, 9, Brushes.Black);
                drawingContext.DrawText(text, horizontal ? new Point(pos + 2, 0) : new Point(0, pos + 2));
            }
        }
    }
}

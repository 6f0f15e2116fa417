/*
 * Shows a rubber-band selection rectangle between a fixed start point and a movable end point,
 * with outlines of preview module rectangles inside it. Callers fill PreviewModules and set
 * MaxRowsPossible, MaxColsPssible and Kwp, then move EndPt, whose setter triggers a redraw. When
 * any previews exist, a label above the rectangle shows rows by columns, the total kW and a
 * localized string.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using ManagedCore;
using ManagedLocale;

namespace ManagedGui
{
    public class MakeSelectionAdorner : Adorner
    {
        private readonly SolidColorBrush _backBrush;
        private readonly System.Collections.ObjectModel.Collection<Rect> _previewModule;

        private readonly Point _startPt;
        private readonly SolidColorBrush _textBrush;
        private Point _endPt;
        private int _maxRowsPossible;
        private int _maxColsPssible;
        private double _moduleKwp;

        public MakeSelectionAdorner(UIElement adornedElement, Point startPt)
            : base(adornedElement)
        {
            _backBrush = new SolidColorBrush(Colors.White);
            _previewModule = new System.Collections.ObjectModel.Collection<Rect>();
            _textBrush = new SolidColorBrush(Colors.Black);
            _startPt = startPt;
            _endPt = startPt;
        }

        /// <summary>
        /// Setting this, MaxColsPssible or Kwp does not redraw. The new value appears on the next
        /// render, such as after EndPt changes.
        /// </summary>
        public int MaxRowsPossible
        {
            get { return _maxRowsPossible; }
            set
            {
                _maxRowsPossible = value;
            }
        }


        public int MaxColsPssible
        {
            get { return _maxColsPssible; }
            set
            {
                _maxColsPssible = value;
            }
        }

        public double Kwp
        {
            get { return _moduleKwp; }
            set { _moduleKwp = value; }
        }

        public System.Collections.ObjectModel.Collection<Rect> PreviewModules
        {
            get { return _previewModule; }
        }

        public Point StartPt
        {
            get { return _startPt; }
        }

        public Point EndPt
        {
            get { return _endPt; }
            set
            {
                _endPt = value;
                InvalidateVisual();
            }
        }

        /// <summary>
        /// A Rect built from two points covers them in either order, so dragging up or to the left
        /// still gives a non-negative width and height.
        /// </summary>
        public Rect GetBoundingRect()
        {
            return new Rect(_startPt, _endPt);
        }


        protected override void OnRender(DrawingContext drawingContext)
        {
            // The selection is filled with blue at 0.2 opacity. Previews use a transparent fill,
            // so only their black outlines show.
            var textColor = new SolidColorBrush(Colors.Blue);
            textColor.Opacity = 0.2;
            var fillBrush = new SolidColorBrush(Colors.Transparent);
            var pen = new Pen(new SolidColorBrush(Colors.Black), 0.3);
            drawingContext.DrawRectangle(textColor, pen, GetBoundingRect());
            foreach (var p in PreviewModules)
            {
                drawingContext.DrawRectangle(fillBrush, pen, p);
            }
            if (PreviewModules.Count > 0)
            {
                var text = new FormattedText(
                    string.Format("{0}x{1}:{2}kW {3}", MaxRowsPossible, MaxColsPssible, (Kwp*PreviewModules.Count).ToString("0.00"),
                    Locale.LoadString(1045463613)),
                    LocalizeDictionary.Instance.Culture,
                    FlowDirection.LeftToRight,
                    new Typeface("Verdana"),
                    14,
                    _textBrush);
                var rect = GetBoundingRect();
                var center = rect.Width/2;
                drawingContext.PushOpacity(0.8);
                // The label is centered on the rectangle's horizontal middle and placed just above
                // its top edge. The 0.8 opacity applies only to its white background.
                var textpos = new Point(rect.Left + center - text.Width/2, rect.Top - text.Height);
                drawingContext.DrawRectangle(_backBrush, null,
                                             new Rect(textpos.X, textpos.Y, text.Width, text.Height));
                drawingContext.Pop();
                drawingContext.DrawText(text, textpos);
            }
        }
    }
}

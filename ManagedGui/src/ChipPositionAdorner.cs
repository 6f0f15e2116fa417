/*
 * Draws a small label at the adorned element's top-left corner showing a position read from a
 * horizontal and a vertical Ruler, each adjusted by its own zoom and shift and followed by the
 * active distance unit's abbreviation. The label appears only while DrawAdorner is true and the
 * scenario controller's ShowRulers flag is set.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using ManagedCore;
using ManagedLocale;

namespace ManagedGui
{
    public class ChipPositionAdorner : Adorner
    {
        private readonly FrameworkElement _adornedElement;
        private readonly SolidColorBrush _backBrush;
        private readonly Ruler _hRuler;
        private readonly SolidColorBrush _textBrush;
        private readonly Ruler _vRuler;
        private bool _drawAdorner;

        public ChipPositionAdorner(FrameworkElement adornedElement, Ruler hRuler, Ruler vRuler)
            : base(adornedElement)
        {
            _backBrush = new SolidColorBrush(Colors.White);
            _textBrush = new SolidColorBrush(Colors.Black);
            _adornedElement = adornedElement;
            _hRuler = hRuler;
            _vRuler = vRuler;
            DrawAdorner = true;
        }

        /// <summary>
        /// Setting this calls InvalidateVisual, so OnRender runs again and shows or hides the
        /// label. The getter is private, so only this class reads the flag.
        /// </summary>
        public bool DrawAdorner
        {
            private get { return _drawAdorner; }
            set
            {
                _drawAdorner = value;
                InvalidateVisual();
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (DrawAdorner && MountingModelArea.Instance.ScenarioController.ShowRulers)
            {
                var hRootShift = _hRuler.CountShift;
                // In MinMax mode the shift is made non-negative, so a CountShift of -2 becomes 2.
                if (_hRuler.MinMaxMode)
                {
                    hRootShift = Math.Abs(hRootShift);
                }

                var vRootShift = _vRuler.CountShift;
                if (_vRuler.MinMaxMode)
                {
                    vRootShift = Math.Abs(vRootShift);
                }


                // Chip is divided by Zoom before the shift is added. For example, Chip 150, Zoom
                // 50 and shift 2 give 5.00.
                var xChip = _hRuler.Chip/_hRuler.Zoom + hRootShift ;
                var yChip = _vRuler.Chip/_vRuler.Zoom + vRootShift;

                // A NaN on either axis skips the label entirely rather than printing NaN.
                if (!double.IsNaN(xChip) && !double.IsNaN(yChip))
                {
                    var text = new FormattedText(
                        string.Format("{0},{1} {2}", xChip .ToString("0.00"), yChip.ToString("0.00"),
                                      Units.Instance.MetricOrImperialConverter(Units.DistanceMeters).Abbreviation),
                        LocalizeDictionary.Instance.Culture,
                        FlowDirection.LeftToRight,
                        new Typeface("Verdana"),
                        14,
                        _textBrush);
                    // The 0.8 opacity is pushed only around the white background and popped before
                    // DrawText, so the text stays fully opaque.
                    drawingContext.PushOpacity(0.8);
                    drawingContext.DrawRectangle(_backBrush, null, new Rect(0, 0, text.Width, text.Height));
                    drawingContext.Pop();
                    drawingContext.DrawText(text, new Point(0, 0));
                }
            }
            base.OnRender(drawingContext);
        }
    }
}

/*
 * Three adorners paint overlays on the layout view. GridLineAdorner draws faint lines one unit
 * apart across a ScrollViewer. It takes unit, zoom, length and shift from two GridLine objects and
 * aligns the first line to the fractional part of the scroll shift. SnapGuideAdorner draws dashed
 * yellow guides across a Canvas at the snap positions held by a PvLayoutPlaneController.
 * PvStringEditorAdorner draws each inverter's strings in a Scenario as dots at module centers,
 * joined in order by lines in a color chosen per inverter. Each adorner checks a flag before
 * drawing anything.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using ManagedCore;

namespace ManagedGui
{
    public class GridLineAdorner : Adorner
    {
        private readonly GridLine _hGridLine;
        private readonly Pen _pen;
        private readonly GridLine _vGridLine;
        private readonly ScrollViewer _adornedElement;

        public GridLineAdorner(ScrollViewer adornedElement, GridLine hGridLine, GridLine vGridLine)
            : base(adornedElement)
        {
            // One pen serves both directions. It draws a light blue half-width line, further
            // dimmed by the 0.5 opacity pushed in OnRender.
            _pen = new Pen(new SolidColorBrush(Color.FromRgb(190, 213, 231)), 0.5);
            _hGridLine = hGridLine;
            _vGridLine = vGridLine;
            _adornedElement = adornedElement;
        }


        protected override void OnRender(DrawingContext drawingContext)
        {
            if (!MountingModelArea.Instance.ScenarioController.ShowGridLines)
            {
                return;
            }
            drawingContext.PushOpacity(0.5);
            
            double cycleH, cycleV;

            // cycleH is the first grid index the loop draws, so lines follow the scroll shift
            // instead of always starting at index zero.
            if (_hGridLine.MinMaxMode)
            {
                // The starting padding is scaled by 3.2808399 when the unit is Feet and used as is
                // for Meter. Cm and Inch keep the unscaled padding, and any other unit throws.
                double startTH = Ruler.ContentPadding;
                switch (_hGridLine.Unit)
                {
                    case Unit.Feet:
                        startTH = Ruler.ContentPadding * 3.2808399;
                        break;
                    case Unit.Meter:
                        startTH = Ruler.ContentPadding;
                        break;
                    case Unit.Cm:
                    case Unit.Inch:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                // rootZ is the fractional part of the padding and is subtracted from the shift.
                // For example, padding 1.5 gives rootZ 0.5, and a CountShift of 3.2 then gives
                // rootX 2.7.
                var rootZ = Math.Abs(startTH) - Math.Floor(Math.Abs(startTH));
                var rootX = Math.Abs(_hGridLine.CountShift) - Math.Abs(rootZ);
                // When rootX is 1 or more, only its fractional part is kept and negated, so 2.7
                // starts the loop at -0.7. A rootX of 0.3 starts it at -0.3.
                if (rootX >=1)
                {
                    cycleH = -(Math.Abs(rootX) - Math.Floor(Math.Abs(rootX)));
                }
                else
                {
                    cycleH = -rootX;
                }
            }
            else
            {
                // Outside MinMax mode, the start is the absolute shift minus the absolute floor. A
                // CountShift of 2.3 gives 0.7, while -2.3 gives 2.3 - 3 = -0.7.
                cycleH = Math.Abs(_hGridLine.CountShift) - Math.Abs(Math.Floor(_hGridLine.CountShift));
            }

            // Indexes step by one unit up to Length. Each horizontal GridLine index is converted
            // to device-independent pixels, scaled by Zoom and used as a y coordinate for a line
            // across the full ActualWidth.
            for (double xIndex = cycleH; xIndex <= _hGridLine.Length; xIndex++)
            {
                double x;
                switch (_hGridLine.Unit)
                {
                    // Cm and Inch indexes draw no line here, while an unknown unit throws.
                    case Unit.Cm:
                        break;
                    case Unit.Inch:
                        break;
                    case Unit.Feet:
                        x = DipHelper.FeetToDip(xIndex)*_hGridLine.Zoom;
                        // The line is drawn one unit above the computed position.
                        drawingContext.DrawLine(_pen,
                                                new Point(0, x - 1),
                                                new Point(_adornedElement.ActualWidth, x -1));

                        break;
                    case Unit.Meter:
                        x = DipHelper.MeterToDip(xIndex)*_hGridLine.Zoom;
                        drawingContext.DrawLine(_pen,
                                                new Point(0, x - 1),
                                                new Point(_adornedElement.ActualWidth, x -1));

                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // Vertical lines repeat the same start computation using the vertical GridLine's
            // padding, unit and shift.
            if (_vGridLine.MinMaxMode)
            {
                double startTV = Ruler.ContentPadding;
                switch (_vGridLine.Unit)
                {
                    case Unit.Feet:
                        startTV = Ruler.ContentPadding * 3.2808399;
                        break;
                    case Unit.Meter:
                        startTV = Ruler.ContentPadding;
                        break;
                    case Unit.Cm:
                    case Unit.Inch:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                var rootZ = Math.Abs(startTV) - Math.Floor(Math.Abs(startTV));
                var rootX = Math.Abs(_vGridLine.CountShift) - Math.Abs(rootZ);
                if (rootX >= 1)
                {
                    cycleV = -(Math.Abs(rootX) - Math.Floor(Math.Abs(rootX)));
                }
                else
                {
                    cycleV = -rootX;
                }
            }
            else
            {
                cycleV = Math.Abs(_vGridLine.CountShift) - Math.Abs(Math.Floor(_vGridLine.CountShift));
            }

            // Each vertical index becomes an x coordinate, also offset by -1, for a line over the
            // full ActualHeight.
            for (double yIndex = cycleV; yIndex <= _vGridLine.Length; yIndex++)
            {
                double y;
                switch (_vGridLine.Unit)
                {
                    case Unit.Cm:
                        break;
                    case Unit.Inch:
                        break;
                    case Unit.Feet:
                        y = DipHelper.FeetToDip(yIndex)*_vGridLine.Zoom;
                        drawingContext.DrawLine(_pen,
                                                new Point(y - 1, 0),
                                                new Point(y - 1, _adornedElement.ActualHeight));

                        break;
                    case Unit.Meter:
                        y = DipHelper.MeterToDip(yIndex)*_vGridLine.Zoom;

                        drawingContext.DrawLine(_pen,
                                                new Point(y - 1, 0),
                                                new Point(y - 1, _adornedElement.ActualHeight));

                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            base.OnRender(drawingContext);
        }
    }

    public class SnapGuideAdorner : Adorner
    {
        private readonly Canvas _adornedElement;
        PvLayoutPlaneController _pvLayoutPlaneController;

        public SnapGuideAdorner(Canvas canvas, PvLayoutPlaneController pvLayoutPlaneController)
            : base(canvas)
        {
            _adornedElement = canvas;
            _pvLayoutPlaneController = pvLayoutPlaneController;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Nothing is drawn when snapping is off or when both snap coordinates are negative. A
            // single negative coordinate skips only that guide.
            if (!_pvLayoutPlaneController.SnapEnabled ||
                (_pvLayoutPlaneController.SnapHorizontal < 0 && _pvLayoutPlaneController.SnapVertical < 0))
            {
                base.OnRender(drawingContext);
                return;

            }
            var pen = new Pen(new SolidColorBrush(Colors.Yellow), 0.02)
                          {
                              StartLineCap = PenLineCap.Square,
                              EndLineCap = PenLineCap.Square
                          };
            pen.DashStyle = DashStyles.Dash;

            drawingContext.PushOpacity(1);

            if (_pvLayoutPlaneController.SnapHorizontal >= 0)
            {
                    // Guides span the canvas's Width and Height properties, not its actual
                    // rendered size.
                    drawingContext.DrawLine(pen,
                                            new Point(0, _pvLayoutPlaneController.SnapHorizontal),
                                            new Point(_adornedElement.Width, _pvLayoutPlaneController.SnapHorizontal));
                
            }
            if (_pvLayoutPlaneController.SnapVertical >= 0)
            {
                
                    drawingContext.DrawLine(pen,
                                            new Point(_pvLayoutPlaneController.SnapVertical, 0),
                                            new Point(_pvLayoutPlaneController.SnapVertical, _adornedElement.Height));
                
            }
            base.OnRender(drawingContext);

        }
    }

    public class PvStringEditorAdorner : Adorner
    {
        private readonly Scenario _scenario;

        public PvStringEditorAdorner(Canvas canvas, Scenario scenario)
            : base(canvas)
        {
            _scenario = scenario;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // With no inverters there is nothing to draw, and returning here also keeps the hue
            // step below from dividing by zero.
            if (!_scenario.ShowStringAdnorner || _scenario.PvInverters.Count == 0)
            {
                base.OnRender(drawingContext);
                return;
            }
            PvModule prevModule;
            // Hues run on a 0–240 scale. The step is 240 divided by the inverter count, capped at
            // 40, so 3 inverters give a step of 40 and 10 give 24.
            var hueStep = 240d/_scenario.PvInverters.Count;
            if (hueStep > 40d) hueStep = 40d;
            var pens = new Pen[_scenario.PvInverters.Count];
            var hue = 40d;
            for (var i= 0;i<pens.Length;i++)
            {
                
                // Hsl2Rgb receives the hue as a fraction of 240, with full saturation and 0.5
                // lightness.
                var color = Utility.Hsl2Rgb(hue/240d, 1, 0.5);

                
                pens[i] = new Pen(new SolidColorBrush(color), 0.1)
                              {
                                  StartLineCap = PenLineCap.Round,
                                  EndLineCap = PenLineCap.Round
                              };
                // Past 239 the hue wraps around, so 232 + 24 = 256 becomes 17, and later inverters
                // restart near the low end of the scale.
                if (hue + hueStep > 239)
                {
                    hue = Math.Abs(hue + hueStep - 239);
                }
                else
                {
                    hue += hueStep;
                }
            }
            drawingContext.PushOpacity(0.8);
            // Pen i belongs to inverter i, so all strings of one inverter share a color.
            for (var i = 0; i < _scenario.PvInverters.Count; i++)
            {
                var pvInverter = _scenario.PvInverters[i];
                foreach (var pvString in pvInverter.GetAllPvStrings())
                {
                    // prevModule is reset for each string, so no line joins the last module of one
                    // string to the first module of the next.
                    prevModule = null;
                    foreach (var pvModule in pvString.PvModules)
                    {
                        // Each module gets a circle of radius 0.02 at its center. From the second
                        // module on, a line links it to the previous one, tracing the string's
                        // order.
                        drawingContext.DrawEllipse(null, pens[i],
                                                   new Point(pvModule.CenterPosition.X, pvModule.CenterPosition.Y),
                                                   0.02, 0.02);

                        if (prevModule != null)
                        {
                            drawingContext.DrawLine(pens[i],
                                                    new Point(prevModule.CenterPosition.X, prevModule.CenterPosition.Y),
                                                    new Point(pvModule.CenterPosition.X, pvModule.CenterPosition.Y));
                        }
                        prevModule = pvModule;
                    }

                }

            }

            base.OnRender(drawingContext);
        }
    }
}

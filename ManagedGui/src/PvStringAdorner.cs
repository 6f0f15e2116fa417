using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using ManagedCore;
using System.Windows.Shapes;
using System.Globalization;
using Path = System.Windows.Shapes.Path;

namespace ManagedGui
{
    /// <summary>
    /// Places the string annotation over the PV modules.
    /// </summary>
    public class PvStringAdorner : Adorner
    {
        private readonly Scenario _Scenario;

        /// <summary>
        /// Creates a new PvStringAdorner.
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="scenario"></param>
        public PvStringAdorner(Canvas canvas, Scenario scenario) : base(canvas)
        {
            _Scenario = scenario;
        }

        /// <summary>
        /// The render hook
        /// </summary>
        /// <param name="drawingContext">The drawing context.</param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            // Numbers start at 1 and advance once per string, so every module of a string shows
            // that string's number.
            int stringIndex = 1;
            foreach (PvInverter pvInverter in _Scenario.PvInverters)
            {
                foreach (PvString pvString in pvInverter.GetPvStrings())
                {
                    FormattedText formattedText =
                        new FormattedText(stringIndex.ToString(), CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                                          new Typeface("Arial"), 0.4, Brushes.White);
                    foreach (PvModule pvModule in pvString.PvModules)
                    {
                        Rect rect = pvModule.GetBoundingRect();
                        // The text is centred on each module's bounding rectangle: a 2 by 1 rect
                        // at (0,0) with 0.2 by 0.4 text draws at (0.9, 0.3).
                        drawingContext.DrawText(formattedText,
                                                new Point(rect.Left + rect.Width / 2.0 - formattedText.Width / 2.0,
                                                          rect.Top + rect.Height / 2.0 - formattedText.Height / 2.0));
                    }
                    stringIndex++;
                }
            }
            base.OnRender(drawingContext);
        }
    }
}

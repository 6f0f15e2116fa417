/*
 * Draws a red vertical line, 2 device-independent pixels wide, across the adorned ruler at the
 * ruler's Chip position. On each render it reads Chip, Unit and Height from the ruler and the
 * ShowRulers flag from the shared MountingModelArea instance. It converts Chip from the ruler's
 * unit to device-independent pixels with DipHelper. The line is skipped when Chip is NaN or rulers
 * are hidden; base rendering runs either way.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System;

namespace ManagedGui
{
    /// <summary>
    /// Draws the chip line on a ruler.
    /// </summary>
    public class ChipLineAdorner : Adorner
    {
        /// <summary>
        /// The same ruler passed to the base Adorner, kept typed so its Chip, Unit and Height can
        /// be read on every render.
        /// </summary>
        private readonly Ruler mRuler;

        private readonly Pen mPen;

        /// <summary>
        /// Create a ChipLineAdorner form a ruler.
        /// </summary>
        /// <param name="adornedElement">Ruler</param>
        public ChipLineAdorner(Ruler adornedElement) : base(adornedElement)
        {
            //Hardcoded value
            mPen = new Pen(Brushes.Red, 2.0);
            mRuler = adornedElement;
        }

        /// <summary>
        /// Render action.
        /// </summary>
        /// <param name="drawingContext">Context</param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            // A NaN Chip means no chip position, so nothing is drawn for it.
            if (!double.IsNaN(mRuler.Chip) 
                && MountingModelArea.Instance.ScenarioController.ShowRulers)
            {
                double x;
                // Chip is in the ruler's own unit. Any Unit value without a case here throws, so a
                // new unit needs its own conversion branch.
                switch (mRuler.Unit)
                {
                    case Unit.Cm:
                        x = DipHelper.CmToDip(mRuler.Chip);
                        break;
                    case Unit.Inch:
                        x = DipHelper.InchToDip(mRuler.Chip);
                        break;
                    case Unit.Meter:
                        x = DipHelper.MeterToDip(mRuler.Chip);                        
                        break;
                    case Unit.Feet:
                        x = DipHelper.FeetToDip(mRuler.Chip);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                // The line runs from the ruler's top edge (y = 0) to its current Height at offset
                // x.
                drawingContext.DrawLine(
                    mPen,
                    new Point(x, 0),
                    new Point(x, mRuler.Height));
            }
            base.OnRender(drawingContext);
        }        
    }
}

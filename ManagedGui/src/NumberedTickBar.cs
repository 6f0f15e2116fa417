/*
 * A tick bar that draws a numeric label, or a bar mark when the labels don't fit, at each integer
 * from Minimum to Maximum. Ticks outside ErrorRangeMin..ErrorRangeMax are drawn in red. The
 * constructor subscribes to changes of both range properties so the bar redraws when they change.
 * OnRender first measures every label to decide whether they fit, then spaces ticks evenly across
 * the width minus ReservedSpace. A span of zero draws a localized invalid-data message instead.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using ManagedLocale;

namespace ManagedGui
{
    public class NumberedTickBar : TickBar
    {
        /// <summary>
        /// Defaults cover the whole Int32 range, so no tick is red until a bound is set.
        /// </summary>
        public static readonly DependencyProperty ErrorRangeMinProperty = DependencyProperty.Register("ErrorRangeMin", typeof(Int32), typeof(NumberedTickBar), new UIPropertyMetadata(Int32.MinValue));
        public static readonly DependencyProperty ErrorRangeMaxProperty = DependencyProperty.Register("ErrorRangeMax", typeof(Int32), typeof(NumberedTickBar), new UIPropertyMetadata(Int32.MaxValue));
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Bindable(true)]
        public Int32 ErrorRangeMin
        {
            get { return (Int32)GetValue(ErrorRangeMinProperty); }
            set { SetValue(ErrorRangeMinProperty, value); }
        }
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Bindable(true)]
        public Int32 ErrorRangeMax
        {
            get { return (Int32)GetValue(ErrorRangeMaxProperty); }
            set { SetValue(ErrorRangeMaxProperty, value); }
        }
        public NumberedTickBar()
            : base()
        {
            // The properties have no metadata callbacks, so per-instance value-changed handlers
            // are attached through property descriptors to force a redraw.
            DependencyPropertyDescriptor.FromProperty(ErrorRangeMinProperty, typeof(NumberedTickBar)).AddValueChanged(this, new EventHandler(ErrorRangeMinChanged));
            DependencyPropertyDescriptor.FromProperty(ErrorRangeMaxProperty, typeof(NumberedTickBar)).AddValueChanged(this, new EventHandler(ErrorRangeMaxChanged));
        }

        protected override void OnRender(DrawingContext dc)
        {
            Size size = new Size(this.ActualWidth, this.ActualHeight);
            // The span is truncated to whole intervals: Minimum 18 and Maximum 26 give 8 intervals
            // and 9 ticks. A negative span skips both loops and draws nothing.
            int tickCount = (Int32)(Maximum - Minimum);
            // The first tick is offset by half of ReservedSpace and the usable width loses all of
            // it, so the outer ticks sit half the reserved space in from each edge.
            double centerOfTickOffset = this.ReservedSpace * 0.5;
            double totalAllowableWidth = size.Width - this.ReservedSpace;
            double tickSpacing;
            FormattedText text;
            int tickValue = (Int32)Minimum;
            bool drawTickValues = true;
            double totalTickWidth = 0.0;
            // Measuring pass: each label's width in 8 pt Calibri plus 4 units of padding is
            // summed. If the total exceeds the usable width, bars replace the labels.
            for (int i = 0; i <= tickCount; i++)
            {
                int value = tickValue++;
                text = new FormattedText(value.ToString(), LocalizeDictionary.Instance.Culture, FlowDirection.LeftToRight, new Typeface("Calibri"), 8, Brushes.Black);
                totalTickWidth += text.Width + 4;
            }
            if (totalTickWidth > totalAllowableWidth)
            {
                drawTickValues = false;
            }

            switch (tickCount)
            {
                case 0:
                    // The localized invalid-data text is centered within the usable width in place
                    // of any ticks.
                    text = new FormattedText(Locale.LoadString("DesignBuilderSummaryDataInvalid"), LocalizeDictionary.Instance.Culture, FlowDirection.LeftToRight, new Typeface("Arial"), 8, Brushes.Black);
                    dc.DrawText(text, new Point(centerOfTickOffset + totalAllowableWidth / 2.0 - text.Width / 2.0, 1));
                    break;
                default:
                    // For example, a usable width of 160 with 8 intervals puts ticks 20 units
                    // apart.
                    tickSpacing = totalAllowableWidth / tickCount;
                    tickValue = (Int32)Minimum;
                    for (int i = 0; i <= tickCount; i++)

                    {
                        SolidColorBrush brush = Brushes.Black;
                        // Values below ErrorRangeMin or above ErrorRangeMax turn red; the bounds
                        // themselves stay black.
                        if (tickValue < ErrorRangeMin)
                        {
                            brush = Brushes.Red;
                        }
                        if (tickValue > ErrorRangeMax)
                        {
                            brush = Brushes.Red;
                        }
                        // Both branches advance tickValue, so colors stay in step with i even when
                        // only bars are drawn.
                        if (drawTickValues)
                        {
                            int value = tickValue++;
                            text = new FormattedText(value.ToString(), LocalizeDictionary.Instance.Culture, FlowDirection.LeftToRight, new Typeface("Arial"), 8, brush);
                        }
                        else
                        {
                            tickValue++;
                            text = new FormattedText("|", LocalizeDictionary.Instance.Culture, FlowDirection.LeftToRight, new Typeface("Arial"), 8, brush);
                        }
                        // Each text is centered horizontally on its tick position, 1 unit below
                        // the top.
                        dc.DrawText(text, new Point(centerOfTickOffset + (i * tickSpacing) - (text.Width * 0.5), 1));
                    }
                    break;
            }
        }

        private void ErrorRangeMinChanged(Object sender, EventArgs e)
        {
            InvalidateVisual();
        }

        private void ErrorRangeMaxChanged(Object sender, EventArgs e)
        {
            InvalidateVisual();
        }
    }
}

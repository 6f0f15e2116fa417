/*
 * Wraps a Windows Forms NumericUpDown in a WPF control whose dependency properties drive the
 * hosted control. Value changes are clamped to the range and pushed into the inner control. Edits
 * made in the inner control are rounded to the decimal digit count and written back to Value.
 * Setting MinValue or MaxValue updates the inner limits and re-clamps Value.
 */
namespace ManagedGui
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for WpfNumericUpDown.xaml
    /// </summary>
    public partial class WpfNumericUpDown : UserControl
    {
        /// <summary>
        /// MinValue and MaxValue both default to 0, so until they are set, any Value is clamped to
        /// 0.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register(
            "MaxValue", typeof (double), typeof (WpfNumericUpDown), new PropertyMetadata(MaxValueChanged));

        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register(
            "MinValue", typeof(double), typeof(WpfNumericUpDown), new PropertyMetadata(MinValueChanged));

        public static readonly DependencyProperty NumberDecimalDigitsProperty = DependencyProperty.Register(
            "NumberDecimalDigits", typeof (int), typeof (WpfNumericUpDown), new PropertyMetadata(NumberDecimalDigitsChanged));

        /// <summary>
        /// Value is typed ValueType and defaults to null; coercion turns any non-null value into a
        /// boxed double.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(ValueType), typeof(WpfNumericUpDown), new PropertyMetadata(null, ValueChanged, CoerceValue));

        public WpfNumericUpDown()
        {
            this.InitializeComponent();
            this.winformsNumericUpDown.ValueChanged += WinformsNumericUpDown_ValueChanged;
        }

        public int NumberDecimalDigits
        {
            get { return (int)GetValue(NumberDecimalDigitsProperty); }
            set { SetValue(NumberDecimalDigitsProperty, value); }
        }
        
        public ValueType Value
        {
            get { return (ValueType)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        
        public double MinValue
        {
            get { return (double)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        public double MaxValue
        {
            get { return (double)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        private void WinformsNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Edits made while Value is null are not copied back. When both values already agree
            // the write is skipped, which ends the round trip that ValueChanged starts.
            if (Value != null && (double)Value != (double)winformsNumericUpDown.Value)
            {
                // With NumberDecimalDigits set to 2, an inner value of 3.14159 formats as "3.14",
                // and Value becomes 3.14 after coercion.
                Value = decimal.Parse(winformsNumericUpDown.Value.ToString(string.Format("F{0}", this.NumberDecimalDigits)));
            }
        }

        private static object CoerceValue(DependencyObject d, object baseValue)
        {
            if (baseValue == null)
            {
                return null;
            }
            WpfNumericUpDown control = (WpfNumericUpDown)d;
            // Parsing the value's string form accepts any numeric type; with MinValue 0 and
            // MaxValue 100, 150 becomes 100 and -5 becomes 0.
            double doubleValue = double.Parse(baseValue.ToString());

            if (doubleValue < control.MinValue)
                doubleValue = control.MinValue;

            if (doubleValue > control.MaxValue)
                doubleValue = control.MaxValue;

            return doubleValue;
        }

        private static void ValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (WpfNumericUpDown)d;
            if (control.Value == null)
            {
                return;
            }
            // Coercion has already clamped the value to MinValue and MaxValue, the same limits the
            // handlers below copy into the inner control.
            control.winformsNumericUpDown.Value = Convert.ToDecimal(control.Value);
        }

        private static void MinValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (WpfNumericUpDown)d;
            control.winformsNumericUpDown.Minimum = (decimal)control.MinValue;
            // Re-coercing after a limit change clamps any Value that now falls outside the new
            // range.
            control.CoerceValue(ValueProperty);
        }

        private static void MaxValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (WpfNumericUpDown)d;
            control.winformsNumericUpDown.Maximum = (decimal)control.MaxValue;
            control.CoerceValue(ValueProperty);
        }

        private static void NumberDecimalDigitsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (WpfNumericUpDown)d;
            control.winformsNumericUpDown.DecimalPlaces = control.NumberDecimalDigits;
        }
    }
}

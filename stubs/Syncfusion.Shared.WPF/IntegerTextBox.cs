// Stands in for IntegerTextBox of Syncfusion.Shared.WPF (Syncfusion.Windows.Shared): a text box
// for a whole number, with the members ManagedGui uses (Value, MaxValue).
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Syncfusion.Windows.Shared
{
    public class IntegerTextBox : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(long?), typeof(IntegerTextBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceToRange));

        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(long), typeof(IntegerTextBox),
            new PropertyMetadata(long.MaxValue, (d, e) => d.CoerceValue(ValueProperty)));

        public long? Value
        {
            get { return (long?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public long MaxValue
        {
            get { return (long)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        /// <summary>
        /// Only MaxValue is enforced here; the Syncfusion control also has a MinValue.
        /// </summary>
        static object CoerceToRange(DependencyObject d, object value)
        {
            long? number = (long?)value;
            long max = ((IntegerTextBox)d).MaxValue;
            return number > max ? max : number;
        }

        static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (IntegerTextBox)d;
            string text = e.NewValue == null ? string.Empty : e.NewValue.ToString();
            if (box.Text != text)
                box.Text = text;
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            // Digits and a leading minus sign only.
            e.Handled = !e.Text.All(c => char.IsDigit(c) || c == '-');
            base.OnPreviewTextInput(e);
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            long number;
            if (long.TryParse(Text, out number))
                Value = number;
            else if (Text.Length == 0)
                Value = null;
        }
    }
}

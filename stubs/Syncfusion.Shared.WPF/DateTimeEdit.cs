// Stands in for DateTimeEdit of Syncfusion.Shared.WPF (Syncfusion.Windows.Shared): a text box that
// edits a date and time, with the member MountingModelArea reads (DateTime).
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Syncfusion.Windows.Shared
{
    public class DateTimeEdit : TextBox
    {
        public static readonly DependencyProperty DateTimeProperty = DependencyProperty.Register("DateTime", typeof(System.DateTime?), typeof(DateTimeEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnDateTimeChanged));

        bool showingValue;

        public DateTimeEdit()
        {
            // The replaced control starts at the current date and time.
            DateTime = System.DateTime.Now;
        }

        public System.DateTime? DateTime
        {
            get { return (System.DateTime?)GetValue(DateTimeProperty); }
            set { SetValue(DateTimeProperty, value); }
        }

        static void OnDateTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var edit = (DateTimeEdit)d;
            edit.showingValue = true;
            edit.Text = e.NewValue == null ? string.Empty : ((System.DateTime)e.NewValue).ToString(CultureInfo.CurrentCulture);
            edit.showingValue = false;
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            System.DateTime value;
            if (!showingValue && System.DateTime.TryParse(Text, CultureInfo.CurrentCulture, DateTimeStyles.None, out value))
                DateTime = value;
        }
    }
}

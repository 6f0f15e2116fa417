using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ManagedGui
{
    /// <summary>
    /// A number entered either in a text box or with a slider between MinValue and MaxValue.
    /// ValueChanged is called whenever Value changes.
    /// </summary>
    public class NumericEntryAndSlider : UserControl
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double), typeof(NumericEntryAndSlider),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue", typeof(double), typeof(NumericEntryAndSlider), new PropertyMetadata(0.0));

        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(double), typeof(NumericEntryAndSlider), new PropertyMetadata(100.0));

        public event PropertyChangedCallback ValueChanged;

        public NumericEntryAndSlider()
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var textBox = new TextBox();
            textBox.SetBinding(TextBox.TextProperty, new Binding("Value") { Source = this, Mode = BindingMode.TwoWay, StringFormat = "G", ConverterCulture = CultureInfo.CurrentCulture });
            grid.Children.Add(textBox);

            var slider = new Slider();
            Grid.SetColumn(slider, 1);
            slider.SetBinding(Slider.MinimumProperty, new Binding("MinValue") { Source = this });
            slider.SetBinding(Slider.MaximumProperty, new Binding("MaxValue") { Source = this });
            slider.SetBinding(Slider.ValueProperty, new Binding("Value") { Source = this, Mode = BindingMode.TwoWay });
            grid.Children.Add(slider);

            Content = grid;
        }

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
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

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (NumericEntryAndSlider)d;
            if (control.ValueChanged != null)
                control.ValueChanged(d, e);
        }
    }
}

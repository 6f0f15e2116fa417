/*
 * A slider carrying two bindable integer dependency properties, ErrorRangeMin and ErrorRangeMax.
 * Their defaults are Int32.MinValue and Int32.MaxValue, so no value lies outside the range until a
 * bound is set.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ManagedGui
{
    public class NumberedSlider : Slider
    {
        /// <summary>
        /// Registered without change callbacks, and this class does not read either value itself.
        /// </summary>
        public static readonly DependencyProperty ErrorRangeMinProperty = DependencyProperty.Register("ErrorRangeMin", typeof(Int32), typeof(NumberedSlider), new UIPropertyMetadata(Int32.MinValue));
        public static readonly DependencyProperty ErrorRangeMaxProperty = DependencyProperty.Register("ErrorRangeMax", typeof(Int32), typeof(NumberedSlider), new UIPropertyMetadata(Int32.MaxValue));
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
    }
}

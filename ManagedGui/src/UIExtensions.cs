using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ManagedGui
{
    /// <summary>
    /// Finds elements inside the visual tree of a content control, for example the parts of the
    /// equipment chooser that a dialog shows as the content of a ContentControl.
    /// </summary>
    public static class UIExtensions
    {
        public static RadioButton GetDatabaseRadioButton(this ContentControl control)
        {
            return control.GetVisualById<RadioButton>("mStaticRadioBtn");
        }

        public static RadioButton GetCustomRadioButton(this ContentControl control)
        {
            return control.GetVisualById<RadioButton>("mCustomRadioBtn");
        }

        public static ComboBox GetManufacturerComboBox(this ContentControl control)
        {
            return control.GetVisualById<ComboBox>("mManufacturersComboBox");
        }

        public static ComboBox GetEquipmentComboBox(this ContentControl control)
        {
            return control.GetVisualById<ComboBox>("mModelsComboBox");
        }

        public static Button GetNewCustomButton(this ContentControl control)
        {
            return control.GetVisualById<Button>("mImportCustomBtn");
        }

        public static Button GetEditCustomButton(this ContentControl control)
        {
            return control.GetVisualById<Button>("mEditCustomBtn");
        }

        public static Button GetLoadCustomButton(this ContentControl control)
        {
            return control.GetVisualById<Button>("mExportCustomBtn");
        }

        public static Button GetSaveAsCustomButton(this ContentControl control)
        {
            return control.GetVisualById<Button>("mSaveAsCustomBtn");
        }

        /// <summary>
        /// The first descendant of type T whose Name is name, or null.
        /// </summary>
        public static T GetVisualById<T>(this DependencyObject root, string name) where T : FrameworkElement
        {
            return root.GetVisualByProperty<T>(FrameworkElement.NameProperty, name);
        }

        /// <summary>
        /// The first descendant of type T whose property has the given value, or null.
        /// </summary>
        public static T GetVisualByProperty<T>(this DependencyObject root, DependencyProperty property, object value) where T : DependencyObject
        {
            if (root is FrameworkElement)
                ((FrameworkElement)root).ApplyTemplate();
            int count = VisualTreeHelper.GetChildrenCount(root);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(root, i);
                T match = child as T;
                if (match != null && Equals(match.GetValue(property), value))
                    return match;
                T found = child.GetVisualByProperty<T>(property, value);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// The first descendant of type T that satisfies the predicate, or null.
        /// </summary>
        public static T FindVisualChildOfType<T>(this DependencyObject root, System.Func<T, bool> predicate) where T : DependencyObject
        {
            int count = VisualTreeHelper.GetChildrenCount(root);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(root, i);
                if (child is T && predicate((T)child))
                    return (T)child;
                T found = child.FindVisualChildOfType<T>(predicate);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// The first descendant of type T, or null.
        /// </summary>
        public static T FindVisualChildOfType<T>(this DependencyObject root) where T : DependencyObject
        {
            int count = VisualTreeHelper.GetChildrenCount(root);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(root, i);
                if (child is T)
                    return (T)child;
                T found = child.FindVisualChildOfType<T>();
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}

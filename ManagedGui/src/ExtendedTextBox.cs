using System.Windows;
using System.Windows.Controls;

namespace ManagedGui
{
    /// <summary>
    /// A TextBox whose text is also offered as the dependency property TextDataTemplate, which
    /// multi-bindings use as their source.
    /// </summary>
    public class ExtendedTextBox : TextBox
    {
        public static readonly DependencyProperty TextDataTemplateProperty =
            DependencyProperty.Register("TextDataTemplate", typeof(string), typeof(ExtendedTextBox), new PropertyMetadata(string.Empty));

        public string TextDataTemplate
        {
            get { return (string)GetValue(TextDataTemplateProperty); }
            set { SetValue(TextDataTemplateProperty, value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            TextDataTemplate = Text;
        }
    }
}

using System.Windows;
using System.Windows.Controls;
using ManagedLocale;

namespace ManagedGui
{
    /// <summary>
    /// Tells the user that the equipment database could not be opened because its database driver
    /// is missing; the program ends after it is closed.
    /// </summary>
    public class EquipmentDatabaseDriverNotFoundDlg : Dialog
    {
        public EquipmentDatabaseDriverNotFoundDlg()
        {
            Title = Locale.LoadString("STR_AppName");
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            var panel = new StackPanel { Margin = new Thickness(12), MaxWidth = 500 };
            panel.Children.Add(new TextBlock
            {
                Text = Locale.LoadString("EquipmentDatabaseDriverNotFound"),
                TextWrapping = TextWrapping.Wrap
            });
            var ok = new Button { Content = Locale.LoadString("OK"), MinWidth = 75, Margin = new Thickness(0, 12, 0, 0), HorizontalAlignment = HorizontalAlignment.Right, IsDefault = true, IsCancel = true };
            ok.Click += (s, e) => DialogResult = true;
            panel.Children.Add(ok);
            Content = panel;
        }
    }
}

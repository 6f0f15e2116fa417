/*
 * Builds the dialog from its XAML, then collapses the standard OK button, which exists only after
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace ManagedGui.Views
{
    /// <summary>
    /// Interaction logic for InverterPropertiesView.xaml
    /// </summary>
    public partial class InverterPropertiesView : Dialog
    {
        public InverterPropertiesView()
        {
            InitializeComponent();
            mStdDlgBtns.OkBtn.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}

using System.Windows;
using System.Windows.Controls;

namespace ManagedGui
{
    /// <summary>
    /// Interaction logic for DesignSummaryView.xaml
    /// </summary>
    public partial class DesignSummaryView : UserControl
    {
        /// <summary>
        /// Loads the XAML layout; the summary view has no code-behind logic of its own.
        /// </summary>
        public DesignSummaryView()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;
using ManagedGui.ViewModels;

namespace ManagedGui {
    /// <summary>
    /// Interaction logic for StateView.xaml
    /// </summary>
    public partial class StateView : UserControl {
        /// <summary>
        /// Only loads the XAML; all behaviour comes from bindings.
        /// </summary>
        public StateView() {
            InitializeComponent();
        }
    }
}

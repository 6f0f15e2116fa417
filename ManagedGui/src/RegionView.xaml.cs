/*
 * Code-behind that only loads the control's XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ManagedGui
{
    public partial class RegionView : UserControl
    {
        public RegionView()
        {
            InitializeComponent();
        }
    }
}

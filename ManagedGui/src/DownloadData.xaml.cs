/*
 * Code-behind for the download-data user control; it only loads the control's XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace ManagedGui
{
    /// <summary>
    /// DownloadDataView.xaml 的交互逻辑
    /// </summary>
    public partial class DownloadDataView : UserControl
    {
        public DownloadDataView()
        {
            InitializeComponent();
        } 
    }
}

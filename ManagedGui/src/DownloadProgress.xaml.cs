/*
 * Progress dialog for a download whose view model is its DataContext. Hiding the OK button leaves
 * cancelling as the only action. Closing the window while the model reports busy cancels the
 * download and keeps the window open. A later close, once the model is idle, goes ahead normally.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using ManagedGui.ViewModels;
using System.ComponentModel;

namespace ManagedGui
{
    /// <summary>
    /// DownloadProgress.xaml 的交互逻辑
    /// </summary>
    public partial class DownloadProgress : Dialog
    {
        public DownloadProgress()
        {
            InitializeComponent();

            mStdDlgBtns.OkBtn.Visibility = Visibility.Hidden;
            CancelAbility = true;
        }

        /// <summary>
        /// Returns true only while the button row is visible. Setting it to false collapses both
        /// the buttons and the description text, so they take no layout space.
        /// </summary>
        public bool CancelAbility
        {
            get
            {
                return mStdDlgBtns.Visibility == Visibility.Visible;
            }
            set
            {
                mStdDlgBtns.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                textDescriptions.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            DownloadDataViewModel model = DataContext as DownloadDataViewModel;
            if(model.IsBusy)
            {
                model.CancelDownload();
                // Keeping the window open lets it stay up until the cancelled download is no
                // longer busy.
                e.Cancel = true;
                return;
            }
            base.OnClosing(e);
        }
    }
}

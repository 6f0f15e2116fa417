/*
 * Modal progress window. ShowModalAndRunWorker starts the background worker held by a
 * WaitViewModel DataContext, then blocks in ShowDialog until the completion handler stores the
 * worker's event args in Result and closes the window.
 */
using System.ComponentModel;
using System.Windows;
using ManagedGui.ViewModels;

namespace ManagedGui.Views
{
    public partial class WaitView : Window
    {
        private RunWorkerCompletedEventArgs mResult;

        public WaitView()
        {
            InitializeComponent();
        }

        public bool IsIndeterminate
        {
            set { mProgressBar.IsIndeterminate = value; }
        }

        public RunWorkerCompletedEventArgs Result
        {
            get { return mResult; }
            set { mResult = value; }
        }

        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Result = e;
            Close();
        }

        public void ShowModalAndRunWorker(string summaryText)
        {
            var viewModel = DataContext as WaitViewModel;
            // Subscribed before RunWorkerAsync so completion is never missed. DataContext must be
            // a WaitViewModel or this line throws.
            viewModel.BackgroundWorker.RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;
            viewModel.BackgroundWorker.RunWorkerAsync();
            mSummaryText.Text = summaryText;
            ShowDialog();
        }
    }
}

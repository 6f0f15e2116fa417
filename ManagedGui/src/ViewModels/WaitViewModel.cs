/*
 * Runs work supplied by the caller on a BackgroundWorker and exposes its progress as a bindable
 * ProgressPercentage. The constructor only wires up the events. The caller starts the work through
 * the BackgroundWorker property, and the handler's ReportProgress calls update ProgressPercentage.
 */
#region Using directives

using System.ComponentModel;

#endregion

namespace ManagedGui.ViewModels
{
	public class WaitViewModel : ViewModelBase
	{
		public WaitViewModel(DoWorkEventHandler handler)
		{
			this.mBackgroundWorker = new BackgroundWorker();
			// With cancellation off, CancelAsync on this worker throws. Progress reporting is on
			// because ReportProgress throws an InvalidOperationException without it.
			this.mBackgroundWorker.WorkerSupportsCancellation = false;
			this.mBackgroundWorker.WorkerReportsProgress = true;
			
			mBackgroundWorker.DoWork += handler;
			mBackgroundWorker.ProgressChanged += new ProgressChangedEventHandler(mBackgroundWorker_ProgressChanged);
		}

		void mBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			this.ProgressPercentage = e.ProgressPercentage;
		}

		private readonly System.ComponentModel.BackgroundWorker mBackgroundWorker;
		/// <summary>
		/// Gets the BackgroundWorker whose DoWork event will be set to run asynchronously by what is passed into the constructor.
		/// </summary>
		public System.ComponentModel.BackgroundWorker BackgroundWorker
		{
			get
			{
				return mBackgroundWorker;
			}
		}

		private int mProgressPercentage;
		public int ProgressPercentage
		{
			get
			{
				return this.mProgressPercentage;
			}
			set
			{
				this.mProgressPercentage = value;
				this.OnPropertyChanged("ProgressPercentage");
			}
		}
	}
}

using System;

namespace ManagedGui.ViewModels
{
    /// <summary>
    /// A download whose end, on every outcome (done, failed or cancelled), is reported to the
    /// subscribed handlers, for example to close its progress dialog.
    /// </summary>
    public class AsyncDownloadDataViewModel : DownloadDataViewModel
    {
        public void SubscribeDownloadFinished(EventHandler handler)
        {
            CloseProgressDialog += handler;
        }

        public void UnsubscribeDownloadFinished(EventHandler handler)
        {
            CloseProgressDialog -= handler;
        }
    }
}

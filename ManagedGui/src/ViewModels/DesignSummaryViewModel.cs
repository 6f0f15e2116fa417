/*
 * An item in a list of design summaries, where selection across the list decides which items stay
 * enabled. Each item keeps a reference to the shared collection it belongs to. Setting IsSelected
 * on any item recounts the selected items in that collection and resets their IsEnabled flags.
 */
#region Using directives

using System.Collections.ObjectModel;

#endregion

namespace ManagedGui.ViewModels
{
    public class DesignSummaryViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts selected and enabled by setting the fields directly, so the recount in IsSelected
        /// does not run. The parent must not be null, because IsSelected enumerates it.
        /// </summary>
        public DesignSummaryViewModel(ObservableCollection<DesignSummaryViewModel> parent)
        {
            this.mParent = parent;
            this.mIsEnabled = true;
            this.mIsSelected = true;
        }

        private ObservableCollection<DesignSummaryViewModel> mParent;

        private bool mIsSelected;
        public bool IsSelected
        {
            get
            {
                return mIsSelected;
            }
            set
            {
                this.mIsSelected = value;
                OnPropertyChanged("IsSelected");
                // The new value is stored first, so this item is included in the count. With none
                // selected, all items are enabled. With exactly one, only that item is disabled
                // and the others keep their flag. With two or more, all are enabled. Example: two
                // of three items are selected; clearing one leaves a count of 1 and disables the
                // one still selected.
                int selectedCount = 0;
                foreach (DesignSummaryViewModel dsvm in this.mParent)
                {
                    if (dsvm.IsSelected)
                        selectedCount += 1;
                }
                if (selectedCount == 0 && this.mParent.Count > 0)
                {
                    foreach (DesignSummaryViewModel dsvm in this.mParent)
                    {
                        dsvm.IsEnabled = true;
                    }
                }
                if (selectedCount == 1)
                {
                    foreach (DesignSummaryViewModel dsvm in this.mParent)
                    {
                        if (dsvm.IsSelected)
                            dsvm.IsEnabled = false;
                    }
                }
                else if (selectedCount >= 1)
                {
                    foreach (DesignSummaryViewModel dsvm in this.mParent)
                    {
                        dsvm.IsEnabled = true;
                    }
                }
            }
        }

        private string mName;
        public string Name
        {
            get
            {
                return this.mName;
            }
            set
            {
                this.mName = value;
                OnPropertyChanged("Name");
            }
        }

        private bool mIsEnabled;
        public bool IsEnabled
        {
            get
            {
                return mIsEnabled;
            }
            set
            {
                this.mIsEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }
    }
}

using System.Collections.ObjectModel;

namespace ManagedGui.ViewModels
{
    /// <summary>
    /// Base of the nodes of a scenario's inverter tree (inverter, DC connection, string, module):
    /// a parent, its children, the expanded and selected states and the scenario it belongs to.
    /// </summary>
    public class HierarchicalItemViewModel : ViewModelBase
    {
        protected HierarchicalItemViewModel mParent;
        protected ScenarioController mParentScenarioController;
        protected bool mIsSelected;
        private bool mIsExpanded;
        private readonly ObservableCollection<HierarchicalItemViewModel> mChildren = new ObservableCollection<HierarchicalItemViewModel>();

        protected HierarchicalItemViewModel(HierarchicalItemViewModel parent, ScenarioController parentScenarioController)
        {
            mParent = parent;
            mParentScenarioController = parentScenarioController;
        }

        public HierarchicalItemViewModel Parent
        {
            get { return mParent; }
        }

        public ObservableCollection<HierarchicalItemViewModel> Children
        {
            get { return mChildren; }
        }

        public ScenarioController ParentScenarioController
        {
            get { return mParentScenarioController; }
        }

        /// <summary>
        /// The node's 1-based position, set by the subclasses when they build their Name.
        /// </summary>
        public int Index { get; set; }

        public virtual string Name { get; set; }

        public virtual bool IsExpanded
        {
            get { return mIsExpanded; }
            set
            {
                if (value != mIsExpanded)
                {
                    mIsExpanded = value;
                    OnPropertyChanged("IsExpanded");
                }
                // Expanding a node expands the path to it.
                if (mIsExpanded && mParent != null)
                    mParent.IsExpanded = true;
            }
        }

        public virtual bool IsSelected
        {
            get { return mIsSelected; }
            set
            {
                if (value != mIsSelected)
                {
                    mIsSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        public void NotifyNameChanged()
        {
            OnPropertyChanged("Name");
        }

        /// <summary>
        /// Drops the subscriptions the node holds on its model; subclasses that subscribe override it.
        /// </summary>
        public virtual void UnregisterNotifications()
        {
        }
    }
}

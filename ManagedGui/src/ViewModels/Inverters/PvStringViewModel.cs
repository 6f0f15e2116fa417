/*
 * View model for one PV string node in a hierarchical tree, with one PvModuleViewModel child per
 * module of the wrapped PvString. The children are built once in the constructor and then kept in
 * step with the model's PvModules collection as modules are added or removed. The ContainsModules
 * flag tracks the child count. Setting IsSelected selects or clears modules on the selected layout
 * plane and updates the scenario's selected tree node. IsConnected and UsesSolarMagic are changed
 * through commands rather than set directly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;
using ManagedCore;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Collections.Specialized;

namespace ManagedGui.ViewModels.Inverters
{
    public class PvStringViewModel : HierarchicalItemViewModel
    {
        #region Fields

        PvString mPvString;
        bool mContainsModules;

        #endregion

        #region Constructor - Destructor

        public PvStringViewModel(PvString pvString, HierarchicalItemViewModel parentViewModel, ScenarioController parentScenarioController)
            : base(parentViewModel, parentScenarioController)
        {
            mPvString = pvString;

            mPvString.PropertyChanged += new PropertyChangedEventHandler(mPvString_PropertyChanged);
            mPvString.PvModules.CollectionChanged += new NotifyCollectionChangedEventHandler(PvModules_CollectionChanged);
            // This handler is attached before the sync so that the initial children already set
            // ContainsModules.
            this.Children.CollectionChanged += new NotifyCollectionChangedEventHandler(Children_CollectionChanged);
            SyncPvModuleViewModels();

            // This handler is attached after the initial sync, so the mounting model controller is
            // notified only of later child changes and not of the initial build.
            this.Children.CollectionChanged += new NotifyCollectionChangedEventHandler(ParentScenarioController.MountingModelController.OnPvModulesControllersCollectionChanged);
        }

        void Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ContainsModules = Children.Count > 0;
        }
        #endregion

        #region Properties

        public bool ContainsModules
        {
            get { return mContainsModules; }
            set
            {
                // PropertyChanged is raised only on a real flip, e.g. going from 2 modules to 1
                // raises nothing.
                if (value != mContainsModules)
                {
                    mContainsModules = value;
                    OnPropertyChanged("ContainsModules");
                }
            }
        }

        public PvString PvString
        {
            get { return mPvString; }
        }

        public bool IsConnected
        {
            get { return mPvString.IsConnected; }
            set {
                // The setter never writes the field; it runs a command on the scenario, and the
                // getter reads the model, so the new value appears only once the model changes.
                DoCommand.Invoke(new PvStringIsConnectedCommand(value, mPvString, ParentScenarioController.Scenario));
            }
        }

        public bool UsesSolarMagic
        {
            get { return mPvString.UsesSolarMagic; }
            set
            {
                DoCommand.Invoke(new PvStringUseSolarMagicCommand(value, mPvString, ParentScenarioController.Scenario));
            }
        }

        /// <summary>
        /// Selecting a string selects and highlights its modules on the selected layout plane;
        /// deselecting clears that string's highlight, and also the selected modules, roof vertices
        /// and no-module zones.
        /// </summary>
        public override bool IsSelected
        {
            get { return mIsSelected; }
            set
            {
                if (value != mIsSelected)
                {
                    mIsSelected = value;
                    OnPropertyChanged("IsSelected");

                    if (mIsSelected)
                    { // This pvstring is selected
                        ParentScenarioController.MountingModelController.SelectedPvLayoutPlaneController.SelectModulesInPvString(this.PvString);
                        ParentScenarioController.MountingModelController.SelectedPvLayoutPlaneController.HighlightModulesInString(this.PvString);
                    }
                    else
                    {// This pvstring is no longer selected
                        ParentScenarioController.MountingModelController.SelectedPvLayoutPlaneController.ClearHighlightModules(this.PvString);
                        ParentScenarioController.MountingModelController.SelectedPvLayoutPlaneController.ClearSelectedModules(true);
                        ParentScenarioController.MountingModelController.SelectedPvLayoutPlaneController.ClearSelectedRoofVertices();
                        ParentScenarioController.MountingModelController.SelectedPvLayoutPlaneController.ClearSelectedNoModuleZones();
                    }
                    if (mIsSelected)
                    {
                        this.mParentScenarioController.SelectedTreeNode = this;
                    }
                    else
                    {
                        // The tree selection is cleared only if it still points at this node, so
                        // deselecting does not wipe another node's selection.
                        if (this == this.mParentScenarioController.SelectedTreeNode)
                        {
                            this.mParentScenarioController.SelectedTreeNode = null;
                        }
                    }
                }
            }
        }

        public override string Name
        {
            get
            {
                // The label is built from this node's 1-based position among its parent's
                // children, and Index is set to that position as a side effect of reading it.
                int index = 1;
                foreach (HierarchicalItemViewModel vm in mParent.Children)
                {
                    if (vm == this)
                    {
                        this.Index = index;
                        if (Children.Count > 0)
                        {
                            // For example, the third string with one module reads "[3] : 1 " plus
                            // the singular module text; with no modules it reads the string text
                            // plus " 3".
                            if (Children.Count == 1)
                                return string.Format("[{0}] : {1} {2}", index, Children.Count, ManagedLocale.Locale.LoadString("ID_PV_MODULE"));
                            else
                                return string.Format("[{0}] : {1} {2}", index, Children.Count, ManagedLocale.Locale.LoadString("ID_PV_MODULES"));
                        }
                        else
                            return ManagedLocale.Locale.LoadString("ID_PV_STRING") + " " + index;
                    }
                    index++;
                }

                // Reaching this point means the node is not among its parent's children.
                throw new ArgumentException();
             }
            // The name is always derived from position and module count, so it cannot be assigned.
            set { throw new NotSupportedException();}
        }

        public ObservableCollection<PvModule> PvModules
        {
            get { return mPvString.PvModules; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// The model subscriptions are detached and the call recurses into each module view model.
        /// </summary>
        public override void UnregisterNotifications()
        {
            mPvString.PropertyChanged -= new PropertyChangedEventHandler(mPvString_PropertyChanged);
            mPvString.PvModules.CollectionChanged -= new NotifyCollectionChangedEventHandler(PvModules_CollectionChanged);
            foreach (HierarchicalItemViewModel vm in Children)
            {
                vm.UnregisterNotifications();
            }
        }
        #endregion

        #region Private Functions
        void mPvString_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsConnected and Name are forwarded from the model; other property changes are
            // not passed on.
            if (e.PropertyName == "IsConnected")
            {
                OnPropertyChanged("IsConnected");
            }
            else if (e.PropertyName == "Name")
            {
                OnPropertyChanged("Name");
            }
        }

        public void SyncPvModuleViewModels()
        {
            // The children are first copied to a separate list, because removing items while
            // enumerating Children itself would break the foreach.
            ObservableCollection<HierarchicalItemViewModel> removedVM = new ObservableCollection<HierarchicalItemViewModel>();
            foreach (HierarchicalItemViewModel vm in this.Children)
            {
                vm.UnregisterNotifications();
                removedVM.Add(vm);
            }

            foreach (HierarchicalItemViewModel vm in removedVM)
            {
                this.Children.Remove(vm);
            }

            // Children are rebuilt one per module, in the model's module order.
            foreach (PvModule module in mPvString.PvModules)
            {
                Inverters.PvModuleViewModel pvModuleViewModel = new Inverters.PvModuleViewModel(module, this, ParentScenarioController);
                this.Children.Add(pvModuleViewModel);
            }
        }
        void PvModules_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {

            switch (e.Action)
            {
                // New view models are appended at the end of Children, whatever the position of
                // the new modules in the model collection.
                case NotifyCollectionChangedAction.Add:
                    foreach (PvModule module in e.NewItems)
                    {
                        Inverters.PvModuleViewModel pvModuleViewModel = new Inverters.PvModuleViewModel(module, this, ParentScenarioController);
                        this.Children.Add(pvModuleViewModel);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    {
                        // For each removed module, all view models wrapping it are gathered first
                        // and then unregistered and removed, so Children is never changed during
                        // its own enumeration.
                        foreach (PvModule module in e.OldItems)
                        {
                            ObservableCollection<PvModuleViewModel> removedVmList = new ObservableCollection<PvModuleViewModel>();
                            foreach (PvModuleViewModel vm in this.Children)
                            {
                                if (vm.PvModule == module)
                                    removedVmList.Add(vm);
                            }
                            foreach (PvModuleViewModel vm in removedVmList)
                            {
                                vm.UnregisterNotifications();
                                this.Children.Remove(vm);
                            }
                        }
                    }
                    // Replace, Move and Reset actions leave Children unchanged.
                    break;
            }
        }
        #endregion
    }
}

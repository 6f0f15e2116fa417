/*
 * Tree-node view model for one inverter DC connection that mirrors the connection's PvStrings as
 * PvStringViewModel children and keeps that list in step with the model. The constructor
 * subscribes to the string collection and to the connection's property changes. OnPvStringsChanged
 * applies added and removed strings one at a time, while a replaced PvStrings collection triggers
 * a full rebuild through PopulateStringViewModels. ContainsStrings and ContainsModules summarise
 * the children for bindings, and selecting the node highlights the modules of all its strings in
 * the selected layout plane. UnregisterNotifications detaches these handlers when the node is
 * discarded.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using ManagedCore;
using System.ComponentModel;
using ManagedLocale;

namespace ManagedGui.ViewModels.Inverters
{
	public class PvInverterDcConnectionViewModel : HierarchicalItemViewModel
	{
		private readonly PvInverterDcConnection mPvInverterDcConnection;
		private bool mContainsModules;
		private bool mContainsStrings;

		public PvInverterDcConnectionViewModel(PvInverterDcConnection pvInverterDcConnection, HierarchicalItemViewModel parent, ScenarioController parentScenarioController)
			: base(parent, parentScenarioController)
		{
			mPvInverterDcConnection = pvInverterDcConnection;

			mPvInverterDcConnection.PvStrings.CollectionChanged += OnPvStringsChanged;
			mPvInverterDcConnection.PropertyChanged += OnPvInverterDcConnectionPropertyChanged;
			
			// Attached before PopulateStringViewModels so ContainsStrings is already correct after
			// the initial fill.
			Children.CollectionChanged += HasChildren;

			// Populate Children
			PopulateStringViewModels(parentScenarioController);
			// NOTE: deletions are handled automatically by PvStringViewModel.UnregisterNotifications
			Children.CollectionChanged += parentScenarioController.MountingModelController.OnPvStringViewModelsChanged;
			// These two controller handlers are attached after the initial fill, so they see later
			// changes to Children but not the first population.
			Children.CollectionChanged += parentScenarioController.MountingModelController.SelectedPvLayoutPlaneController.OnPvStringsViewModelsChanged;
		}

		public override string Name
		{
			get
			{
				// Position is 1-based among the parent's children: the third child gets the
				// localized label followed by 3 and also stores 3 in Index. If this node is not
				// found, result stays empty.
				int i = 1;
				string result = string.Empty;
				foreach (HierarchicalItemViewModel vm in mParent.Children)
				{
					if (vm == this)
					{
						result = Locale.LoadString("Gui.ModelDisplayer.modelTreeNodes.ContainerNodeNames.DCConnectionString") + " " + i;
						Index = i;
						break;
					}
					i++;
				}
				// update name if collapsed
				if (!IsExpanded && Children.Count > 0)
				{
					// When collapsed, the child count is appended, e.g. label 2 [3 plural-name]
					// for three strings; exactly one string uses the singular name.
					if (Children.Count == 1)
					{
						return String.Format("{0} [{1} {2}]", result, Children.Count, Locale.LoadString("Gui.ModelDisplayer.modelTreeNodes.ContainerNodeNames.StringName"));
					}
					else
					{
						return String.Format("{0} [{1} {2}]", result, Children.Count, Locale.LoadString("Gui.ModelDisplayer.modelTreeNodes.ContainerNodeNames.StringNamePlural"));
					}
				}

				return result;
			}
			// Name is always computed, so assignments are ignored.
			set
			{
			}
		}

		/// <summary>
		/// Runs on every change to Children, keeping ContainsStrings true exactly while at least
		/// one string view model exists.
		/// </summary>
		private void HasChildren(object o, NotifyCollectionChangedEventArgs e)
		{
			ContainsStrings = (Children.Count > 0);
		}

		public System.Collections.ObjectModel.ObservableCollection<ManagedCore.PvString> PvStrings
		{
			get { return mPvInverterDcConnection.PvStrings; }
		}

		public PvInverterDcConnection PvInverterDcConnection
		{
			get { return mPvInverterDcConnection; }
		}
		public bool ContainsModules
		{
			get { return mContainsModules; }
			set
			{
				// PropertyChanged is raised only on a real change; the value comes from
				// PopulateStringViewModels and PvStringViewModel_PropertyChanged.
				if (value != mContainsModules)
				{
					mContainsModules = value;
					OnPropertyChanged("ContainsModules");
				}
			}
		}

		public bool ContainsStrings
		{
			get { return mContainsStrings; }
			set
			{
				if (value != mContainsStrings)
				{
					mContainsStrings = value;
					OnPropertyChanged("ContainsStrings");
				}
			}
		}

		public override void UnregisterNotifications()
		{
			mPvInverterDcConnection.PvStrings.CollectionChanged -= OnPvStringsChanged;
			mPvInverterDcConnection.PropertyChanged -= OnPvInverterDcConnectionPropertyChanged;

			// NOTE: deletions are handled automatically by PvStringViewModel.UnregisterNotifications
			foreach (HierarchicalItemViewModel child in Children)
				child.UnregisterNotifications();
		}

		private void OnPvInverterDcConnectionPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "PvStrings")
			{
				OnPropertyChanged("Name");
				// Removing before adding keeps the handler from being attached twice if the same
				// collection is reported again, and attaches it once to a new collection
				// otherwise.
				mPvInverterDcConnection.PvStrings.CollectionChanged -= OnPvStringsChanged;
				mPvInverterDcConnection.PvStrings.CollectionChanged += OnPvStringsChanged;
				PopulateStringViewModels(ParentScenarioController);
			}
		}

		private void PopulateStringViewModels(ScenarioController scenarioController)
		{
			// deletions are handled automatically by PvStringViewModel.UnregisterNotifications
			foreach (HierarchicalItemViewModel child in Children)
				child.UnregisterNotifications();

			Children.Clear();

			PvStringViewModel pvStringViewModel;
			foreach (PvString pvString in mPvInverterDcConnection.PvStrings)
			{
				pvStringViewModel = new PvStringViewModel(pvString, this, scenarioController);
				pvStringViewModel.PropertyChanged += new PropertyChangedEventHandler(PvStringViewModel_PropertyChanged);
				Children.Add(pvStringViewModel);

				// Only sets ContainsModules to true here; within this class it becomes false only
				// in PvStringViewModel_PropertyChanged.
				if (pvStringViewModel.ContainsModules)
				{
					ContainsModules = true;
				}
			}
		}

		private void PvStringViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Recomputes from all children rather than from the sender alone, so the result is
			// true when any string has modules and false when none do; every child is cast to
			// PvStringViewModel.
			if (e.PropertyName == "ContainsModules")
			{
				bool modelNotPresent = true;
				foreach (PvStringViewModel pvStringViewModel in Children)
				{
					if (pvStringViewModel.ContainsModules)
					{
						ContainsModules = true;
						modelNotPresent = false;
					}
				}
				if (modelNotPresent)
				{
					ContainsModules = false;
				}
			}
		}

		public override bool IsSelected
		{
			get { return mIsSelected; }
			set
			{
				if (value != mIsSelected)
				{
					mIsSelected = value;
					OnPropertyChanged("IsSelected");

					// Highlighting covers every string of the connection, and deselecting clears
					// it for the same strings.
					if(mIsSelected)
					{
						foreach(var pvString in PvStrings)
						{
							ParentScenarioController.MountingModelController.SelectedPvLayoutPlaneController.HighlightModulesInString(pvString);
						}
					}
					else
					{
						foreach (var pvString in PvStrings)
						{
							ParentScenarioController.MountingModelController.SelectedPvLayoutPlaneController.ClearHighlightModules(pvString);
						}
					}

					if (mIsSelected)
					{
						mParentScenarioController.SelectedTreeNode = this;
					}
					else
					{
						// The controller's selection is cleared only if it still points at this
						// node, so a node selected since is left alone.
						if (this == mParentScenarioController.SelectedTreeNode)
						{
							mParentScenarioController.SelectedTreeNode = null;
						}
					}
				}
			}
		}

		/// <summary>
		/// Does not touch Children; a new child view model appears only through OnPvStringsChanged
		/// once the model collection changes.
		/// </summary>
		public void AddNewPvString()
		{
			DoCommand.Invoke(new NewPvStringCommand(PvInverterDcConnection, ParentScenarioController.Scenario));
		}

		private void OnPvStringsChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					// Inserting at NewStartingIndex + i keeps Children in the same order as
					// PvStrings: two strings added at index 3 go to positions 3 and 4.
					for (int i = 0; i < e.NewItems.Count; i++)
					{
						int insertId = e.NewStartingIndex + i;
						// View models added here are subscribed to
						// PvStringViewModel_PropertyChanged, like those made in
						// PopulateStringViewModels.
						PvStringViewModel newPvStringViewModel = new PvStringViewModel((PvString)e.NewItems[i], this, ParentScenarioController);
						newPvStringViewModel.PropertyChanged += new PropertyChangedEventHandler(PvStringViewModel_PropertyChanged);
						Children.Insert(insertId, newPvStringViewModel);
					}
					break;
				case NotifyCollectionChangedAction.Remove:
					// Matches are gathered first and removed afterwards, because removing from
					// Children while enumerating it would throw.
					Collection<PvStringViewModel> pvStringVMstoDelete = new Collection<PvStringViewModel>();
					foreach (HierarchicalItemViewModel model in Children)
					{
						if (e.OldItems.Contains(((PvStringViewModel)model).PvString))
						{
							pvStringVMstoDelete.Add((PvStringViewModel) model);
						}
					}
					foreach (PvStringViewModel stringVM in pvStringVMstoDelete)
					{
						stringVM.UnregisterNotifications();
						Children.Remove(stringVM);
					}
					break;
				// Replace, Move and Reset leave Children unchanged.
				case NotifyCollectionChangedAction.Replace:
					break;
				case NotifyCollectionChangedAction.Move:
					//Do nothing
					break;
				case NotifyCollectionChangedAction.Reset:
					//Do nothing
					break;
				default:
					break;
			}
		}

		public void DeleteString(PvStringViewModel child)
		{
			DoCommand.Invoke(new DeletePvStringCommand(this, child));
		}
	}
}

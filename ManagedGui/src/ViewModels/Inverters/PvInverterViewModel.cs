/*
 * Presents one photovoltaic inverter model as a node in a hierarchical tree. It relays the model's
 * property changes as view notifications, builds one child view model per DC connection, and
 * tracks whether any connection holds modules or strings. Edits to the module count and the string
 * orientation are not written straight to the model. Each edit restarts a one-second dispatcher
 * timer, and when the timer fires a command carrying both current values is invoked. Two value
 * converters in the same namespace turn a warning collection into a visibility and a view model
 * into a group name string.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using ManagedCore;
using static ManagedCore.ScenarioSimulator;
using ManagedGui.MvvmFoundation;
using ManagedGui.Views;
using ManagedLocale;

namespace ManagedGui.ViewModels.Inverters
{
    /// <summary>
    /// Tree node for a single inverter, kept in sync with its model through the model's
    /// PropertyChanged event until UnregisterNotifications is called.
    /// </summary>
    public class PvInverterViewModel : HierarchicalItemViewModel
    {
        /// <summary>
        /// The wrapped model; it is set once in the constructor and is the source of every
        /// pass-through property below.
        /// </summary>
        private readonly PvInverter mPvInverter;
        /// <summary>
        /// Cached aggregate across the child DC connection view models, recomputed when a child
        /// reports a change.
        /// </summary>
        private bool mContainsModules;
        private bool mContainsStrings;
        private bool mEnableAutoString;
        /// <summary>
        /// Local copy of the module count; between an edit and the timer firing it can differ from
        /// the model's value.
        /// </summary>
        private int mNumberOfModulesPerString;
        private PvString.PvStringOrientation mPvStringOrientation;
        /// <summary>
        /// Pending debounce timer, or null before the first edit; its Tag holds the PvStringAction
        /// to run when it fires.
        /// </summary>
        private DispatcherTimer mSetValuesOnPvStringTreeItemActionTimer;
        private RelayCommand mInverterDetailsCommand;
        private RelayCommand mInverterPropertiesCommand;

        /// <summary>
        /// The model handler is attached before the children are built, so model changes raised
        /// during construction are already relayed.
        /// </summary>
        public PvInverterViewModel(PvInverter inverter, ScenarioController parentScenarioController)
            : base(null, parentScenarioController)
        {
            mPvInverter = inverter;
            mPvInverter.PropertyChanged += PvInverterPropertyChanged;
            InitializeChildItems(parentScenarioController);
            // This is read from the model through the field, so that construction does not queue
            // an orientation command.
            mPvStringOrientation = mPvInverter.PvStringOrientation;
            // Goes through the property rather than the field, so a notification for
            // EnableAutoString is raised during construction.
            EnableAutoString = false;
            // Set through the field because the property setter would start the debounce timer and
            // later send a command to the model.
            mNumberOfModulesPerString = mPvInverter.NumberOfModulesPerString;
        }

        /// <summary>
        /// The set of warnings/notifications/errors related to the entire site/system.
        /// </summary>
        public ObservableCollection<SystemWarningInfo> SystemWarningInfo => mPvInverter.SystemWarningInfo;

        /// <summary>
        /// Whether or not data should be assigned automatically
        /// </summary>
        public bool EnableAutoString
        {
            get => mEnableAutoString;
            set
            {
                // No equality check, so every assignment raises the notification, even when the
                // value is unchanged.
                mEnableAutoString = value;
                OnPropertyChanged(ControlProperties.Properties.EnableAutoString);
            }
        }

        /// <summary>
        /// The number of <see cref="PvModule"/> in each <see cref="PvString"/>.
        /// </summary>
        public int NumberOfModulesPerString
        {
            get => mNumberOfModulesPerString;
            set
            {
                // Every assignment restarts the one-second delay, even when the value matches the
                // current one; the model only gets the count when the timer fires.
                mNumberOfModulesPerString = value;
                InitializeActionTimer(PvStringAction.NumberOfModulesPerString);
            }
        }

        /// <summary>
        /// <see langword="true"/> if the <see cref="NumberOfModulesPerString"/> is a valid; otherwise, <see langword="false"/>.
        /// </summary>
        public bool NumberOfModulesPerStringValid => mPvInverter.NumberOfModulesPerStringValid;

        /// <summary>
        /// <see langword="true"/> if the user is allowed to edit the number of modules per string; otherwise, <see langword="false"/>.
        /// </summary>
        public bool AllowEditNumberOfModulesPerString => mPvInverter.AllowEditNumberOfModulesPerString;

        /// <summary>
        /// Returns the maximum number of modules per string
        /// </summary>
        public int MaxNumberOfModulesPerString => mPvInverter.MaxNumberOfModulesPerString;

        /// <summary>
        /// Returns the minimum number of modules per string
        /// </summary>
        public int MinNumberOfModulesPerString => mPvInverter.MinNumberOfModulesPerString;

        /// <summary>
        /// Returns the number of modules per string that would cause the <see cref="SystemWarning.TooLowModuleCount"/>
        /// </summary>
        /// <remarks>If this value is <see cref="int.MaxValue"/> no module count can cause a <see cref="SystemWarning.TooLowModuleCount"/></remarks>
        public int ErrorRangeMin => mPvInverter.ErrorRangeMin;

        /// <summary>
        /// Returns if the <see cref="ErrorRangeMin"/> is valid.
        /// </summary>
        public bool ErrorRangeMinIsValid()
        {
            // int.MaxValue is the marker meaning no module count can trigger TooLowModuleCount, so
            // any other value is a real threshold.
            return ErrorRangeMin != int.MaxValue;
        }

        /// <summary>
        /// Returns if the <see cref="ErrorRangeMax"/> is valid.
        /// </summary>
        public bool ErrorRangeMaxIsValid()
        {
            // int.MinValue is the marker for "no threshold", mirroring the MaxValue marker used
            // for ErrorRangeMin.
            return ErrorRangeMax != int.MinValue;
        }

        /// <summary>
        /// Returns the number of modules per string that would cause the warning: 'NominalVoltage higher than MppVoltage MaxV'.
        /// </summary>
        /// <remarks>If this value is <see cref="int.MinValue"/> no module count can trigger the warning</remarks>
        public int ErrorRangeMax => mPvInverter.ErrorRangeMax;

        /// <summary>
        /// Set when a <see cref="PvInverter"/>/Inverter is connected with a string
        /// </summary>
        public bool ContainsStrings
        {
            get => mContainsStrings;
            set
            {
                // Raising only on a real change matters because InitializeChildItems and the DC
                // connection handler may assign true several times in a row.
                if (value != mContainsStrings)
                {
                    mContainsStrings = value;
                    OnPropertyChanged(ControlProperties.Properties.ContainsStrings);
                }
            }
        }

        /// <summary>
        /// Set when a <see cref="PvInverter"/>/Inverter is connected with a module
        /// </summary>
        public bool ContainsModules
        {
            get => mContainsModules;
            set
            {
                if (value != mContainsModules)
                {
                    mContainsModules = value;
                    OnPropertyChanged(ControlProperties.Properties.ContainsModules);
                }
            }
        }

        /// <summary>
        /// The display text is built on every read, so the shown index follows the node's current
        /// position in the parent's list.
        /// </summary>
        public override string Name
        {
            get
            {
                // 1-based position found by reference. For example, if this is the third entry in
                // PvInverterViewModels, Index becomes 3. If it is not found, Index keeps its
                // previous value.
                var index = 1;
                foreach (var i in mParentScenarioController.PvInverterViewModels)
                {
                    if (i == this)
                    {
                        Index = index;
                        break;
                    }

                    index++;
                }
                // Both conditions must hold for the normal label; any other AC status or system
                // status selects the "not in simulation" text. The output text is passed either
                // way.
                if (mPvInverter.AcStatus == Status.Complete &&
                    mPvInverter.SystemStatus == SystemStatuses.PvSystemOk)
                {
                    return Locale.FormatString(ResourceUids.InverterIndexNameText, Index, mPvInverter.Name, AnnualAcOutput);
                }
                return Locale.FormatString(ResourceUids.InverterIndexNameNotInSimulationText, Index, mPvInverter.Name, AnnualAcOutput);
            }
            set
            {
                // Name is derived from the index, the model name and the output, so it cannot be
                // assigned.
                throw new NotSupportedException();
            }
        }

        public PvString.PvStringOrientation PvStringOrientation
        {
            get => mPvStringOrientation;
            set
            {
                // Only a real change schedules the timer, unlike NumberOfModulesPerString, which
                // reschedules on every assignment.
                if (mPvStringOrientation != value)
                {
                    mPvStringOrientation = value;
                    InitializeActionTimer(PvStringAction.PvStringOrientation);
                }
            }
        }

        public override bool IsSelected
        {
            get => mIsSelected;
            set
            {
                // The highlight and tree-node updates below run only on an actual change, so
                // re-setting the same value does not highlight or clear modules twice.
                if (value != mIsSelected)
                {
                    mIsSelected = value;
                    OnPropertyChanged(ControlProperties.Properties.IsSelected);

                    // Every string of the inverter is highlighted or cleared in the layout plane
                    // currently selected by the mounting model controller.
                    if (mIsSelected)
                    {
                        foreach (var pvString in this.PvInverter.GetAllPvStrings())
                        {
                            ParentScenarioController.MountingModelController.SelectedPvLayoutPlaneController.HighlightModulesInString(pvString);
                        }
                    }
                    else
                    {
                        foreach (var pvString in this.PvInverter.GetAllPvStrings())
                        {
                            ParentScenarioController.MountingModelController.SelectedPvLayoutPlaneController.ClearHighlightModules(pvString);
                        }
                    }

                    // On deselection the parent's selection is cleared only if it still points at
                    // this node, so a node selected in the meantime stays selected.
                    if (mIsSelected)
                    {
                        mParentScenarioController.SelectedTreeNode = this;
                    }
                    else if (ReferenceEquals(this, mParentScenarioController.SelectedTreeNode))
                    {
                        mParentScenarioController.SelectedTreeNode = null;
                    }
                }
            }
        }

        public InverterDefinition Definition => mPvInverter.Definition;

        public PvInverter PvInverter => mPvInverter;

        public string AnnualAcOutput
        {
            get
            {
                // Three outcomes: "not applicable" when AC calculation is incomplete, the
                // formatted number when the system is OK, otherwise "not in calculation".
                if (mPvInverter.AcStatus != Status.Complete)
                {
                    return Locale.LoadString(ResourceUids.NotApplicableTextId);
                }
                if (mPvInverter.SystemStatus == SystemStatuses.PvSystemOk)
                {
                    // The "N" format uses the current culture's group separators, with
                    // Constants.RoundingIntKW decimal places.
                    return mPvInverter.AnnualAcOutput.ToString($"N{Constants.RoundingIntKW}");
                }

                return Locale.LoadString(ResourceUids.NotInCalculation);
            }
        }

        public double Pac => mPvInverter.Pac;

        public string PacErrorMsg => mPvInverter.PacErrorMsg;

        public double Pdc => mPvInverter.Pdc;

        public string PdcErrorMsg => mPvInverter.PdcErrorMsg;

        public double Idc => mPvInverter.Idc;

        public string IdcErrorMsg => mPvInverter.IdcErrorMsg;

        public double VMax => mPvInverter.VMax;

        public string VMaxErrorMsg => mPvInverter.VMaxErrorMsg;

        public double VMin => mPvInverter.VMin;

        public string VMinErrorMsg => mPvInverter.VMinErrorMsg;

        public double VocMax => mPvInverter.VocMax;

        public string VocMaxErrorMsg => mPvInverter.VocMaxErrorMsg;

#region Commands

        /// <summary>
        /// The command is created on first access and then reused, so bindings always get the same
        /// instance.
        /// </summary>
        public ICommand InverterDetailsCommand
        {
            get
            {
                if (mInverterDetailsCommand == null)
                {
                    mInverterDetailsCommand = new RelayCommand(ExecuteInverterDetailsCommand, CanExecuteInverterDetailsCommand);
                }
                return mInverterDetailsCommand;
            }
        }

        /// <summary>
        /// Opens a non-modal window bound to this view model, so the caller returns at once.
        /// </summary>
        private void ExecuteInverterDetailsCommand()
        {
            InverterDetailsView _view = new InverterDetailsView() { DataContext = this };
            _view.Show();
        }

        /// <summary>
        /// Enabled only while InverterDetailsView.Instance is null.
        /// </summary>
        private bool CanExecuteInverterDetailsCommand()
        {
            return InverterDetailsView.Instance == null;
        }

        public ICommand InverterPropertiesCommand
        {
            get
            {
                if (mInverterPropertiesCommand == null)
                {
                    mInverterPropertiesCommand = new RelayCommand(ExecuteInverterPropertiesCommand, CanExecuteInverterPropertiesCommand);
                }
                return mInverterPropertiesCommand;
            }
        }

        /// <summary>
        /// ShowDialog is modal, so this call blocks until the properties window is closed.
        /// </summary>
        private void ExecuteInverterPropertiesCommand()
        {
            InverterPropertiesView _view = new InverterPropertiesView() { DataContext = this };
            _view.ShowDialog();
        }

        private bool CanExecuteInverterPropertiesCommand()
        {
            // The properties command is always enabled.
            return true;
        }
#endregion

        /// <summary>
        /// Collects the grandchildren of this node, one level below the DC connection children. A
        /// grandchild that is not a PvStringViewModel is added as null rather than skipped. A new
        /// list is built on each read.
        /// </summary>
        public List<PvStringViewModel> PvStringViewModels
        {
            get
            {
                var _strings = new List<PvStringViewModel>();
                foreach (var _node in Children)
                {
                    foreach (var _child in _node.Children)
                    {
                        _strings.Add(_child as PvStringViewModel);
                    }
                }
                return _strings;
            }
        }

        /// <summary>
        /// Walks three levels of Children and adds each third-level node. Any node that is not a
        /// PvModuleViewModel becomes a null entry.
        /// </summary>
        public List<PvModuleViewModel> PvModuleViewModels
        {
            get
            {
                var _modules = new List<PvModuleViewModel>();
                foreach (var _dcConnectionNode in Children)
                {
                    foreach (var _stringUnitNode in _dcConnectionNode.Children)
                    {
                        foreach (var _pvStringNode in _stringUnitNode.Children)
                        {
                            _modules.Add(_pvStringNode as PvModuleViewModel);
                        }
                    }
                }
                return _modules;
            }
        }

        /// <summary>
        /// Tick handler of the debounce timer; it runs on the dispatcher thread.
        /// </summary>
        private void OnModuleStringTimedAction(object sender, EventArgs e)
        {
            Logger.WriteLine("OnModuleStringTimedAction");
            // Stopped first so the timer fires only once per scheduled edit.
            mSetValuesOnPvStringTreeItemActionTimer.Stop();
            // The Tag was set in InitializeActionTimer; it picks which command type is built. Both
            // commands receive the current count and orientation.
            var _pvStringTreeItemViewModelAction = (PvStringAction)mSetValuesOnPvStringTreeItemActionTimer.Tag;
            switch (_pvStringTreeItemViewModelAction)
            {
                case PvStringAction.NumberOfModulesPerString:
                    DoCommand.Invoke(new AutoAssignPvStringNumberOfModulesPerStringCommand(mNumberOfModulesPerString, this.PvStringOrientation, this.mPvInverter,
                        this.ParentScenarioController));
                    break;
                case PvStringAction.PvStringOrientation:
                    DoCommand.Invoke(new AutoAssignPvStringOrientationCommand(mNumberOfModulesPerString, this.PvStringOrientation, this.mPvInverter,
                        this.ParentScenarioController));
                    break;
                default:
                    // Reached only if the Tag holds a value outside the two enum members.
                    throw new ArgumentOutOfRangeException();
            }

            Logger.WriteLine("OnModuleStringTimedActionEnd");
        }

        /// <summary>
        /// Stopping and replacing the previous timer merges a burst of edits into one command. For
        /// example, a count edit at 0 s and an orientation edit at 0.5 s lead to a single
        /// orientation command at 1.5 s, carrying both new values.
        /// </summary>
        private void InitializeActionTimer(PvStringAction pvStringAction)
        {
            mSetValuesOnPvStringTreeItemActionTimer?.Stop();

            // A new timer is created on each call; the old one stays stopped and does not fire.
            mSetValuesOnPvStringTreeItemActionTimer = new DispatcherTimer {Interval = TimeSpan.FromSeconds(1)};
            mSetValuesOnPvStringTreeItemActionTimer.Tick += OnModuleStringTimedAction;
            mSetValuesOnPvStringTreeItemActionTimer.Tag = pvStringAction;
            mSetValuesOnPvStringTreeItemActionTimer.Start();
        }

        /// <summary>
        /// Maps model property names to this view model's notification names. Each branch returns
        /// after its match, and unknown names are ignored.
        /// </summary>
        private void PvInverterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PvInverter.Properties.Name)
            {
                // IndexAndName is raised with Name because both texts contain the model name.
                OnPropertyChanged(ControlProperties.Properties.Name);
                OnPropertyChanged(ControlProperties.Properties.IndexAndName);
                return;
            }

            // Name is raised too, because the Name text contains the annual output.
            if (e.PropertyName == PvInverter.Properties.AnnualAcOutput)
            {
                this.OnPropertyChanged(ControlProperties.Properties.AnnualAcOutput);
                this.OnPropertyChanged(ControlProperties.Properties.Name);
                return;
            }

            if (e.PropertyName == PvInverter.Properties.DcBalancingPercentage)
            {
                this.OnPropertyChanged(ControlProperties.Properties.DcPowerSourcingError);
                return;
            }

            if (e.PropertyName == PvInverter.Properties.NumberOfModulesPerStringValid)
            {
                this.OnPropertyChanged(ControlProperties.Properties.NumberOfModulesPerStringValid);
                return;
            }

            if (e.PropertyName == PvInverter.Properties.MinNumberOfModulesPerString)
            {
                this.OnPropertyChanged(ControlProperties.Properties.MinNumberOfModulesPerString);
                return;
            }

            if (e.PropertyName == PvInverter.Properties.MaxNumberOfModulesPerString)
            {
                this.OnPropertyChanged(ControlProperties.Properties.MaxNumberOfModulesPerString);
                return;
            }

            if (e.PropertyName == PvInverter.Properties.ErrorRangeMin)
            {
                this.OnPropertyChanged(ControlProperties.Properties.ErrorRangeMin);
                return;
            }

            if (e.PropertyName == PvInverter.Properties.ErrorRangeMax)
            {
                this.OnPropertyChanged(ControlProperties.Properties.ErrorRangeMax);
                return;
            }

            if (e.PropertyName == PvInverter.Properties.AllowEditNumberOfModulesPerString)
            {
                OnPropertyChanged(ControlProperties.Properties.AllowEditNumberOfModulesPerString);
                return;
            }

            if (e.PropertyName == PvInverter.Properties.NumberOfModulesPerString)
            {
                // The field is overwritten from the model before notifying, so bindings show the
                // model's value and no timer is started.
                mNumberOfModulesPerString = mPvInverter.NumberOfModulesPerString;
                OnPropertyChanged(ControlProperties.Properties.NumberOfModulesPerString);
                return;
            }


            if (e.PropertyName == PvInverter.Properties.PvStringOrientation)
            {
                // Like the module count, the model's orientation is copied into the field without
                // going through the debounce path.
                mPvStringOrientation = mPvInverter.PvStringOrientation;
                OnPropertyChanged(ControlProperties.Properties.PvStringOrientation);
                return;
            }


            // AC status decides both the output text and which name template is used, so both are
            // refreshed.
            if (e.PropertyName == PvInverter.Properties.AcStatus)
            {
                OnPropertyChanged(ControlProperties.Properties.AnnualAcOutput);
                OnPropertyChanged(ControlProperties.Properties.Name);
                return;
            }


            if (e.PropertyName == PvInverter.Properties.Definition)
            {
                OnPropertyChanged(ControlProperties.Properties.Definition);
                return;
            }

            if (e.PropertyName == PvInverter.Properties.IsEnabled)
            {
                // The model's IsEnabled is exposed under the Enable notification name.
                OnPropertyChanged(ControlProperties.Properties.Enable);
                return;
            }

            if (e.PropertyName == PvInverter.Properties.VocMax)
            {
                OnPropertyChanged(ControlProperties.Properties.VocMax);
                return;
            }

            if (e.PropertyName == PvInverter.Properties.VocMaxErrorMsg)
            {
                OnPropertyChanged(ControlProperties.Properties.VocMaxErrorMsg);
                return;
            }

            if (e.PropertyName == PvInverter.Properties.VMax)
            {
                OnPropertyChanged(ControlProperties.Properties.VMax);
                return;
            }

            if (e.PropertyName == PvInverter.Properties.VMaxErrorMsg)
            {
                OnPropertyChanged(ControlProperties.Properties.VMaxErrorMsg);
                return;
            }

            if (e.PropertyName == PvInverter.Properties.Pac)
            {
                OnPropertyChanged(ControlProperties.Properties.Pac);
                return;
            }

            if (e.PropertyName == PvInverter.Properties.PacErrorMsg)
            {
                OnPropertyChanged(ControlProperties.Properties.PacErrorMsg);
                return;
            }

            if (e.PropertyName == PvInverter.Properties.Pdc)
            {
                OnPropertyChanged(ControlProperties.Properties.Pdc);
                return;
            }

            if (e.PropertyName == PvInverter.Properties.PdcErrorMsg)
            {
                OnPropertyChanged(ControlProperties.Properties.PdcErrorMsg);
                return;
            }

            if (e.PropertyName == PvInverter.Properties.Idc)
            {
                OnPropertyChanged(ControlProperties.Properties.Idc);
                return;
            }

            if (e.PropertyName == PvInverter.Properties.IdcErrorMsg)
            {
                OnPropertyChanged(ControlProperties.Properties.IdcErrorMsg);
                return;
            }

            if (e.PropertyName == PvInverter.Properties.VMin)
            {
                OnPropertyChanged(ControlProperties.Properties.VMin);
                return;
            }

            if (e.PropertyName == PvInverter.Properties.VMinErrorMsg)
            {
                OnPropertyChanged(ControlProperties.Properties.VMinErrorMsg);
            }
        }

        /// <summary>
        /// Existing children are unregistered before Clear so their model handlers do not keep
        /// firing. Then one view model is built per DC connection of the model.
        /// </summary>
        private void InitializeChildItems(ScenarioController scenarioController)
        {
            foreach (HierarchicalItemViewModel _child in Children)
            {
                _child.UnregisterNotifications();
            }

            Children.Clear();
            foreach (var _connection in mPvInverter.PvInverterDcConnections)
            {
                var _viewModel = new PvInverterDcConnectionViewModel(_connection, this, scenarioController);
                _viewModel.PropertyChanged += PvInverterDcConnectionVMOnPropertyChanged;
                Children.Add(_viewModel);
                // The flags are only ever set to true here, so a false value left from an earlier
                // state is not reset by this method.
                if (_viewModel.ContainsModules)
                {
                    ContainsModules = true;
                }

                if (_viewModel.ContainsStrings)
                {
                    ContainsStrings = true;
                }
            }
        }

        /// <summary>
        /// Recomputes an aggregate flag whenever a child reports a change. The flag is true if any
        /// DC connection has it, otherwise false.
        /// </summary>
        private void PvInverterDcConnectionVMOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == ControlProperties.Properties.ContainsModules)
            {
                // Stays true only if no connection has modules. For example, with two connections
                // where only the second has modules, the flag ends true.
                var _isSet = true;
                foreach (var _dcConnection in Children.OfType<PvInverterDcConnectionViewModel>())
                {
                    if (_dcConnection.ContainsModules)
                    {
                        ContainsModules = true;
                        _isSet = false;
                    }
                }

                if (_isSet)
                {
                    ContainsModules = false;
                }
            }
            else if (e.PropertyName == ControlProperties.Properties.ContainsStrings)
            {
                // Same rule as for modules: false only when no DC connection contains strings.
                var _isSet = true;
                foreach (var _dcConnection in Children.OfType<PvInverterDcConnectionViewModel>())
                {
                    if (_dcConnection.ContainsStrings)
                    {
                        ContainsStrings = true;
                        _isSet = false;
                    }
                }

                if (_isSet)
                {
                    ContainsStrings = false;
                }
            }
        }

        /// <summary>
        /// Detaches from the model and then recurses into the children, so the whole subtree stops
        /// listening.
        /// </summary>
        public override void UnregisterNotifications()
        {
            mPvInverter.PropertyChanged -= PvInverterPropertyChanged;

            foreach (HierarchicalItemViewModel _child in Children)
            {
                _child.UnregisterNotifications();
            }
        }

        /// <summary>
        /// Value stored in the timer's Tag to tell the tick handler which command to build.
        /// </summary>
        private enum PvStringAction
        {
            NumberOfModulesPerString,
            PvStringOrientation
        }
    }

    /// <summary>
    /// Shows an indicator only when the collection holds a warning outside the six structural count
    /// warnings listed below.
    /// </summary>
    [ValueConversion(sourceType : typeof(ObservableCollection<SystemWarningInfo>), targetType : typeof(Visibility))]
    public class SystemDataValidityToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Both null and an empty collection give Hidden.
            if (value == null)
            {
                return Visibility.Hidden;
            }
            // The cast throws InvalidCastException if the bound value is of any other type.
            var _causes = (ObservableCollection<SystemWarningInfo>) value;
            var _isVisible = false;
            foreach (var _cause in _causes)
            {
                // A single warning outside these six is enough. For example, a collection with
                // only TooLowModuleCount stays Hidden; adding any other warning kind makes it
                // Visible.
                if (_cause.Error != SystemWarning.TooManyModulesOnSameString && _cause.Error != SystemWarning.TooManyStringsOnSameDcConnection &&
                    _cause.Error != SystemWarning.TooManyDcConnectionsOnSameInverter &&
                    _cause.Error != SystemWarning.TooFewStringsOnDcConnection && _cause.Error != SystemWarning.TooFewDcConnectionsOnInverter &&
                    _cause.Error != SystemWarning.TooLowModuleCount)
                {
                    _isVisible = true;
                }
            }
            return _isVisible ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// One-way converter; conversion back always yields null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Gives each inverter view model its own group name string, so controls grouped by that name
    /// are separated per inverter.
    /// </summary>
    [ValueConversion(sourceType : typeof(PvInverterViewModel), targetType : typeof(string))]
    public class PvInverterViewModelToGroupNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }
            var _inverterVM = (PvInverterViewModel) value;
            // The name is the decimal text of GetHashCode, so two view models with equal hash
            // codes would share a group name.
            return _inverterVM.GetHashCode().ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}

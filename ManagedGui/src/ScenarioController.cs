/*
 * Wraps one Scenario model for the GUI: it mirrors the model's inverters as PvInverterViewModels,
 * relays the model's property changes as its own notifications, and holds view settings such as
 * rulers, snapping, module spacing and no-module-zone size. Renaming and changing the module or
 * inverter go through DoCommand, so they can be undone; a module change that pushes the modules'
 * combined bounding box off the layout plane is undone at once. The constructor subscribes to the
 * scenario, the Units singleton and the inverter collection, and Dispose releases the scenario,
 * the results controller and the mounting model controller. It also writes a CSV report with a
 * summary block and an hourly AC output table, one row per calendar day.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Input;
using ManagedCore;
using ManagedGui.MvvmFoundation;
using ManagedGui.ViewModels.Inverters;
using ManagedGui.Views;
using ManagedLocale;
using System.Diagnostics;
using PvDesignerLogging;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using ManagedGui.ViewModels;
using System.Windows.Controls;
using System.Windows.Shapes;
using SunYear;
namespace ManagedGui
{
	/// <summary>
	/// A scenario controller contains a logic container for setting up and running simulations
	/// </summary>
	public partial class ScenarioController : PropertyChangeNotifier<ScenarioController>
	{
        /// <summary>
        /// Backing field of HorizontalSpacing; the constructor sets it to 0.2 through the property
        /// so bindings are notified.
        /// </summary>
        private double mHorizontalSpacing;

        /// <summary>
        /// Spacing read by the horizontal distribute command in the commands part of this class;
        /// the constructor leaves it at 0.
        /// </summary>
        private double mHorizontalSpreadSpacing;

        private double mVerticalSpacing;

        private double mVerticalSpreadSpacing;

        /// <summary>
        /// Built by the factory from the scenario's mounting model. It must exist before
        /// PvInverterViewModels is first assigned, because that setter hooks one of its handlers.
        /// It is disposed together with this controller.
        /// </summary>
        private MountingModelController mMountingModelController;

        private ScenarioManagerController mParentScenarioManagerController;

        /// <summary>
        /// Starts as an empty collection, so the first run of the PvInverterViewModels setter walks
        /// an empty list and removes handlers that were never added, which does nothing.
        /// </summary>
        private ObservableCollection<PvInverterViewModel> mPvInverterViewModels = new ObservableCollection<PvInverterViewModel>();

        private PvModule.PvModuleOrientation mPvModuleOrientation;

        /// <summary>
        /// Results controller for this scenario; Units_PropertyChanged forwards unit changes to it,
        /// and the CSV export reads its hourly AC output.
        /// </summary>
        private ScenarioSimulatorController mResults;

        private Scenario mScenario;

        private HierarchicalItemViewModel mSelectedTreeNode;

        /// <summary>
        /// Rulers, snapping, string, input and inverter indices start on; distances, angles and
        /// grid lines start off.
        /// </summary>
        private bool mShowRulers = true;

        private bool mEnableSnapping = true;

        private bool mShowDistances;

        private bool mShowAngles;

        private bool mShowGridLines;

        private NoModuleZoneType mNoModuleZoneType;

        private double mNoModuleZoneWidth;

        private double mNoModuleZoneHeight;

		/// <summary>
		/// Creates a new ScenarioController with the specified model
		/// </summary>
        /// <param name="smc">Parent ScenarioManagerController</param>
        /// <param name="s">Scenario model</param>
		public ScenarioController(ScenarioManagerController smc, Scenario s)
		{
			mScenario = s;

			mParentScenarioManagerController = smc; 

            // Subscribed first, so later Name, ModuleDefinition, InverterDefinition and
            // PvInverters changes on the model are relayed as ScenarioName, Module, Inverter and
            // rebuilt view models.
            mScenario.PropertyChanged += Scenario_PropertyChanged;
            mResults = new ScenarioSimulatorController(this);
            // Created before PvInverterViewModels is assigned below, because that setter
            // subscribes MountingModelController.OnInverterViewModelCollectionChanged.
            mMountingModelController = MountingModelControllerFactory.CreateController(s.MountingModel, this);

			// Removing before adding leaves exactly one subscription even if the handler is
			// already attached; Scenario_PropertyChanged uses the same pair when the model reports
			// a new PvInverters collection.
			mScenario.PvInverters.CollectionChanged -= PvInverters_CollectionChanged;
            mScenario.PvInverters.CollectionChanged += PvInverters_CollectionChanged;

			// The view models go into a separate collection that is assigned in one step, so the
			// setter hooks its handlers once and raises a single notification rather than one
			// change per inverter.
			ObservableCollection<PvInverterViewModel> pivms = new ObservableCollection<PvInverterViewModel>();

            foreach (PvInverter pi in mScenario.PvInverters)
            {
                PvInverterViewModel pivm = new PvInverterViewModel(pi, this);

				pivms.Add(pivm);
            }

			PvInverterViewModels = pivms;

			// Unhooked again in Dispose; the singleton would otherwise keep this controller
			// reachable.
			Units.Instance.PropertyChanged += Units_PropertyChanged;

            // Defaults are applied through the property setters, so every bound view receives a
            // change notification: landscape modules, rectangular no-module zones, 0.2 spacing in
            // both directions and a 1 by 1 zone.
            PvModuleOrientation = PvModule.PvModuleOrientation.Landscape;
            NoModuleZoneType = NoModuleZoneType.Rectangle;
            HorizontalSpacing = 0.2;
            VerticalSpacing = 0.2;
            NoModuleZoneWidth = 1;
            NoModuleZoneHeight = 1;
        }

        #region Json

        public double VerticalSpreadSpacing
        {
            get
            {
                return mVerticalSpreadSpacing;
            }
            set
            {
                // The notification is raised only when the value actually changes.
                if (mVerticalSpreadSpacing != value)
                {
                    mVerticalSpreadSpacing = value;

                    Notify(x => x.VerticalSpreadSpacing);
                }
            }
        }

        public double VerticalSpreadSpacingNoExecute
        {
            // Write-only twin of VerticalSpreadSpacing: it stores and notifies even when the value
            // is unchanged, so bindings refresh; reads go through VerticalSpreadSpacing.
            set
            {
                mVerticalSpreadSpacing = value;
                Notify(x => x.VerticalSpreadSpacing);
            }
        }

        public double HorizontalSpreadSpacing
        {
            get
            {
                return mHorizontalSpreadSpacing;
            }
            set
            {
                if (mHorizontalSpreadSpacing != value)
                {
                    mHorizontalSpreadSpacing = value;

                    Notify(x => x.HorizontalSpreadSpacing);
                }
            }
        }

        public double HorizontalSpreadSpacingNoExecute
        {
            // Write-only twin of HorizontalSpreadSpacing that always notifies, unlike the
            // equality-checked setter above.
            set
            {
                mHorizontalSpreadSpacing = value;
                Notify(x => x.HorizontalSpreadSpacing);
            }
        }

        #endregion Json


        #region view

        public bool ShowRulers
        {
            get
            {
                return mShowRulers;
            }
            set
            {
                mShowRulers = value;
                Notify(x => x.ShowRulers);
            }
        }

        public bool EnableSnapping
        {
            get
            {
                return mEnableSnapping;
            }
            set
            {
                mEnableSnapping = value;
                Notify(x => x.EnableSnapping);
            }
        }

        public bool ShowDistances
        {
            get
            {
                return mShowDistances;
            }
            set
            {
                mShowDistances = value;
                Notify(x => x.ShowDistances);
            }
        }

        public bool ShowAngles
        {
            get
            {
                return mShowAngles;
            }
            set
            {
                mShowAngles = value;
                Notify(x => x.ShowAngles);
            }
        }

        public bool ShowGridLines
        {
            get
            {
                return mShowGridLines;
            }
            set
            {
                mShowGridLines = value;
                Notify(x => x.ShowGridLines);
            }
        }

        #endregion view

        /// <summary>
        /// Compares the global active scenario with this model by reference. Nothing raises its
        /// notification here except NotifyIsActiveChanged, which must be called whenever the active
        /// scenario switches.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return GuiRootViewModel.Instance.ActiveScenario == Scenario;
            }
        }

		public HierarchicalItemViewModel SelectedTreeNode
		{
			get
			{
				return mSelectedTreeNode;
			}
			// Besides storing the node, this points the single inverter details view at the
			// inverter that owns the selection: an inverter node itself, the parent of a DC
			// connection node, or the grandparent of a string node. A null selection clears the
			// view. Every lookup checks that the view instance exists first.
			set
			{
				mSelectedTreeNode = value;

                Notify(x => x.SelectedTreeNode);

                if (mSelectedTreeNode == null)
                {
                    if (InverterDetailsView.Instance != null)
                    { InverterDetailsView.Instance.DataContext = null; }
                }

                if (mSelectedTreeNode is PvInverterDcConnectionViewModel)
                {
                    PvInverterDcConnectionViewModel pivm = (mSelectedTreeNode as PvInverterDcConnectionViewModel);
                    if (InverterDetailsView.Instance != null)
                    {
                        InverterDetailsView.Instance.DataContext = (pivm.Parent as PvInverterViewModel);
                    }
                }

                if (mSelectedTreeNode is PvInverterViewModel)
                {
 
                    if (InverterDetailsView.Instance != null)
                    {
                        // Reassigned only when the view shows something else, which avoids
                        // resetting the DataContext for the inverter it already shows.
                        if ((InverterDetailsView.Instance.DataContext == null) || ((InverterDetailsView.Instance != null) && (InverterDetailsView.Instance.DataContext != mSelectedTreeNode)))
                        {
                            InverterDetailsView.Instance.DataContext = mSelectedTreeNode;
                        }
                      
                    }
                }

                if (mSelectedTreeNode is PvStringViewModel)
                {
                    if (InverterDetailsView.Instance != null)
                    {
                        InverterDetailsView.Instance.DataContext = ((mSelectedTreeNode as PvStringViewModel).Parent as PvInverterDcConnectionViewModel).Parent as PvInverterViewModel;
                    }
                }
				else if(MountingModelController.SelectedPvLayoutPlaneController.AddModuleToolBtnActive)
                {
                    MountingModelController.SelectedPvLayoutPlaneController.AddModuleToolBtnActive = false;
                }


			}
		}


    
        private bool mShowStringIndex = true;
		/// <summary>
		/// Gets or sets whether string indices are shown
		/// </summary>
        public bool ShowStringIndex
        {
            get
            {
                return mShowStringIndex;
            }
            set
            {
                mShowStringIndex = value;
                Notify(x => x.ShowStringIndex);
            }
        }

		/// <summary>
		/// Property for PvModuleViewModels
		/// </summary>
		public List<PvModuleViewModel> PvModuleViewModels
		{
			// Builds a new list on every read by concatenating each inverter's module view models
			// in inverter order; changes to the returned list do not reach the inverters.
			get
			{
				List<PvModuleViewModel> list = new List<PvModuleViewModel>();
				foreach (PvInverterViewModel pivm in PvInverterViewModels)
				{
					list.AddRange(pivm.PvModuleViewModels);
				}
				return list;
			}
		}

		/// <summary>
		/// Gets or sets whether input indices are shown
		/// </summary>
        private bool mShowInputIndex = true;

        public bool ShowInputIndex
        {
            get
            {
                return mShowInputIndex;
            }
            set
            {
                mShowInputIndex = value;
                Notify(x => x.ShowInputIndex);
            }
        }

		/// <summary>
		/// Gets or sets whether inverter indices are shown
		/// </summary>
        private bool mShowInverterIndex = true;
        public bool ShowInverterIndex
        {
            get
            {
                return mShowInverterIndex;
            }
            set
            {
                mShowInverterIndex = value;
                Notify(x => x.ShowInverterIndex);

            }
        }

		/// <summary>
		/// Gets the underlying model for the scenario
		/// </summary> 
		public Scenario Scenario
		{
			get
			{
				return mScenario;
			}
		}

		/// <summary>
		/// Gets the ScenarioManagerController for this scenario
		/// </summary>
		public ScenarioManagerController ParentScenarioManagerController
		{
			get
			{
				return mParentScenarioManagerController;
			}
		}

		/// <summary>
		/// Gets or sets the name of this scenario
		/// </summary>
		public string ScenarioName
		{
			get
			{
				return mScenario.Name;
			}
			// Renames through an undoable command only when the name differs. The ScenarioName
			// notification comes from Scenario_PropertyChanged once the model reports its Name
			// change.
			set
			{
				if (mScenario.Name != value)
				{
                    DoCommand.Invoke(new RenameScenarioCommand(mScenario, value));
				}
			}
		}

		/// <summary>
		/// Gets or sets the Module PvModule of this scenario
		/// </summary>
		public ModuleDefinition Module
		{
			get
			{
                return mScenario.ModuleDefinition;
			}
			// Applies the module through an undoable command, then unions the bounding rectangles
			// of every module of every inverter. If the box leaves the plane (X and width against
			// LayoutPlaneLength.X, Y and height against LayoutPlaneLength.Z), the change is
			// undone. For example, with a plane 10 long and a box at X 8 with width 2.5, the right
			// edge is 10.5, which is more than 10, so the change is rejected. With no modules the
			// box stays a zero rectangle at the origin and passes.
			set
			{

                DoCommand.Invoke(new ChangeScenarioModuleCommand(mScenario, value));
				Rect r = new Rect();
				for (int i = 0; i < mScenario.PvInverters.Count; i++)
				{
					List<PvModule> list = mScenario.PvInverters[i].GetPvModules();
					for (int j = 0; j < list.Count; j++)
					{
						Rect r1 = list[j].GetBoundingRect();
						// The very first module seeds the box, and every later module is unioned
						// into it.
						if (i == 0 && j == 0)
						{
							r = r1;
						}
						else
						{
							r.Union(r1);
						}
					}
				}
				if (r.X < 0 || r.Y < 0 || r.X + r.Width > MountingModelController.LayoutPlaneLength.X || r.Y + r.Height > MountingModelController.LayoutPlaneLength.Z)
				{
                    MessageBox.Show(Locale.LoadString("New module is too large! Some modules fall outside of the mounting model"), Locale.LoadString("Module Change"), MessageBox.MessageBoxIcon.Error);
					// Reverts the ChangeScenarioModuleCommand invoked above. Clearing the redo
					// stack keeps the rejected module from coming back through redo.
					DoCommand.UndoLastCommand();
					DoCommand.ClearRedoStack();
				}
			}
		}

		/// <summary>
		/// Gets or sets the Module InverterDefinition of this scenario
		/// </summary>
		public InverterDefinition Inverter
		{
			get
			{
				return mScenario.InverterDefinition;
			}
			set
			{
                // Unlike Module, an inverter change gets no size check after the command.
                DoCommand.Invoke(new ChangeScenarioInverterCommand(mScenario, value));
			}
		}
		/// <summary>
		/// Gets the results controller containing the simulation results of this module
		/// </summary>
		public ScenarioSimulatorController ScenarioResults
		{
			get
			{
				return mResults;
			}
		}

		/// <summary>
		/// Gets or sets the PvInverterViewModels
		/// </summary>
		public ObservableCollection<PvInverterViewModel> PvInverterViewModels
		{
			get
			{
				return mPvInverterViewModels;
			}
			// Detaches the old collection's view models and handlers before the swap, so replaced
			// view models stop reacting and both collection handlers follow only the new
			// collection. Each assignment raises one PvInverterViewModels notification.
			private set
			{
				if (mPvInverterViewModels != null)
				{
					foreach (PvInverterViewModel pivm in mPvInverterViewModels)
					{
						pivm.UnregisterNotifications();
					}
					mPvInverterViewModels.CollectionChanged -= MountingModelController.OnInverterViewModelCollectionChanged;
                    mPvInverterViewModels.CollectionChanged -= PvInverterViewModels_CollectionChanged;
				}

				mPvInverterViewModels = value;
				mPvInverterViewModels.CollectionChanged += MountingModelController.OnInverterViewModelCollectionChanged;
                mPvInverterViewModels.CollectionChanged += PvInverterViewModels_CollectionChanged;
				Notify(x => x.PvInverterViewModels);
            }
		}

        /// <summary>
        /// Gets the mounting model controller of this scenario
        /// </summary>
        public MountingModelController MountingModelController
        {
            get
            {
                return mMountingModelController;
            }
        }

        public double VerticalSpacing
        {
            get
            {
                return mVerticalSpacing;
            }
            set
            {
                mVerticalSpacing = value;
                Notify(x => x.VerticalSpacing);
            }
        }

        public double HorizontalSpacing
        {
            get
            {
                return mHorizontalSpacing;
            }
            set
            {
                mHorizontalSpacing = value;
                Notify(x => x.HorizontalSpacing);
            }
        }

        public PvModule.PvModuleOrientation PvModuleOrientation
        {
            get
            {
                return mPvModuleOrientation;
            }
            set
            {
                mPvModuleOrientation = value;
                Notify(x => x.PvModuleOrientation);
            }
        }

        public NoModuleZoneType NoModuleZoneType
        {
            get
            {
                return mNoModuleZoneType;
            }
            set
            {
                mNoModuleZoneType = value;
                Notify(x => x.NoModuleZoneType);
            }
        }

        public double NoModuleZoneWidth
        {
            get
            {
                return mNoModuleZoneWidth;
            }
            set
            {
                mNoModuleZoneWidth = value;
                Notify(x => x.NoModuleZoneWidth);
            }
        }

        public double NoModuleZoneHeight
        {
            get
            {
                return mNoModuleZoneHeight;
            }
            set
            {
                mNoModuleZoneHeight = value;
                Notify(x => x.NoModuleZoneHeight);
            }
        }


        /// <summary>
        /// Any change to the collection, whatever its action, makes every inverter view model
        /// re-raise its name notification, not only the added or removed ones.
        /// </summary>
        private void PvInverterViewModels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (PvInverterViewModel item in PvInverterViewModels)
            {
                item.NotifyNameChanged();
            } 
        }
		protected override void Dispose(bool disposing)
		{
			// The IsDisposed guard makes repeated calls do nothing. Model, results and mounting
			// controller are disposed only on explicit disposal, and the base class runs in both
			// paths.
			if (!IsDisposed)
			{
				if (disposing)
				{
					mScenario.Dispose();
					mScenario = null;
					mParentScenarioManagerController = null;
					mResults.Dispose();
					mResults = null;

                    mMountingModelController.Dispose();
                    mMountingModelController = null;

					// Pairs with the subscription made in the constructor.
					Units.Instance.PropertyChanged -= Units_PropertyChanged;
				}
				base.Dispose(disposing);
			}
		}

		#region Interface methods

		/// <summary>
		/// Notifies that the IsActive property has changed
		/// </summary>
		public void NotifyIsActiveChanged()
		{
			// Call this whenever the active scenario changes; IsActive is computed and has no
			// setter that could notify.
			Notify(x => x.IsActive);
		}

		#endregion Interface methods

		/// <summary>
		/// Units changed
		/// </summary>
		/// <param name="sender">Parameter not used</param>
		/// <param name="e">Parameter not used</param>
		private void Units_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Unit changes reach the results controller only through this forwarder.
			mResults.UnitsChanged();
		}

		/// <summary>
		/// Serializes all data
		/// </summary>
		public void Serialize()
		{
            mScenario.Serialize();
		}

		/// <summary>
		/// Gets the filename used by this scenario for serialization
		/// </summary>
		/// <returns>Filename</returns>
		public string GetSerializeFilename()
		{
			return mScenario.GetSerializeFilename();
		}

		/// <summary>
		/// Sets the PV module or inverter
		/// </summary>
		/// <param name="e">PV module or inverter</param>
		public void SetEquipment(Equipment e)
		{
			// Dispatches on the runtime type through the Module and Inverter setters, so the
			// undoable command and, for modules, the bounds check both apply. Any other Equipment
			// type is ignored.
			if (e is ModuleDefinition)
			{
				Module = e as ModuleDefinition;
			}
			else if (e is InverterDefinition)
			{
				Inverter = e as InverterDefinition;
			}
		}

        /// <summary>
        /// Writes the CSV in two parts. First a summary block: project name, latitude, longitude,
        /// magnetic declination, skyline shading count and module, then for each inverter its type,
        /// derate factor and one line per string, and finally the time zone. Second an hourly table
        /// with one column per hour and a row for each calendar day. The file is created or
        /// overwritten; the finally block closes it even when a step throws, and the exception
        /// still reaches the caller.
        /// </summary>
        public void PerformExportCsvFile(string fileName)
        {
            FileStream fileStream = null;
            // Logging happens before the file is opened, so an export whose write then fails has
            // already been logged.
            PvDesignerUsageLogging.LogDesignCsvExport(ScenarioName, Scenario.CreationTime, Scenario.DesignGuid, Module,
                this.PvInverterViewModels, Scenario.ParentScenarioManager.ParentSession);

            string COLUMN_KEY = Locale.LoadString("Key");
            string VALUE_VALUE = Locale.FormatString("{0}1", "Value");

            try
            {
                fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write);

                string summaryInfo = VALUE_VALUE + "\r\n";

                string header1 = Locale.LoadString("Project Name") + ", " + ScenarioName + "\r\n";
                // Site data comes from casting the parent session to its concrete session type; an
                // exception from the cast reaches the caller like any other failure.
                string header2 = Locale.LoadString("Latitude") + ", " + ((BelroVel.MgSession)Scenario.ParentScenarioManager.ParentSession).Latitude + ((char)176) + "\r\n";
                string header3 = Locale.LoadString("Longitude") + ", " + ((BelroVel.MgSession)Scenario.ParentScenarioManager.ParentSession).Longitude + ((char)176) + "\r\n";
                string header4 = Locale.LoadString("Mag Dec") + ", " + ((BelroVel.MgSession)Scenario.ParentScenarioManager.ParentSession).MagDec + "\r\n";
                string header5 = Locale.LoadString("Skyline Shadings") + ", " + ((BelroVel.MgSession)Scenario.ParentScenarioManager.ParentSession).GetSkylineFileNames().Count + "\r\n";



                string moduleManufacturer = Module.Manufacturer;

                // The placeholder manufacturer name used for arbitrary equipment is matched
                // without regard to case and replaced by a localized label; the same check is
                // applied to each inverter below.
                if (string.Compare(moduleManufacturer, Equipment.ARBITRARY_OPTION_NAME, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    moduleManufacturer = Locale.LoadString("Arbitrary");
                }

                string moduleInfo = Locale.LoadString("Module") + ", " + moduleManufacturer + " " + Module.Model + "\r\n";
                string blankLine = Locale.LoadString("Dimensions") + ",,,,,,\r\n";


                summaryInfo = summaryInfo + header1 + header2 + header3 + header4 + header5 + moduleInfo + blankLine;

                foreach (PvInverterViewModel pivm in PvInverterViewModels)
                {
                    string invInfo1 = ", ";

                    string invManufacturer = pivm.PvInverter.Definition.Manufacturer;

                    if (string.Compare(invManufacturer, Equipment.ARBITRARY_OPTION_NAME, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        invManufacturer = Locale.LoadString("Arbitrary");
                    }

                    string invInfo = invInfo1 + Locale.LoadString("Type") + ", " + invManufacturer + " " + pivm.PvInverter.Definition.Model + "\r\n";

                    summaryInfo += invInfo;

                    // The derate value is computed for each inverter from the scenario's derating
                    // factor and written with the default number format.
                    string derateStr = invInfo1 + Locale.LoadString("Derate") + ", " + Scenario.DeratingFactor.ComputeAcToDcDerateFactorForInverter(pivm.PvInverter) + "\r\n";

                    summaryInfo += derateStr;


                    List<PvString> allStrings = pivm.PvInverter.GetAllPvStrings();
                    int iter = 0;
                    foreach (PvString pvStr in allStrings)
                    {
                        // Strings are numbered from 1 within each inverter. The plural label is
                        // used only above one module, so 0 and 1 modules read "Module" and 3 reads
                        // "Modules".
                        string str = "," + Locale.LoadString("String") + " " + (++iter) + "," + pvStr.PvModules.Count + " " + ((pvStr.PvModules.Count > 1) ? Locale.LoadString("Modules") : Locale.LoadString("Module")) + ",";

                        summaryInfo += str;

                        string connected = pvStr.IsConnected ? Locale.LoadString("Connected") : Locale.LoadString("Disconnected");

                        string connectedStr = Locale.LoadString("Status") + ", " + connected + "\r\n";

                        summaryInfo += connectedStr;
                    }
                }

                summaryInfo = summaryInfo + Locale.LoadString("Inv") + ", ";

                summaryInfo = summaryInfo + Locale.LoadString("Time Zone") + ((BelroVel.MgSession)this.ParentScenarioManagerController.ScenarioManager.ParentSession).TimeZone.ToString("0.00") + ((char)176) + "\r\n";
                

                WriteStringToFileStream(fileStream, summaryInfo);

                
                // pull in hour data from entire year
                int minHour = 100;
                int maxHour = -100;
                foreach (ISunDay<float> sd in ScenarioResults.HourlyAcOutput.Months.SelectMany(a => a.Days))
                {
                    minHour = Math.Min(minHour, Convert.ToInt32(sd.SunRiseHour + 1));
                    maxHour = Math.Max(maxHour, Convert.ToInt32((sd.SunRiseHour + 1) + sd.Intervals.Length));
                }

                // One column an hour, as HourCells writes each day's row.
                string monthlyInfo = "\r\n" + COLUMN_KEY;


                // The header has one column per hour from minHour to maxHour - 1, matching the
                // cells that HourCells emits for each row.
                for (int hour = minHour; hour < maxHour; hour++)
                {
                    monthlyInfo += ", " + hour.ToString();
                }

                monthlyInfo += "\r\n";

                WriteStringToFileStream(fileStream, monthlyInfo);

                // Each stored day stands for one or more calendar days. The last stored day of a
                // month also covers that month's LeftOverDays, and its values are divided by the
                // number of days it covers, so every row holds a per-day figure.
                for (int monthIndex = 0; monthIndex < ScenarioResults.HourlyAcOutput.Months.Length; monthIndex++)
                {
                    for (int dayIndex = 0; dayIndex < ScenarioResults.HourlyAcOutput.Months[monthIndex].Days.Length; dayIndex++)
                    {
                        ISunDay<float> sd = ScenarioResults.HourlyAcOutput.Months[monthIndex].Days[dayIndex];
                        string line = string.Empty;
                        int daysToPrint = 1;
                        if (dayIndex == (ScenarioResults.HourlyAcOutput.Months[monthIndex].Days.Length - 1))
                        {
                            daysToPrint += ScenarioResults.HourlyAcOutput.Months[monthIndex].LeftOverDays;
                        }
                        // The cells are built once per stored day and reused for every calendar
                        // day it covers.
                        line += HourCells(sd, minHour, maxHour, daysToPrint) + "\r\n";

                        for (int extraDays = 0; extraDays < daysToPrint; extraDays++)
                        {
                            // Day numbers continue after the stored index. A last stored day at
                            // index 27 with LeftOverDays 2 gives daysToPrint 3 and writes
                            // identical rows for days 28, 29 and 30, padded to two digits.
                            int day = dayIndex + extraDays + 1;
                            string headers = ScenarioResults.Months[monthIndex] + " " + day.ToString("00");
                            string allTogether = headers + line;
                            WriteStringToFileStream(fileStream, allTogether);
                        }
                    }
                }
            }
            finally
            {
                // Close the fileStream
                if (fileStream != null)
                    fileStream.Dispose();
            }
        }

        public void ExportCsvFile()
        {
            // The export runs only when the AC results are Complete; otherwise it returns without any
            // message.
            if (ScenarioResults.ResultsStateChangeEventArgs.AcStatus != ScenarioSimulator.Status.Complete) return;
            
            string defaultFileName = Locale.LoadString("No name");
            string extension = Locale.LoadString("excel_csv_extension");

            string fileName = "";
            // A cancelled file dialog ends the export before anything is written.
            if (!YieldDialog.ExportFile(extension, defaultFileName, 
                ref fileName, ""))
            {
                return;
            }

            // Any failure while writing shows one generic error. The prompt to open the file
            // appears only after the write succeeded.
            try
            {
                PerformExportCsvFile(fileName);
                bool launchCsvFile = MessageBox.Show(Locale.FormatString("{0}{1}Do you want to open the newly saved file in an external application?", fileName, Environment.NewLine), 
                    Locale.LoadString("Save"), MessageBox.ButtonStyle.YesNo, MessageBox.MessageBoxIcon.Question);

                if (launchCsvFile)
                {
                    try
                    {
                        // Hands the path to the shell, which opens it with the application
                        // associated with its extension. Failing to launch gets its own message
                        // and does not count as a failed save.
                        Process.Start(fileName);  
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(Locale.LoadString("No external application is available to open CSV files"), 
                            Locale.LoadString("Error"), MessageBox.MessageBoxIcon.Error);
                    }
                }

            }
            catch (Exception)
            {
                MessageBox.Show(Locale.LoadString("Unable to save csv file."), Locale.LoadString("Error"), MessageBox.MessageBoxIcon.Error);
            }


        }

        /// <summary>
        /// A day's CSV cells, one for each hour from minHour up to maxHour (not included), each
        /// after ", ": the day's value for that hour divided by daysToPrint, empty outside the
        /// day's intervals, so values line up under the hour columns across days.
        /// </summary>
        private static string HourCells(ISunDay<float> sd, int minHour, int maxHour, int daysToPrint)
        {
            // intervalIndex advances only inside the day's span, so the first hour in the span
            // reads Intervals[0]. With minHour 6, maxHour 10, sunrise 6, intervals 4 and 6 and
            // daysToPrint 2, the span is hours 7 and 8 and the cells read: empty, 2, 3, empty.
            string line = string.Empty;
            int intervalIndex = 0;
            for (int i = minHour; i < maxHour; i++)
            {
                line += ", ";
                if (i >= sd.SunRiseHour + 1 && i < sd.SunRiseHour + 1 + sd.Intervals.Length)
                {
                    line += Convert.ToString((float)sd.Intervals[intervalIndex++] / (float)daysToPrint);
                }
            }
            return line;
        }

        private static void WriteStringToFileStream(FileStream fileStream, string info)
        {
            // GetBytes does not include the byte-order preamble, so no byte order mark is written.
            // Each call appends at the stream's current position, so the order of calls is the
            // order in the file.
            Byte[] monthlyInfoByte = new UTF8Encoding(true).GetBytes(info);
            fileStream.Write(monthlyInfoByte, 0, monthlyInfoByte.Length);
        }

        private void Scenario_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Translates model property names into this controller's notifications. The checks run
            // in order, and at most one branch handles any given name.
            string pn = e.PropertyName;
            if (PropertyChangeNotifier<Scenario>.IsProperty(pn, x => x.Name))
            {
                Notify(x => x.ScenarioName);
            } // Module getter
            else if (PropertyChangeNotifier<Scenario>.IsProperty(pn, x => x.ModuleDefinition))
            {
                // A module definition change resyncs every string's module view models before
                // Module is announced, so bindings that react to Module see the updated modules.
                foreach (PvInverterViewModel pivm in PvInverterViewModels)
                {
                    foreach (PvStringViewModel psvm in pivm.PvStringViewModels)
                    {
                        psvm.SyncPvModuleViewModels();
                    }
                }
                Notify(x => x.Module);
            }// Inverter getter
            else if (PropertyChangeNotifier<Scenario>.IsProperty(pn, x => x.InverterDefinition))
            {
                Notify(x => x.Inverter);
            }
            else if (PropertyChangeNotifier<Scenario>.IsProperty(pn, x => x.PvInverters))
            {
                // When the model reports a new PvInverters collection, the handler is hooked once
                // on the current collection and all inverter view models are rebuilt from scratch
                // through the setter.
                mScenario.PvInverters.CollectionChanged -= PvInverters_CollectionChanged;
                mScenario.PvInverters.CollectionChanged += PvInverters_CollectionChanged;
                ObservableCollection<PvInverterViewModel> pivms = new ObservableCollection<PvInverterViewModel>();
                foreach (PvInverter pi in mScenario.PvInverters)
                {
                    PvInverterViewModel pivm = new PvInverterViewModel(pi, this);

                    pivms.Add(pivm);
                }
                PvInverterViewModels = pivms;
            }
            else if (PropertyChangeNotifier<Scenario>.IsProperty(pn, x => x.RefreshStringAdnorners))
            {
                // There is nothing to refresh until the mounting model area exists.
                if (MountingModelArea.Instance == null) return;
                MountingModelArea.Instance.PvLayoutPlaneEditor.RefreshStringAdnorners();

            }

        }

		/// <summary>
		/// Keeps PvInverterViewModels in step with the model's adds and removes. Replace, Move and
		/// Reset leave the view models as they are.
		/// </summary>
		private void PvInverters_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
			case NotifyCollectionChangedAction.Add:
				for (int i = 0; i < e.NewItems.Count; i++)
				{
					// New view models are inserted at the model's own indices, so two inverters
					// added at index 3 land at positions 3 and 4 and both lists keep the same
					// order.
					int index = e.NewStartingIndex + i;
					PvInverterViewModel pivm = new PvInverterViewModel((PvInverter)e.NewItems[i], this);
					PvInverterViewModels.Insert(index, pivm);
				}
				break;
			case NotifyCollectionChangedAction.Remove:

                // Matches by model reference and collects the matches first, because removing from
                // PvInverterViewModels while enumerating it would throw.
                Collection<PvInverterViewModel> pivmsToBeRemoved = new Collection<PvInverterViewModel>();
                foreach (PvInverterViewModel pivm in PvInverterViewModels)
                {
                    if (e.OldItems.Contains(pivm.PvInverter))
                    {
                        pivmsToBeRemoved.Add(pivm);
                    }
                }
                foreach (PvInverterViewModel pivm in pivmsToBeRemoved)
                {
                    // Each removed view model is deselected and unhooked before it leaves the
                    // list.
                    pivm.IsSelected = false;
                    pivm.UnregisterNotifications();
                    PvInverterViewModels.Remove(pivm);
                }

				break;
			case NotifyCollectionChangedAction.Replace:
				break;
			case NotifyCollectionChangedAction.Move:
				break;
			case NotifyCollectionChangedAction.Reset:
				break;
			default:
				break;
			}
		}

	}
}

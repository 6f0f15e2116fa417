using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using BelroVel;
using ManagedGui.ViewModels;
using ManagedGui.Views;
using ManagedLocale;
using ManagedCore;
using PvDesignerLogging;

namespace ManagedGui
{
    /// <summary>
    /// Interaction logic for ManagedGuiRoot.xaml
    /// </summary>
    public partial class ManagedGuiRoot : ViewAreaGrid, IDisposable
    {
        #region nested declarations

        public delegate bool FocusDelegate();

        public enum LicenseStatus
        {
            LicenseStatusInvalid = 0,
            LicenseStatusValid = 1,
            LicenseStatusTrial = 2
        };

        #endregion

        #region constants and statics

        public const double ROW_ZERO_MIN_HEIGHT = 230.0;
        public const double COL_ONE_MIN_WIDTH = 100.0;
        /// <summary>
        /// Initialize overwrites this, so the most recently constructed root is the one the static
        /// members use.
        /// </summary>
        private static ManagedGuiRoot mInstance;
        public static readonly RoutedCommand NewScenarioEmptyCommand = new RoutedCommand();

        public static readonly RoutedCommand NewScenarioImportCommand = new RoutedCommand();

        /// <summary>
        ///     Value of Assembly version in DynamicResource provided by
        ///     App.  Set by Gui, used by model.
        /// </summary>
        private static Version mSunEyeAppVersion = new Version(0, 0, 0);

        public bool AdminRequired { get; set; }

        #endregion

        #region enums

        public enum SkipLicenseReason
        {
            /// <summary>
            /// The license check should not be skipped.
            /// </summary>
            None,

            /// <summary>
            /// The current session is a sample available on this computer or on
            /// the PV Designer installation directory. Samples will always open
            /// because no PC ID or license file is created when they are opened.
            /// </summary>
            SampleSession,

            /// <summary>
            /// Japan has a different licensing mechanism and PV Designer
            /// uses the Japanese license manager when the Japanese
            /// locale is selected.
            /// </summary>
            Japanese,

            /// <summary>
            /// Germany has a different licensing mechanism and PV Designer
            /// uses the German license manager when the German locale is
            /// selected.
            /// </summary>
            German,

            /// <summary>
            /// Telretia is an OEM partner.
            /// </summary>
            TelretiaBuild
        };

        #endregion

        #region properties

        /// <summary>
        ///     Session read during the license check.  It never goes into
        ///     the SessionManager and is activated once the control is loaded.
        /// </summary>
        private Session mTempSessionFromLicenseCheck { get; set; }

        /// <summary>
        ///     Creates a FredInterop to be able to access the PV Designer
        ///     C++ code.
        /// </summary>
        private FredInterop mFredInterop;

        #endregion

        #region methods

        public static bool IsTelretiaBuild()
        {
            // This requires a constructed root, since it reads the static instance.
            return mInstance.mFredInterop.IsTelretiaBuild();
        }

        /// <summary>
        ///     View model of the test script progress dialog.
        /// </summary>
        public TestScriptProgressViewModel TestScriptProgressViewModel
        {
            get { return mTestScriptProgressViewModel; }
        }

        private static bool IsAdministrator()
        {
            try
            {
                // determine whether the current user is a local administrator
                var identity = WindowsIdentity.GetCurrent();
                if (identity != null)
                {
                    var principal = new WindowsPrincipal(identity);
                    return principal.IsInRole(WindowsBuiltInRole.Administrator);
                }

                return false;
            }
                // ReSharper disable EmptyGeneralCatchClause
            catch (Exception)
                // ReSharper restore EmptyGeneralCatchClause
            {
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Main Constructor
        /// </summary>
        public ManagedGuiRoot()
        {
            mStartupSessionDir = string.Empty;
            mStartupSessionName = string.Empty;
            mRunTagPath = string.Empty;

            Initialize();
        }

        /// <summary>
        /// Convenience Constructor - mostly so it is easy to parse out command 
        /// line arguments to set current culture (example en, US)
        /// </summary>
        /// <param name="langCode"></param>
        /// <param name="rgnCode"></param>
        public ManagedGuiRoot(string langCode, string rgnCode)
        {
            // store these for later use on how to set current culture
            mStartupSessionDir = string.Empty;
            mStartupSessionName = string.Empty;
            mRunTagPath = string.Empty;

            //Set current culture before calling InitializeComponent
            SetCurrentCulture(langCode, rgnCode);

            // continue with same functionality as original default c-tor
            Initialize();
        }

        private void Initialize()
        {
            try
            {
                // Read our application settings from the registry.
                PvDesignerUsageLogging.ReadSettings(ApplicationSettings.Instance);

                //store a static instance of this element so the graphics controls
                //can get at it
                mInstance = this;

                //create and store the ViewModel - WPF stuff
                DataContext = new GuiRootViewModel();

                var debugModeDatabaseFlagPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                    "DebugModeEquipmentDatabase.txt");
                if (File.Exists(debugModeDatabaseFlagPath))
                {
                    (DataContext as GuiRootViewModel).EquipmentDataBaseDebugMode = true;
                }

                //create a FredInterop, which allows access to the PV C++ localization and filepath
                //code.  This object has the same lifetime as the Gui.  Since the design mode
                //constructor does not occur in this path, the FredInterop will
                //still be NULL in design mode, so all users should check for nulls.
                mFredInterop = new FredInterop(MgPath.DesignerDirectory);
                LocalUserSettings.OsObject = mFredInterop;
                LocalUserSettings.SetApplicationFileListener();

                mRunTagPath = MgPath.DesignerDirectory + "//PVDesignerRun.tag";

                // The admin prompt is shown only on what is taken as a first run: not the OEM
                // build, no run-tag file yet, and the usage log reports a new instance. The tag
                // file is created in OnLoaded only after a licensed start, so the prompt repeats
                // until one run has succeeded.
                if (mFredInterop.IsTelretiaBuild() == false && File.Exists(mRunTagPath) == false // Has PV Designer run on this PC before this run?
                    && PvDesignerUsageLogging.IsNewInstance) // Is this a Third Generation execution on this PC where we know for sure we've never run?
                {
                    // 14248 - Add a check for admin rights when PV Designer is started for the first time.
                    var isAdmin = IsAdministrator();
                    if (!isAdmin)
                    {
                        // Show user a message telling them to restart PV Designer as an administrator.
                        MessageBox.Show(Locale.LoadString("DLG_AdministratorAccessRequired"), Locale.LoadString("STR_AppName"),
                            MessageBox.ButtonStyle.Ok, MessageBox.MessageBoxIcon.Error);

                        // Set a flag that will cause the main window to be closed.
                        AdminRequired = true;

                        // The return skips database setup, command bindings and
                        // InitializeComponent, so this object is left only partly built. The
                        // caller must read AdminRequired and close the window instead of showing
                        // it.
                        return;
                    }
                }

                // This must run before the Check calls below, which copy the installed database
                // files into the application data folder.
                ManagedCore.AppDataInitialization.UpdateEquipmentDatabase(mFredInterop.GetModuleKeyList());

                // Have we copied the equipment databases to the appropriate location?
                CheckEquipmentModuleDatabase();
                CheckEquipmentInverterDatabase();

                // The database is opened from the application data copy, not the install
                // directory, so the Check methods above must have copied it first.
                var instantiateMduleDatabaseSucess = ModuleDatabase.Instantiate(Path.Combine(MgPath.ApplicationDataDir, Lanlevio.Equipment.EquipmentName.ModuleDatabase));

                if ( ! instantiateMduleDatabaseSucess)
                {
                    var dlg = new EquipmentDatabaseDriverNotFoundDlg();
                    dlg.ShowDialog();
                    // Exit code 0 ends the process at once, without running the rest of startup or
                    // the normal window shutdown path.
                    Environment.Exit(0);
                }

                var instantiateInverterDatabaseSucess = InverterDatabase.Instantiate(Path.Combine(MgPath.ApplicationDataDir, Lanlevio.Equipment.EquipmentName.InverterDatabase));

                if (!instantiateInverterDatabaseSucess)
                {
                    var dlg = new EquipmentDatabaseDriverNotFoundDlg();
                    dlg.ShowDialog();
                    Environment.Exit(0);
                }

                //////// COMMAND-RELATED BINDINGS
                // Undo/Redo.  Makes these collections static only because there is currently no use for more than one undo manager,
                // so one less thing that needs to be passed around in the gui.
                CommandBindings.Add(new CommandBinding(ApplicationCommands.Undo, delegate
                {
                    try
                    {
                        // The wait cursor is cleared in finally, so a throwing undo or redo never
                        // leaves it stuck.
                        Mouse.OverrideCursor = Cursors.Wait;
                        DoCommand.UndoLastCommand();
                    }
                    finally
                    {
                        Mouse.OverrideCursor = null;
                    }
                }, delegate(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = DoCommand.CanUndo(); }));
                CommandBindings.Add(new CommandBinding(ApplicationCommands.Redo, delegate
                {
                    try
                    {
                        Mouse.OverrideCursor = Cursors.Wait;
                        DoCommand.RedoNextCommand();
                    }
                    finally
                    {
                        Mouse.OverrideCursor = null;
                    }
                }, delegate(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = DoCommand.CanRedo(); }));
                // Delete with no modifier key raises ApplicationCommands.Delete for whichever
                // element handles it.
                InputBindings.Add(new KeyBinding(ApplicationCommands.Delete, Key.Delete, ModifierKeys.None));

                CommandBindings.Add(new CommandBinding(NewScenarioImportCommand, NewScenarioImportCommandHandler, CanExecuteNewScenarioImportCommandHandler));
                CommandBindings.Add(new CommandBinding(NewScenarioEmptyCommand, NewScenarioEmptyCommandHandler, CanExecuteNewScenarioCommandHandler));
                // Application.Current can be null when this control is hosted outside a WPF
                // application. In that case the main-window handlers are not attached.
                if (Application.Current != null)
                {
                    Application.Current.MainWindow.Closed += OnMainWindowClosed;
                    Application.Current.MainWindow.Loaded += OnMainWindowLoaded;
                }

                // Loaded is attached before InitializeComponent, so it is in place before the
                // control can load.
                Loaded += OnLoaded;
                InitializeComponent();
                // This handler is attached last, so exceptions thrown earlier in Initialize go
                // through the catch below instead.
                Dispatcher.CurrentDispatcher.UnhandledException += DispatcherUnhandledExceptionHandler;
            }
            catch (Exception ex)
            {
                // The same report goes to the application data folder and to the temp folder, so
                // at least one copy survives if one location is unwritable. This try swallows its
                // own failures so that a logging error never replaces the original exception.
                try
                {
                    var logPath = MgPath.ApplicationDataDir + @"sunneyError.log";
                    var tempPath = Path.GetTempPath() + @"sunneyError.log";

                    if (File.Exists(logPath))
                    {
                        // Clear any read-only attribute first, because AppendText would otherwise
                        // throw on an existing read-only log.
                        File.SetAttributes(logPath, FileAttributes.Normal);
                    }

                    if (File.Exists(tempPath))
                    {
                        File.SetAttributes(tempPath, FileAttributes.Normal);
                    }

                    using (var logFile = File.AppendText(logPath))
                    {
                        logFile.WriteLine(FormatExceptionMessage(ex));
                    }

                    using (var logFile = File.AppendText(tempPath))
                    {
                        logFile.WriteLine(FormatExceptionMessage(ex));
                    }
                }
                catch
                { }

                // The exception cannot escape the constructor, so it is rethrown from a dispatcher
                // tick about 10 ms later, after construction has returned. The new exception
                // reaches DispatcherUnhandledExceptionHandler, which logs it and leaves it
                // unhandled, so the application shuts down.
                var timer = new DispatcherTimer(DispatcherPriority.Normal) { Interval = TimeSpan.FromSeconds(0.01) };
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    throw new Exception("@SYS_PVD has encountered a problem and has shut down. Error details are in the PVDesigner.log file.");
                };
                timer.Start();
            }
        }

        private void CheckEquipmentModuleDatabase()
        {
            var installIndexPath = Path.Combine(MgPath.DefaultModuleDatabaseDir, Lanlevio.Equipment.EquipmentName.ModuleIndex);
            var installDatabasePath = Path.Combine(MgPath.DefaultModuleDatabaseDir, Lanlevio.Equipment.EquipmentName.ModuleDatabase);

            var localIndexPath = Path.Combine(MgPath.ApplicationDataDir, Lanlevio.Equipment.EquipmentName.ModuleIndex);
            var localDatabasePath = Path.Combine(MgPath.ApplicationDataDir, Lanlevio.Equipment.EquipmentName.ModuleDatabase);

            CheckEquipmentDatabase(
                installIndexPath,
                installDatabasePath, 
                localIndexPath,
                localDatabasePath);
        }

        private void CheckEquipmentInverterDatabase()
        {
            var installIndexPath = Path.Combine(MgPath.DefaultModuleDatabaseDir, Lanlevio.Equipment.EquipmentName.InverterIndex);
            var installDatabasePath = Path.Combine(MgPath.DefaultModuleDatabaseDir, Lanlevio.Equipment.EquipmentName.InverterDatabase);

            var localIndexPath = Path.Combine(MgPath.ApplicationDataDir, Lanlevio.Equipment.EquipmentName.InverterIndex);
            var localDatabasePath = Path.Combine(MgPath.ApplicationDataDir, Lanlevio.Equipment.EquipmentName.InverterDatabase);

            CheckEquipmentDatabase(
                installIndexPath,
                installDatabasePath,
                localIndexPath,
                localDatabasePath);
        }

        /// <summary>
        /// Parses the version numbers in the equipment database index files.
        /// If the version in the new files is newer than it replaces the files.
        /// </summary>
        private static void CheckEquipmentDatabase(string installIndexPath, string installDatabasePath, string localIndexPath, string localDatabasePath)
        {
            // If the installed pair is incomplete, nothing is copied and the local files are left
            // as they are. A message appears only in equipment database debug mode, which the flag
            // file checked in Initialize switches on.
            if (!File.Exists(installIndexPath) || !File.Exists(installDatabasePath))
            {
                if (GuiRootViewModel.Instance.EquipmentDataBaseDebugMode)
                {
                    MessageBox.Show(
                        string.Format("{0}If this is a development machine, then equipment data files are missing: \n{1} and/or {2}", 
                            Environment.NewLine, installIndexPath, installDatabasePath));
                }
                return;
            }

            // If either local file is missing, both are overwritten from the install so the index
            // and database always stay a matching pair.
            if (!File.Exists(localIndexPath) || !File.Exists(localDatabasePath))
            {
                File.Copy(installIndexPath, localIndexPath, true);
                File.Copy(installDatabasePath, localDatabasePath, true);
                return;
            }

            var localVersion = ManagedCore.XmlSerializerHelper.Read<Lanlevio.Equipment.EquipmentDataVersion>(localIndexPath);
            var newVersion = ManagedCore.XmlSerializerHelper.Read<Lanlevio.Equipment.EquipmentDataVersion>(installIndexPath);
            // Replace the local pair when the install is newer by IsGreater, or when its Major
            // number alone is higher. The second test forces a copy even when IsGreater would not
            // report a newer version.
            if (newVersion.IsGreater(localVersion) || 
                (newVersion.Major > localVersion.Major)) // make test equipment go away #: 26089
            {
                // The index and the database are always copied together, index first, so a version
                // bump never leaves a new index next to an old database.
                File.Copy(installIndexPath, localIndexPath, true);
                File.Copy(installDatabasePath, localDatabasePath, true);
            }
        }

        /// <summary>
        /// Gets the version that is displayed in the about box.  Not necessarily
        ///     true assembly version.
        /// </summary>
        public static Version SunEyeAppVersion
        {
            get
            {
                return mSunEyeAppVersion;
            }
            set
            {
                Logger.SunEyeAppVersion = value;
                mSunEyeAppVersion = value;
            }
        }

        private static string FormatExceptionMessage(Exception ex)
        {
            var msg = new StringBuilder();

            msg.AppendLine( string.Format("PVDesigner Application Version: {0}", SunEyeAppVersion));

            var stackTrace = BuildErrorStack(ex);

            msg.AppendLine("@SYS_PVD has encountered a problem and has shut down. @SYS_99_999_WithPeriod_Text");
            msg.Append(DateTime.Now.ToShortDateString()).Append(" ").Append(DateTime.Now.ToShortTimeString()).AppendLine();
            msg.AppendLine(stackTrace);
            msg.AppendLine();

            return msg.ToString();
        }

        private static string BuildErrorStack(Exception ex)
        {
            string stackTrace;

            if (ex != null)
            {
                StringBuilder sb = new StringBuilder();
                int innerExceptionCount = 1;
                Exception currentEx = ex;
                while (currentEx != null)
                {
                    sb.AppendLine();
                    sb.AppendLine("---------------------------------------------------");
                    sb.AppendLine("---------------------------------------------------");
                    sb.Append(innerExceptionCount).Append(" Exception: ").Append(currentEx.Message).AppendLine();
                    sb.AppendLine("---------------------------------------------------");
                    sb.AppendLine("Stack trace");
                    sb.AppendLine("---------------------------------------------------");
                    sb.AppendLine(currentEx.StackTrace);
                    sb.AppendLine("---------------------------------------------------");
                    currentEx = currentEx.InnerException;
                    innerExceptionCount++;
                }
                stackTrace = sb.ToString();
            }
            else
            {
                stackTrace = "No stack trace is available.";
            }
            return stackTrace;
        }

        private static void DispatcherUnhandledExceptionHandler(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            try
            {
                var logPath = MgPath.ApplicationDataDir + @"sunneyError.log";
                var tempPath = Path.GetTempPath() + @"sunneyError.log";

                if (File.Exists(logPath))
                {
                    File.SetAttributes(logPath, FileAttributes.Normal);
                }

                if (File.Exists(tempPath))
                {
                    File.SetAttributes(tempPath, FileAttributes.Normal);
                }

                using (var logFile = File.AppendText(logPath))
                {
                    logFile.WriteLine(FormatExceptionMessage(e.Exception));
                }

                using (var logFile = File.AppendText(tempPath))
                {
                    logFile.WriteLine(FormatExceptionMessage(e.Exception));
                }
            }
            catch
            { }
            finally
            {
                // Handled stays false even after successful logging, so WPF treats the exception
                // as unhandled and ends the process. Logging only records the crash and never
                // suppresses it.
                e.Handled = false;
            }
        }

        private void OnNewScenarioBtnClick(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// ServiceMode is bound to the GuiRootViewModel at runtime
        /// </summary>
        public bool ServiceMode
        {
            get
            {
                return (DataContext as GuiRootViewModel).ServiceMode;
            }
            set
            {
                (DataContext as GuiRootViewModel).ServiceMode = value;
            }
        }

        /// <summary>
        /// ApplicationUnits is bound to the Units.Instance static value at runtime
        /// </summary>
        public Units ApplicationUnits
        {
            get
            {
                return Units.Instance;
            }
        }

        /// <summary>
        /// Read-only for access to our in class instance.
        /// </summary>
        public static ManagedGuiRoot Instance
        {
            get
            {
                return mInstance;
            }
        }

        public LicenseStatus CheckedLicenseStatus
        {
            get { return (LicenseStatus)GetValue(CheckedLicenseStatusProperty); }
            set { SetValue(CheckedLicenseStatusProperty, value); }
        }

        // Using a DependencyProperty as the backing store for CheckedLicenseStatus.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty CheckedLicenseStatusProperty =
            DependencyProperty.Register("CheckedLicenseStatus", typeof(LicenseStatus), typeof(ManagedGuiRoot),
                new PropertyMetadata(LicenseStatus.LicenseStatusInvalid));



        /// <summary>
        ///     Releases all aggregates.
        /// </summary>
        public void Dispose()
        {
            // The session is cleared before the interop is disposed.
            Session.Instance = null;
            mFredInterop.Dispose();
        }

        private void NewScenarioEmptyCommandHandler(object sender, ExecutedRoutedEventArgs e)
        {
            // With weather data a design wizard starts directly. Without it the session wizard
            // runs instead, since a design needs weather first.
            if (mSessionProperties.HasWeather())
            {
                RunAutoDesignWizard();
            }
            else
            {
                mSessionProperties.RunAutoSessionWizard();
            }
        }

        private void RunAutoDesignWizard()
        {
            var superWizardViewModel = NewSuperWizardViewModel();
            var superWizard = new SuperWizardView { DataContext = superWizardViewModel };
            superWizard.SuperWizard.SuperWizardType = SuperWizard.WizardType.Design;
            AddWizardDesign(superWizardViewModel, superWizard.ShowDialog());
        }

        /// <summary>
        /// The view model a design or session wizard starts from: no roof outline, so the roof is
        /// rectangular.
        /// </summary>
        internal SuperWizardViewModel NewSuperWizardViewModel()
        {
            var superWizardViewModel = new SuperWizardViewModel(
                ((GuiRootViewModel)DataContext).ScenarioManagerController);
            superWizardViewModel.LayoutPlaneGeometry = null;
            return superWizardViewModel;
        }

        /// <summary>
        /// On OK, registers the design a design or session wizard built.
        /// </summary>
        internal void AddWizardDesign(SuperWizardViewModel superWizardViewModel, bool? showDialogResult)
        {
            if (showDialogResult == true)
            {
                // The four vertices outline the whole first layout plane: (0,0), (X,0), (X,Z),
                // (0,Z). For example, a plane of size X=10, Z=6 gets the corners (0,0), (10,0),
                // (10,6), (0,6). This assumes the wizard produced at least one layout plane.
                superWizardViewModel.Scenario.MountingModel.PvLayoutPlanes[0].RoofVertices.Add(
                    new RoofVertex(new System.Windows.Point(0, 0)));
                superWizardViewModel.Scenario.MountingModel.PvLayoutPlanes[0].RoofVertices.Add(
                    new RoofVertex(
                        new System.Windows.Point(
                            superWizardViewModel.Scenario.MountingModel.PvLayoutPlanes[0].Size.X,
                            0)));
                superWizardViewModel.Scenario.MountingModel.PvLayoutPlanes[0].RoofVertices.Add(
                    new RoofVertex(
                        new System.Windows.Point(
                            superWizardViewModel.Scenario.MountingModel.PvLayoutPlanes[0].Size.X,
                            superWizardViewModel.Scenario.MountingModel.PvLayoutPlanes[0].Size.Z)));
                superWizardViewModel.Scenario.MountingModel.PvLayoutPlanes[0].RoofVertices.Add(
                    new RoofVertex(
                        new System.Windows.Point(
                            0,
                            superWizardViewModel.Scenario.MountingModel.PvLayoutPlanes[0].Size.Z)));

                // Recompute the order after adding, because the vertices were appended one by one.
                RoofVertex.UpdateVertexOrders(superWizardViewModel.Scenario.MountingModel.PvLayoutPlanes[0].RoofVertices);

                var sc = new ScenarioController(
                    ((GuiRootViewModel)DataContext).ScenarioManagerController,
                    superWizardViewModel.Scenario);

                ((GuiRootViewModel)DataContext).ScenarioManagerController.NewScenarioCommand.Execute(sc);
                
                sc.RunAutoStringToolForTheUser();

                PvDesignerUsageLogging.LogDesignCreation(superWizardViewModel.Scenario,((GuiRootViewModel) DataContext).ScenarioManagerController.ScenarioManager.ParentSession);

                if (superWizardViewModel.LayoutModePath == SuperWizardViewModel.Mounting_Path.ManualLayoutMode)
                {
                    // Expanding the properties is deferred by 20 ms at Background priority so the
                    // views for the new scenario exist before they are opened. Manual layout opens
                    // the roof properties, and any other path opens the module properties.
                    var roofTimer = new DispatcherTimer(DispatcherPriority.Background)
                    {
                        Interval = TimeSpan.FromSeconds(0.02)
                    };
                    roofTimer.Tick += (s, e) =>
                    {
                        roofTimer.Stop();
                        MountingModelArea.Instance.ExpandRoofProperties();
                    };
                    roofTimer.Start();
                }
                else
                {
                    var moduleTimer = new DispatcherTimer(DispatcherPriority.Background)
                    {
                        Interval = TimeSpan.FromSeconds(0.02)
                    };
                    moduleTimer.Tick += (s, e) =>
                    {
                        moduleTimer.Stop();
                        MountingModelArea.Instance.ExpandModuleProperties();
                    };
                    moduleTimer.Start();
                }
            }
        }

        private void CanExecuteNewScenarioCommandHandler(object sender, CanExecuteRoutedEventArgs e)
        {
            var guiRootViewModel = DataContext as GuiRootViewModel;
            if (guiRootViewModel == null)
            {
                e.CanExecute = false;
                return;
            }
            if (guiRootViewModel.ScenarioManagerController == null)
            {
                e.CanExecute = false;
                return;
            }
            var sessionScensCount = guiRootViewModel.ScenarioManagerController.ScenarioManager.Scenarios.Count;
            // At most 10 scenarios per session. At a count of 10 the command is disabled.
            e.CanExecute = sessionScensCount < 10;
        }
        
        private void CanExecuteNewScenarioImportCommandHandler(object sender, CanExecuteRoutedEventArgs e)
        {
            var guiRootViewModel = DataContext as GuiRootViewModel;
            if (guiRootViewModel == null)
            {
                e.CanExecute = false;
                return;
            }
            if (guiRootViewModel.ScenarioManagerController == null)
            {
                e.CanExecute = false;
                return;
            }
            // Import also requires the session to have weather data. Without it the command stays
            // disabled even below 10 scenarios.
            if (guiRootViewModel.ScenarioManagerController.ScenarioManager.ParentSession.WeatherData == null)
            {
                e.CanExecute = false;
                return;
            }
            var sessionScensCount = guiRootViewModel.ScenarioManagerController.ScenarioManager.Scenarios.Count;
            e.CanExecute = sessionScensCount < 10;
        }

        private void NewScenarioImportCommandHandler(object sender, ExecutedRoutedEventArgs e)
        {
            var filter = Locale.LoadString("DLG_FilterSelectSimulationsToImport");
            var initialFileName = Locale.LoadString("DLG_SimulationsToImport", App.FileFilterExtension.ScenariosZip);
            var directory = MgPath.MyDocuments;
            var desktop = ApplicationSettings.Instance.GetValue(ApplicationSettings.PreviousExportDesignFullPath);
            // The open dialog starts in the folder of the last imported file if that folder still
            // exists, and otherwise in My Documents.
            if (!string.IsNullOrEmpty(desktop))
            {
                if(Directory.Exists(Path.GetDirectoryName(desktop)))
                {
                    directory = Path.GetDirectoryName(desktop);
                }
            }
            var fileName = string.Empty;
            var result = LocalUserSettings.GetOpenFileNameFromUser(string.Empty, filter, ref fileName, initialFileName, directory);
            if (!result)
            {
                return;
            }
            try
            {
                Scenario scenario;
                var status = ((GuiRootViewModel)DataContext).ScenarioManagerController.ScenarioManager.ParentSession.Import(fileName, out scenario);
                if (status == Session.ImportStatus.InvalidFile)
                {
                    MessageBox.Show(Locale.LoadString("MSG_PVD_cant_import_file"), Locale.LoadString("MSG_PVD_file_import_error_caption"), MessageBox.MessageBoxIcon.Error);
                }
                else if(status == Session.ImportStatus.FilenameError)
                {
                    MessageBox.Show(Locale.LoadString("MSG_PVD_file_cant_import_require_X_or_less_characters_in_object_name"), Locale.LoadString("MSG_PVD_limited_support_feature"), MessageBox.MessageBoxIcon.Error);
                }
                else if (status == Session.ImportStatus.Success)
                {
                    var sc = new ScenarioController(
                        GuiRootViewModel.Instance.ScenarioManagerController, 
                        scenario);
                
                    GuiRootViewModel.Instance.ScenarioManagerController.NewScenarioCommand.Execute(sc);

                    // The path is remembered only after a successful import. Rejected or failed
                    // imports leave the previous start folder unchanged.
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousExportDesignFullPath, fileName);
                }

            }
            catch (Exception)
            {
                MessageBox.Show(Locale.LoadString("STR_40022_SM_failed_to_deserialize_design"), Locale.LoadString("STR_SDSM_failed_to_add"), MessageBox.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// This is set during OnStartup in App
        /// </summary>
        public void SetCurrentStartupSession(string sessionName, string sessionDir)
        {
            mStartupSessionName = sessionName;
            mStartupSessionDir = sessionDir;
        }

        /// <summary>
        ///     Change the current Thread.Current culture and Locale culture
        ///     from a two letter language code and a two letter region code.
        ///     If that culture cannot be created, a default region for the
        ///     language is used; if that fails too, the invariant culture is used.
        /// </summary>
        /// <param name="langCode"></param>
        /// <param name="rgnCode"></param>
        private void SetCurrentCulture(string langCode, string rgnCode)
        {
            try
            {
                var strBldr = new StringBuilder();

                //two letter language code
                //two letter region code
                strBldr.AppendFormat("{0}-{1}", langCode,
                                     rgnCode);

                // For example, "en" and "GB" give "en-GB". An unknown combination throws, which
                // sends control to the fallback below.
                Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(strBldr.ToString());
                LocalizeDictionary.Instance.Culture = CultureInfo.GetCultureInfo(strBldr.ToString());
            }
            catch
            {
                //bug 4673 - the requested language and region combination may not exist,
                //so fall back to a default region for each supported language.

                var strBldr2 = new StringBuilder();

                try
                {
                    string regionCode;

                    // The comparisons ignore case and take the region from this table. For
                    // example, "fr" gives "fr-CA", and "zh-Hant" gives "zh-Hant-TW". The supplied
                    // region is discarded.
                    if (string.Compare(langCode, "en", true) == 0)
                    {
                        regionCode = "US";
                    }
                    else if (string.Compare(langCode, "de", true) == 0)
                    {
                        regionCode = "DE";
                    }
                    else if (string.Compare(langCode, "ja", true) == 0)
                    {
                        regionCode = "JP";
                    }
                    else if (string.Compare(langCode, "zh", true) == 0)
                    {
                        regionCode = "CN";
                    }
                    else if (string.Compare(langCode, "zh-Hant", true) == 0)
                    {
                        regionCode = "TW";
                    }
                    else if (string.Compare(langCode, "fr", true) == 0)
                    {
                        regionCode = "CA";
                    }
                    else if (string.Compare(langCode, "it", true) == 0)
                    {
                        regionCode = "IT";
                    }
                    else
                    {
                        // The text is built before throwing so the catch below can show which
                        // language and region failed.
                        strBldr2.AppendFormat("PVDesignerGui cannot use language and region for specifying culture  {0}-{1}", langCode, rgnCode);
                        throw new ArgumentException();
                    }

                    strBldr2.AppendFormat("{0}-{1}", langCode, regionCode);
                    Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(strBldr2.ToString());
                    LocalizeDictionary.Instance.Culture = CultureInfo.GetCultureInfo(strBldr2.ToString());
                }
                catch
                {
                    MessageBox.Show(Locale.FormatString("STR_PVD_error_setting_culture",
                            new object[] { strBldr2, Environment.NewLine }),
                        Locale.LoadString("STR_PVD_error_setting_culture_caption"), MessageBox.MessageBoxIcon.Error);

                    //default culture during errors is the invariant culture in the event this try fails
                    Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                    LocalizeDictionary.Instance.Culture = CultureInfo.InvariantCulture;
                }
            }
        }

        /// <summary>
        /// Does exactly what it says.  Sets up a timer to force get focus.
        /// </summary>
        public void ForceGetFocus()
        {
            // The 10000 passed here is replaced by the Interval of 5 ms set below. The timer fires
            // once because OnTimedEvent stops it.
            mGetFocusTimer = new System.Timers.Timer(10000);

            // Hook up the Elapsed event for the timer. 
            mGetFocusTimer.Elapsed += OnTimedEvent;

            //Interval is in milliseconds
            mGetFocusTimer.Interval = 5;
            mGetFocusTimer.Enabled = true;
        }

        #region private fields and properties
        private System.Timers.Timer mGetFocusTimer;
        private DispatcherTimer mTimer;
        private bool mShowGraphicsMsg;
        private TestScriptProgressViewModel mTestScriptProgressViewModel;
        private TestScriptProgessView mTestScriptProgessView;

        private void OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e) 
        { 
            mGetFocusTimer.Stop();
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so Focus must be
            // marshalled to the UI dispatcher.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new FocusDelegate(Focus)); 
        }
        #endregion

        /// <summary>
        /// When we are loaded in the main window, the license status is set,
        ///     the startup session is activated and a timer is started
        ///     that shows the startup messages.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Logger.WriteLine("PVB InitializeComponent OnContentLoaded()");
            // The undo stack is cleared when the view loads, and the startup weather corrections
            // in OnTimerTick are applied as not undoable, so the first undo a user sees is their
            // own.
            DoCommand.ClearStack();

            // This sets the status to valid unconditionally, so the invalid branches below and in
            // OnTimerTick only run if the status is set elsewhere.
            CheckIt();

            //means is Licensed either by trial or full version
            if (CheckedLicenseStatus != LicenseStatus.LicenseStatusInvalid)
            {
                if (mFredInterop.IsTelretiaBuild() == false && File.Exists(mRunTagPath) == false)
                {
                    // The tag marks that a licensed run has happened, which stops the first-run
                    // admin prompt in Initialize. Dispose closes the handle so the file is not
                    // left locked.
                    File.Create(mRunTagPath).Dispose();
                }

                /**************************
                 * Hardware Acceleration Checks
                 *
                 * 0 - Tier 0 means no hardware acceleration
                 * 1 - Tier 1 means partial hardware acceleration
                 * 2 - Tier 2 means full hardware acceleration
                **************************/
                                
                //if no hardward acceleration at all then all the 3d controls
                //aren't going to show up and that means the user can't do
                //a lot of the work (like creating a design area)
                if (RenderCapability.Tier == 0)
                {
                    // Only a flag is set here. The message itself waits for the timer tick because
                    // the main window must be visible for the box to appear over it.
                    if (!ApplicationSettings.Instance.GetValueBool(ApplicationSettings.DoNotShowNoGraphicsHwMsg).GetValueOrDefault())
                    {
                        //use flag to post message box once timer fires.
                        //main gui window must be visible for message box
                        //to appear over it.
                        mShowGraphicsMsg = true;
                    }
                }

                /**************************
                 * If they have a saved session, load it.
                **************************/
                if (mTempSessionFromLicenseCheck != null)
                {
                    // A session already read by the license check takes priority over reading the
                    // startup sample again.
                    Session.Instance = mTempSessionFromLicenseCheck;
                }
                else
                {
                    if (mStartupSessionName != string.Empty && mStartupSessionDir != string.Empty)
                    {
                        //This only gets run for sample session startup because mStartupSession is only set when there is a sample session
                        var filepath = String.Format("{0}{1}{2}", mStartupSessionDir, "\\", SessionController.SESSION_FILENAME);
                        var sessSample = Session.DeserializeSession(filepath, mStartupSessionName);
                        // If the sample file cannot be read, an empty session with the same name
                        // and directory is used, so Session.Instance is still set.
                        Session.Instance = sessSample ??
                            new Session(mStartupSessionName, mStartupSessionDir, true);
                    }
                }
            }

            // The 20 ms delay lets the window finish showing before the startup dialogs and
            // wizards in OnTimerTick run.
            mTimer = new DispatcherTimer();
            mTimer.Interval = TimeSpan.FromSeconds(0.02);
            mTimer.Tick += OnTimerTick;
            mTimer.Start();

            Logger.WriteLine("PVB Exiting OnContentLoaded");
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            Logger.WriteLine("PVB Entering OnTimerTick");
            // Stop on the first tick, so the startup work runs once.
            mTimer.Stop();

            #region if not Licensed

            if (CheckedLicenseStatus == LicenseStatus.LicenseStatusInvalid)
            {
                MessageBox.Show(Locale.LoadString("STR_PVD_notlicensed"),
                    Locale.LoadString("STR_AppName"));
            }
            #endregion
            else
            {
                #region if no graphics hardware found
                if (mShowGraphicsMsg)
                {
                    bool bDoNotShow;
                    MessageBox.Show(Locale.FormatString("STR_PVD_NoGraphicsCardorDriverWarning",
                            new object[] { Environment.NewLine }), Locale.LoadString("STR_AppName"), 
                        MessageBox.ButtonStyle.Ok,
                            MessageBox.MessageBoxIcon.Warning, true,
                            out bDoNotShow);

                    if (bDoNotShow)
                        ApplicationSettings.Instance.SetValue(ApplicationSettings.DoNotShowNoGraphicsHwMsg, true);
                }
                #endregion

                #region warning if screen too small
                if (!ApplicationSettings.Instance.GetValueBool(ApplicationSettings.DoNotShowMinResolutionNotMetwMsg).GetValueOrDefault())
                {
                    // The warning shows when either dimension of the primary screen is below 1280
                    // wide or 1024 high, unless the user has ticked do-not-show.
                    if (SystemParameters.PrimaryScreenHeight < 1024 || 
                        SystemParameters.PrimaryScreenWidth < 1280)
                    {
                        bool bDoNotShow;

                        MessageBox.Show(Locale.FormatString("STR_PVD_BelowRecommendedScreenSize",
                            new object[]
                            {
                                SystemParameters.PrimaryScreenWidth,
                                SystemParameters.PrimaryScreenHeight,
                                Environment.NewLine
                            }
                            ),
                            Locale.LoadString("STR_AppName"), MessageBox.ButtonStyle.Ok, MessageBox.MessageBoxIcon.Warning,
                            true, out bDoNotShow);

                        if (bDoNotShow)
                            ApplicationSettings.Instance.SetValue(ApplicationSettings.DoNotShowMinResolutionNotMetwMsg, true);
                    }
                }
                #endregion


                // If any of the four installed equipment files is missing, an error is shown and
                // the updaters, the session wizard and the weather corrections are all skipped.
                if (!File.Exists(MgPath.DefaultModuleDatabaseDir + "\\" + Lanlevio.Equipment.EquipmentName.ModuleIndex)
                    || !File.Exists(MgPath.DefaultModuleDatabaseDir + "\\" + Lanlevio.Equipment.EquipmentName.ModuleDatabase)
                    || !File.Exists(MgPath.DefaultModuleDatabaseDir + "\\" + Lanlevio.Equipment.EquipmentName.InverterIndex)
                    || !File.Exists(MgPath.DefaultModuleDatabaseDir + "\\" + Lanlevio.Equipment.EquipmentName.InverterDatabase)
                    )
                {
                    MessageBox.Show(Locale.LoadString("MSG_99100_SYS_problem_shutdown"),
                                    Locale.LoadString("MSG_Application_error_caption"), MessageBox.MessageBoxIcon.Error);
                    return;
                }

                var moduleUpdater = new EquipmentDatabaseUpdater(EquipmentDatabaseUpdater.EquipmentDatabaseMode.Modules);
                moduleUpdater.TryUpdate();

                var inverterUpdater = new EquipmentDatabaseUpdater(EquipmentDatabaseUpdater.EquipmentDatabaseMode.Inverters);
                inverterUpdater.TryUpdate();

                //this can only happen at startup as we don't have a new sessions command in the UI
                if (GuiRootViewModel.Instance.ScenarioManagerController.ScenarioControllers.Count == 0)
                {
                    mSessionProperties.RunAutoSessionWizard();
                }
                else
                {
                    if (!mSessionProperties.HasWeather())
                    {
                        mSessionProperties.ClickSelectWeatherStationBtn();
                    }
                }

                bool readingMeteoFile = false;
                bool meteoOverrideBecauseandAltStation = false;

                ChooseWeatherSourceViewModel meteoOverride = null;
                ChooseWeatherSourceViewModel altStationMeteoOverride = null;


                //see if we need to override the session's meteonorm data because it didn't have a valid location
                if (mSessionProperties.WeatherSummaryViewModel.ActiveStation.IsMeteoNorm() && SessionController.MeteonormIsAvailable())
                {
                    double altLong = mSessionProperties.WeatherSummaryViewModel.ActiveStation.SystemLongitude;
                    double altLat = mSessionProperties.WeatherSummaryViewModel.ActiveStation.SystemLatitude;

                    var popLong = mSessionProperties.SessionController.Session.Longitude;
                    var popLat = mSessionProperties.SessionController.Session.Latitude;

                    //compare long and lat to 3 decimal places
                    if (ManagedCore.Utility.Truncate(altLong, 3) != ManagedCore.Utility.Truncate(popLong, 3) ||
                        ManagedCore.Utility.Truncate(altLat, 3) != ManagedCore.Utility.Truncate(popLat, 3))
                    {
                        meteoOverride = new ChooseWeatherSourceViewModel
                        {
                            ActiveStation = mSessionProperties.WeatherSummaryViewModel.ActiveStation,
                            TimeZone = (int) mSessionProperties.WeatherSummaryViewModel.SessionController.Session.TimeZone,
                            Latitude = mSessionProperties.WeatherSummaryViewModel.SessionController.Session.Latitude,
                            Longitude = mSessionProperties.WeatherSummaryViewModel.SessionController.Session.Longitude,
                            WeatherSummaryViewModel = mSessionProperties.WeatherSummaryViewModel,
                            MinMaxTemperatureSource = MinMaxTemperatureSource.Custom,
                            WeatherDataSource = WeatherDataSource.Meteonorm,
                            MeteonormIsAvaliable = true
                        };
                        meteoOverride.ComputeData(true);

                        readingMeteoFile = true;
                    }
                }

                //see if we need to override the session's min max because it didn't have a valid location and it
                //the meteonorm source
                if (mSessionProperties.SessionController.MinMaxTemperatureSource == MinMaxTemperatureSource.Meteonorm)
                {
                    if (SessionController.MeteonormIsAvailable())
                    {
                        double altLong = mSessionProperties.WeatherSummaryViewModel.ActiveStation.SystemLongitude;
                        double altLat = mSessionProperties.WeatherSummaryViewModel.ActiveStation.SystemLatitude;

                        var popLong = mSessionProperties.SessionController.Session.Longitude;
                        var popLat = mSessionProperties.SessionController.Session.Latitude;

                        if (ManagedCore.Utility.Truncate(altLong, 3) != ManagedCore.Utility.Truncate(popLong, 3) ||
                            ManagedCore.Utility.Truncate(altLat, 3) != ManagedCore.Utility.Truncate(popLat, 3))
                        {

                            altStationMeteoOverride = new ChooseWeatherSourceViewModel
                            {
                                ActiveStation = mSessionProperties.WeatherSummaryViewModel.ActiveStation,
                                TimeZone = (int) mSessionProperties.WeatherSummaryViewModel.SessionController.Session.TimeZone,
                                Latitude = mSessionProperties.WeatherSummaryViewModel.SessionController.Session.Latitude,
                                Longitude = mSessionProperties.WeatherSummaryViewModel.SessionController.Session.Longitude,
                                WeatherSummaryViewModel = mSessionProperties.WeatherSummaryViewModel,
                                MinMaxTemperatureSource = MinMaxTemperatureSource.Meteonorm,
                                WeatherDataSource = WeatherDataSource.Epw,
                                MeteonormIsAvaliable = true
                            };
                            altStationMeteoOverride.ComputeData(true);

                            meteoOverrideBecauseandAltStation = true;
                        }
                    }
                }

                //apply the meteonorm weather data for the session location
                if (readingMeteoFile)
                {
                    // The corrections are applied as not undoable so they cannot be reverted as if
                    // the user had made them.
                    DoCommand.InvokeNotUndoable(new ChangeWeatherDataDoCommand(meteoOverride.MeteoNormStationViewModel, meteoOverride.MeteoNormWeatherData, mSessionProperties.WeatherSummaryViewModel));
                }

                //apply the meteonorm min max temps for the session location
                if (meteoOverrideBecauseandAltStation)
                {
                    DoCommand.InvokeNotUndoable(new MaxSessionTemperatureCommand(
                        altStationMeteoOverride.MeteonormMaxTemperature, mSessionProperties.WeatherSummaryViewModel.SessionController));
                    DoCommand.InvokeNotUndoable(new MinSessionTemperatureCommand(
                        altStationMeteoOverride.MeteonormMinTemperature, mSessionProperties.WeatherSummaryViewModel.SessionController));
                }
            }
            Logger.WriteLine("Exiting OnTimerTick");
        }

        /// <summary>
        /// The tests run in a fixed order: OEM build, CurrentCulture language, CurrentUICulture
        /// language, then the startup sample's location and files. The first hit sets the reason
        /// and returns true. Any exception returns false, which means the license check is not
        /// skipped.
        /// </summary>
        private bool SkipLicensingCheck(out SkipLicenseReason skipLicenseReason)
        {
            skipLicenseReason = SkipLicenseReason.None;

            try
            {
                //Telretia is an OEM and its build of PV Designer should not be subject to the license check
                if (mFredInterop.IsTelretiaBuild())
                {
                    skipLicenseReason = SkipLicenseReason.TelretiaBuild;
                    return true;
                }

                //if the culture is set to Japanese then we will skip the licensing check.  Japanese
                //PV Designer uses a different mechanism to check licenses than the rest of PV Designer (FLEXLM)
                var culture = Thread.CurrentThread.CurrentCulture;
                // Only names with exactly two parts match. "ja-JP" matches, while a neutral "ja"
                // (one part) or "zh-Hant-TW" (three parts) never does.
                var cultureParts = culture.Name.Split(new[] { '-' });
                if (cultureParts.Length == 2 &&
                    string.Compare(cultureParts[0], "ja", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    skipLicenseReason = SkipLicenseReason.Japanese;
                    return true;
                }

                if (cultureParts.Length == 2 &&
                    string.Compare(cultureParts[0], "de", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    skipLicenseReason = SkipLicenseReason.German;
                    return true;
                }

                //if the UICulture is set to Japanese then we will skip the licensing check.  Japanese
                //PV Designer uses a different mechanism to check licenses than the rest of PV Designer (FLEXLM)
                var UICulture = Thread.CurrentThread.CurrentUICulture;
                // The UI culture is tested separately because it can differ from CurrentCulture,
                // which SetCurrentCulture changes on its own.
                var UICultureParts = UICulture.Name.Split(new[] { '-' });
                if (UICultureParts.Length == 2 &&
                    string.Compare(UICultureParts[0], "ja", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    skipLicenseReason = SkipLicenseReason.Japanese;
                    return true;
                }

                if (UICultureParts.Length == 2 &&
                    string.Compare(UICultureParts[0], "de", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    skipLicenseReason = SkipLicenseReason.German;
                    return true;
                }

                // A startup session is set only when App passed both a name and a directory.
                // Otherwise the license skip does not depend on a session.
                if (mStartupSessionName != string.Empty && mStartupSessionDir != string.Empty)
                {
                    //three cases
                    //1) this is a sample outside the install directory
                    //2) this is a sample inside the install directory but on a different machine
                    //3) this is a sample inside the install directory and inside the install directory of this machine

                    //never any pc id or license file created inside the install directory, never
                    //(dev machine or any other machine will lead to collision)

                    var filepath = String.Format("{0}\\{1}", mStartupSessionDir, SessionController.SESSION_FILENAME);
                    var sess = Session.DeserializeSession(filepath, mStartupSessionName);

                    // A sample that cannot be read does not skip the license check.
                    if (sess == null)
                    {
                        return false;
                    }
                    //use this to create a PC ID and LC file
                    mTempSessionFromLicenseCheck = sess;
                    
                    double nonCryptoCheckLat = sess.Latitude;
                    double nonCryptoCheckLong = sess.Longitude;

                    // The bounds are inclusive. A sample whose stored latitude and longitude fall
                    // in this box skips the check as Japanese, whatever the current culture is.
                    if (nonCryptoCheckLat >= 22.923 && nonCryptoCheckLat <= 46.563 &&
                        nonCryptoCheckLong >= 122.6 && nonCryptoCheckLong <= 149.31)
                    {
                        //skip the licensing check for Japanese samples. PV Designer uses a different licensing
                        //mechanism in Japanese locales.
                        skipLicenseReason = SkipLicenseReason.Japanese;
                        return true;
                    }
                    
                    // Inclusive box tested only after the Japanese box. A point inside both would
                    // be reported as Japanese.
                    if (nonCryptoCheckLat >= 46.42 && nonCryptoCheckLat <= 55.39 &&
                        nonCryptoCheckLong >= 5.56 && nonCryptoCheckLong <= 17.38)
                    {
                        //skip the licensing check for German samples. PV Designer uses a different licensing
                        //mechanism in German locales.
                        skipLicenseReason = SkipLicenseReason.German;
                        return true;
                    }

                    //also need 38.4 and -122.8 and exactly four files with length of 94504  97841  98441  99961 in the
                    //session directory

                    //overflow issues - I checked all compares for double overflow and no issues
                    var isExactMatch = Math.Abs(nonCryptoCheckLat - 38.4) < .001 && 
                                       Math.Abs(nonCryptoCheckLong - (-122.8)) < .001;

                    //It's the Global Development Showcase sample
                    if (isExactMatch)
                    {
                        // Check to see if the session directory has the expected number of files
                        if (Directory.GetFiles(mStartupSessionDir, "*.xml").Count() != 4)
                        {
                            return false;
                        }

                        // This file is specific to the Global Development Showcase sample
                        // and not used for any other application functionality
                        var lengths = new[] {94504, 97841, 98441, 99961};
                        for (var i = 1; i <= 4; i++)
                        {
                            // Check to see if all of the directory files have the expected lengths
                            var filePath = Path.Combine(mStartupSessionDir, string.Format("GDS{0}.xml", i));
                            if (File.Exists(filePath))
                            {
                                var directoryFile = new FileInfo(filePath);
                                if (directoryFile.Length != lengths[i - 1])
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        //don't bother with the license code if it is this sample
                        skipLicenseReason = SkipLicenseReason.SampleSession;
                        return true;
                    }

                }
            }
            catch (Exception)
            {
                // Any failure in these tests keeps the license check.
                return false;
            }

            return false;
        }

        /// <summary>
        ///     Left this here for legacy reasons.
        /// </summary>
        private void CheckIt()
        {
            CheckedLicenseStatus = LicenseStatus.LicenseStatusValid;
        }

        private void OnShowDocHyperTextClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start(MgPath.InstallHelpPath);
            }
            catch (Exception)
            {
                MessageBox.Show(Locale.LoadString("STR_PVD_environment_error"), Locale.LoadString("STR_PVD_environment_error_caption"), MessageBox.MessageBoxIcon.Error);
            }
        }

        private string mStartupSessionName;
        private string mStartupSessionDir;
        private string mRunTagPath;


        /// <summary>
        /// Sets current session to the startup session
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMainWindowLoaded(object sender, RoutedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                //both these must be set to something as we need
                //some place to persist baseline performance
                var filepath = String.Format("{0}{1}", MgPath.ApplicationDataDir, SessionController.SESSION_FILENAME);
                // The baseline session is kept in the application data folder. If that file is
                // missing or unreadable, a new session with the same name is created, so
                // Session.Instance is never left null.
                var sess = Session.DeserializeSession(filepath, "PerformanceBaseline");
                Session.Instance = sess ??
                    new Session("PerformanceBaseline", MgPath.ApplicationDataDir);
            }
        }

        /// <summary>
        /// Releases the current session when the main window closes.
        /// </summary>
        private void OnMainWindowClosed(object sender, EventArgs e)
        {
            // Closing the main window releases the current session.
            Session.Instance = null;
        }

        private void OnRunScriptClicked(object sender, RoutedEventArgs e)
        {
            var titleCap = "MSG_PVD_Test";
            var selectedFileName = string.Empty;
            var filter = "MSG_PVD_Select_test_script|*.txt";
            var startUpFolder = MgPath.ScriptsDir;

            var initialFileName = DoCommandTesterScriptGenerator.ScriptFileName;

            var resultFileDlg = LocalUserSettings.GetOpenFileNameFromUser(titleCap, filter,
                     ref selectedFileName, initialFileName, startUpFolder);

            if (resultFileDlg)
            {
                mTestScriptProgressViewModel = new TestScriptProgressViewModel();
                //count the lines to set the max
                var lineCount = 0; 
                // The line count becomes the progress maximum. An empty script gives 0.
                using (StreamReader sr = File.OpenText(selectedFileName))
                {
                    while ((sr.ReadLine()) != null)
                    {
                        lineCount++;
                    }
                }
                mTestScriptProgressViewModel.ProgressMaximum = lineCount;

                mTestScriptProgessView = new TestScriptProgessView {DataContext = mTestScriptProgressViewModel};
                // The script runs on a pool thread while ShowDialog blocks the UI thread. The
                // worker closes the dialog through the dispatcher.
                mTestScriptProgessView.Loaded += (s, args) =>
                    ThreadPool.QueueUserWorkItem(RunScriptInWorkerThread, selectedFileName);
                try
                {
                    mTestScriptProgessView.ShowDialog();
                }
                catch
                {
                    if (mTestScriptProgessView.IsLoaded)
                    {
                        mTestScriptProgessView.Close();
                    }
                    throw new ApplicationException("Error when trying to show the test script progress dialog.");
                }
            }
        }

        private void RunScriptInWorkerThread(object scriptFileName)
        {
            try
            {
                DoCommandTester.RunScript(scriptFileName as string);
                // Invoke is synchronous, so the worker waits until the dialog is closed and the
                // message has been dismissed.
                Dispatcher.Invoke(new Action(()=>
                    {
                    if (mTestScriptProgessView.IsLoaded) { mTestScriptProgessView.Close(); }
                    MessageBox.Show(scriptFileName as string, "MSG_PVD_finished",
                    MessageBox.MessageBoxIcon.Information);
                    }));
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(
                    new Action(()=>
                        {
                        if (mTestScriptProgessView.IsLoaded) { mTestScriptProgessView.Close(); } 
                        MessageBox.Show(ex.Message,Locale.LoadString("STR_PVD_error"),MessageBox.MessageBoxIcon.Error);
                        }));
            }
            finally
            {
                //part of the threadpool delegate
                Dispatcher.Invoke(new Action(OnFinishedScript));

            }
        }

        private void OnFinishedScript()
        {
            if (mTestScriptProgessView.IsLoaded)
            {
                mTestScriptProgessView.Close();
            }
            // Clear the view model so a finished run's progress data is not reused by the next
            // script.
            mTestScriptProgressViewModel = null;
        }
        
        private void OnGenerateScriptClicked(object sender, RoutedEventArgs e)
        {
            DoCommandTesterScriptGenerator.Generate();
        }
    }
}

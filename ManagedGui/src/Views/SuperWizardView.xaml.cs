/*
 * Runs a multi-page wizard dialog that collects a scenario name, a module and an inverter (from
 * the database or a custom file), the layout plane's size and orientation, how modules fill the
 * plane and are strung to inverters, and, for session wizards, a weather source. The constructor
 * loads custom equipment used earlier and hooks DataContextChanged. OnLoaded restores earlier
 * choices from ApplicationSettings, builds the bindings that drive page error states, and seeds
 * the SuperWizardViewModel. Only after that does it set mIsLoaded, which lets
 * OnModelPropertyChanged regenerate modules and strings as parameters change. Finish or Cancel
 * sets DialogResult. OnDialogClosed writes accepted choices back to the scenario and to settings,
 * then clears the static scenario-name list and instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Xml;
using System.Xml.Serialization;
using ManagedCore;
using ManagedCore.Weather.WeatherDataModels;
using ManagedGui.MvvmFoundation;
using ManagedGui.ViewModels;
using ManagedLocale;
using Syncfusion.Windows.Shared;

namespace ManagedGui.Views
{
    /// <summary>
    /// Interaction logic for SuperWizardView.xaml
    /// </summary>
    public partial class SuperWizardView : Dialog
    {
        /// <summary>
        /// Static, so it is shared by every wizard instance. OnLoaded appends the name of each
        /// scenario in the session's ScenarioManager, and OnDialogClosed empties it again whether
        /// the dialog was accepted or cancelled.
        /// </summary>
        public static readonly System.Collections.ObjectModel.Collection<string> mCurrentScenarioNames = new System.Collections.ObjectModel.Collection<string>();

        #region Private Member Variables

        // The currently open instance (so subscribers can find the parent)
        private static SuperWizardView mInstance = null;
        /// <summary>
        /// Stays false until the end of OnLoaded. While it is false, OnModelPropertyChanged ignores
        /// every change, so the many model properties set during initialization do not each trigger
        /// a module regeneration.
        /// </summary>
        private Boolean mIsLoaded;
        /// <summary>
        /// Set by Length or Width changes. OnDefineLayoutPlaneAreaPageUnloaded or
        /// OnWizardFinishClick consumes it by regenerating and restringing modules and then
        /// resetting it to false.
        /// </summary>
        private Boolean mLayoutChanged;
        /// <summary>
        /// Created on first read of ConfirmWeatherSourceCommand and reused after that.
        /// </summary>
        private RelayCommand mConfirmWeatherSource;

        #endregion

        #region Constructors

        /// <summary>
        /// Also records itself as the static Instance. Any later construction overwrites that
        /// reference until OnDialogClosed sets it to null.
        /// </summary>
        public SuperWizardView()
        {
            // Must run first, because every named element used below (the wizard, pages, previews
            // and dummyBtn) is null until the XAML has been loaded.
            InitializeComponent();
            // Runs before OnLoaded, which reads the database singletons' CustomEquipment to decide
            // whether the custom radio buttons start checked.
            SuperWizardView.LoadPreviousCustomEquipment();

            // Every wizard type starts here. OnLoaded then moves a Session wizard to the welcome
            // page and a Layout wizard to the plane area page.
            this.mSuperWizard.SelectedItem = this.mNewDesignNameAndEquipmentPage;

            // Remember the open instance
            mInstance = this;

            // Fits narrow screens by making the dialog 20 pixels narrower than the screen, capped
            // at 1260. For example, a 1024-wide screen gives Math.Min(1260, 1004) = 1004.
            if (SystemParameters.PrimaryScreenWidth < 1280)
            {
                this.Width = Math.Min(1260, SystemParameters.PrimaryScreenWidth - 20);
            }
            // Screens shorter than 1024 get at most 700, or screen height minus 50. A 768-high
            // screen gives Math.Min(700, 718) = 700, and a 720-high screen gives 670.
            if (SystemParameters.PrimaryScreenHeight < 1024)
            {
                this.Height = Math.Min(700, SystemParameters.PrimaryScreenHeight - 50);
            }
            // The weather page's view model is built from the new DataContext, so it is assigned
            // through this handler and not in the constructor.
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);

            Binding bind = new Binding("IsEnabled") { Source = dummyBtn };
            // Inverts the value so an enabled dummyBtn (true) means HasErrors is false, and a
            // disabled one means true.
            InvertBooleanConverter converter = new InvertBooleanConverter();
            bind.Converter = converter;
            // The weather page counts as errored while the hidden button is disabled; IsEnabled
            // reflects the command's CanExecute through the invert converter, so
            // CanConfirmWeatherSource gates navigation past this page.
            mChooseWeatherPage.SetBinding(WizardPage.HasErrorsProperty, bind);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Exposes the wizard control. Its SuperWizardType (Session, Design or Layout) selects
        /// which setup path OnLoaded, Finish and OnDialogClosed follow.
        /// </summary>
        public SuperWizard SuperWizard
        {
            get
            {
                return mSuperWizard;
            }
        }

        /// <summary>
        /// Get the singleton instance
        /// </summary>
        public static SuperWizardView Instance
        {
            // Non-null only between construction and OnDialogClosed.
            get
            {
                return SuperWizardView.mInstance;
            }
        }

        #endregion

        /// <summary>
        /// First shares the wizard view model with the three plane previews. Then, only when the
        /// weather summary has a SessionController, it builds a new ChooseWeatherSourceViewModel
        /// from that session's location, temperature limits and active station. Without a
        /// SessionController, the weather control's DataContext is left unchanged.
        /// </summary>
        void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.mFillLayoutPlaneWithModulesPagePvLayoutPlanePreview.DataContext = this.DataContext;
            this.mStringModulesPagePvLayoutPlanePreview.DataContext = this.DataContext;
            this.mDefineLayoutPlaneAreaPagePvLayoutPlanePreview.DataContext = this.DataContext;

            // The handler requires the new DataContext to be a SuperWizardViewModel with a
            // WeatherSummaryViewModel; otherwise the `as` cast yields null and the next line
            // throws NullReferenceException.
            SuperWizardViewModel model = this.DataContext as SuperWizardViewModel;
            if (model.WeatherSummaryViewModel.SessionController != null)
            {
                ChooseWeatherSourceViewModel vm = new ChooseWeatherSourceViewModel();
                // This is only the starting station; it is replaced below when the station is a
                // valid MeteoNorm one.
                vm.ActiveStation = model.WeatherSummaryViewModel.ActiveStation;
                // Session is cast to BelroVel.MgSession; any other session type throws
                // InvalidCastException here.
                vm.TimeZone = (Int32)((BelroVel.MgSession)model.WeatherSummaryViewModel.SessionController.Session).TimeZone;
                vm.Latitude = ((BelroVel.MgSession)model.WeatherSummaryViewModel.SessionController.Session).Latitude;
                vm.Longitude = ((BelroVel.MgSession)model.WeatherSummaryViewModel.SessionController.Session).Longitude;
                vm.WeatherSummaryViewModel = model.WeatherSummaryViewModel;

                // The min/max temperature source and limits come from the SessionController, not
                // from the session object.
                vm.MinMaxTemperatureSource = model.WeatherSummaryViewModel.SessionController.MinMaxTemperatureSource;
                vm.MinTemperature = model.WeatherSummaryViewModel.SessionController.MinTemperature;
                vm.MaxTemperature = model.WeatherSummaryViewModel.SessionController.MaxTemperature;
                // Checked through the static SessionController method, independently of the
                // session being shown.
                vm.MeteonormIsAvaliable = SessionController.MeteonormIsAvailable();

                // A valid MeteoNorm station switches the source to WeatherDataSource.Meteonorm and
                // copies the session's current weather data. It then replaces ActiveStation with a
                // placeholder station that has a localized name, NaN coordinates and an empty
                // source, and is marked IsValid = false.
                if (vm.ActiveStation.IsValid && vm.ActiveStation.IsMeteoNorm())
                {
                    vm.WeatherDataSource = WeatherDataSource.Meteonorm;
                    vm.MeteoNormWeatherData = model.WeatherSummaryViewModel.SessionController.Session.WeatherData;
                    Station s = new Station()
                    {
                        Name = Locale.LoadString("ID_METEONORM_IMPORT"),
                        Longitude = Double.NaN,
                        Latitude = Double.NaN,
                        Source = String.Empty
                    };
                    StationViewModel sm = new StationViewModel(s) { IsValid = false };
                    vm.ActiveStation = sm;
                }
                else
                {
                    // Any other station, including an invalid one, leaves the source as Epw.
                    vm.WeatherDataSource = WeatherDataSource.Epw;
                }

                // UpdateMeteonormCheck is called only when LanlevioServer.IsAvailiable() returns
                // true.
                if (LanlevioServer.IsAvailiable())
                {
                    vm.UpdateMeteonormCheck();
                }

                // CanConfirmWeatherSource and OnWizardFinishClick later read this back by casting
                // mChooseWeatherSource.DataContext to ChooseWeatherSourceViewModel.
                this.mChooseWeatherSource.DataContext = vm;
            }
        }

        /// <summary>
        /// Event raised when the a property changes on the model
        /// </summary>
        void OnModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Blocks every change raised while OnLoaded seeds the model. Changes raised before the
            // handler is attached, or before mIsLoaded is set, are never replayed.
            if (!this.mIsLoaded)
                return;

            // Property names not listed here are ignored.
            switch (e.PropertyName)
            {
                // The plane's size changes only mark the layout dirty; regeneration is deferred
                // until the plane area page unloads or Finish is clicked.
                case "Length":
                case "Width":
                    {
                        this.mLayoutChanged = true;
                    }
                    break;
                case "LimitFillRule":
                case "MaxKwp":
                case "MaxNumModules":
                case "HorizontalSpacing":
                case "VerticalSpacing":
                case "ModuleHorizontalAlignment":
                case "ModuleVerticalAlignment":
                    {
                        // The order matters: modules are regenerated first, the inverter spinner
                        // is then capped at the new module count, and only then are modules
                        // strung. With 24 modules, MaxValue becomes 24; with 0 modules, Math.Max
                        // keeps it at 1.
                        SuperWizardViewModel model = this.DataContext as SuperWizardViewModel;
                        model.GenerateModulesFromLayoutParameters();
                        this.mNumOfInverters.MaxValue = Math.Max(1, model.PvModules.Count);
                        model.StringPvModules();

                        // The fill preview is redrawn only while its page is shown; otherwise
                        // OnFillLayoutPlaneWithModulesPageLoaded rebuilds it when the page
                        // appears.
                        if (this.SuperWizard.SelectedItem as WizardPage == this.mFillLayoutPlaneWithModulesPage)
                        {
                            this.mFillLayoutPlaneWithModulesPagePvLayoutPlanePreview.ClearPvModuleContents();
                            foreach (PvModule module in model.PvModules)
                            {
                                this.mFillLayoutPlaneWithModulesPagePvLayoutPlanePreview.AddPvModule(module);
                            }
                        }
                    }
                    break;
                case "NumOfInverters":
                    {
                        SuperWizardViewModel model = this.DataContext as SuperWizardViewModel;
                        // DoNotUpdateModel marks a change the model makes itself, which does not
                        // re-string; note this returns out of the handler, not just the case.
                        if (model.DoNotUpdateModel)
                            return;
                        // Changing the inverter count only restrings the existing modules; it does
                        // not regenerate them.
                        model.StringPvModules();

                        if (this.SuperWizard.SelectedItem as WizardPage == this.mStringModulesPage)
                        {
                            // Only the string adorner is refreshed here, because the module shapes
                            // themselves did not change.
                            this.mStringModulesPagePvLayoutPlanePreview.RefrishStringAdorner();
                        }
                    }
                    break;
                // Unlike the inverter count, the string length always re-strings, even while
                // DoNotUpdateModel is set (the model clamps it as it regenerates the modules).
                case "NumberOfModulesPerString":
                    {
                        SuperWizardViewModel model = this.DataContext as SuperWizardViewModel;
                        // Restrings the existing modules without regenerating them.
                        model.StringPvModules();

                        if (this.SuperWizard.SelectedItem as WizardPage == this.mStringModulesPage)
                        {
                            this.mStringModulesPagePvLayoutPlanePreview.RefrishStringAdorner();
                        }
                    }
                    break;
                case "NumberOfRows":
                case "PvModuleOrientation":
                    {
                        SuperWizardViewModel model = this.DataContext as SuperWizardViewModel;
                        // Same early return as in the NumOfInverters case: it leaves the whole
                        // handler.
                        if (model.DoNotUpdateModel)
                            return;
                        // Row count and orientation change the module grid itself, so this runs
                        // the same regenerate, cap and string sequence as the fill parameters
                        // above.
                        model.GenerateModulesFromLayoutParameters();
                        this.mNumOfInverters.MaxValue = Math.Max(1, model.PvModules.Count);
                        model.StringPvModules();

                        if (this.SuperWizard.SelectedItem as WizardPage == this.mFillLayoutPlaneWithModulesPage)
                        {
                            this.mFillLayoutPlaneWithModulesPagePvLayoutPlanePreview.ClearPvModuleContents();
                            foreach (PvModule module in model.PvModules)
                            {
                                this.mFillLayoutPlaneWithModulesPagePvLayoutPlanePreview.AddPvModule(module);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Event raised when the 'Cancel' button is clicked
        /// </summary>
        void OnWizardCancelClick(object sender, RoutedEventArgs e)
        {
            // With DialogResult false, OnDialogClosed skips all saving but still clears
            // mCurrentScenarioNames and mInstance.
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Preselects a manufacturer, then a model, in a pair of combo boxes. If either name is
        /// null, it picks the first entry of each (or -1 when a box is empty). An unknown
        /// manufacturer falls back to index 0, and an unknown model falls back to the first
        /// equipment entry.
        /// </summary>
        private void getCurrentEquipmentIfExist(ComboBox cbManufacturers, ComboBox cbEquipments, String manufacturer, string model)
        {
            if (manufacturer == null || model == null)
            {
                cbManufacturers.SelectedIndex = cbManufacturers.Items.Count > 0 ? 0 : -1;
                cbEquipments.SelectedIndex = cbEquipments.Items.Count > 0 ? 0 : -1;                
            }
            else
            {
                // IndexOf matches the manufacturer item by equality, so the manufacturer combo is
                // expected to hold plain strings.
                int index = cbManufacturers.Items.IndexOf(manufacturer);
                cbManufacturers.SelectedIndex = (index == -1) ? 0 : index;
                bool found = false;
                // Each item is cast to Equipment, so every entry of the equipment combo must be an
                // Equipment. The match compares Model only, not the manufacturer.
                foreach (Equipment item in cbEquipments.Items)
                {
                    if (item.Model == model)
                    {
                        cbEquipments.SelectedItem = item;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    // Used when the equipment list has no item with this model.
                    cbEquipments.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Loads the custom module and inverter used last time, if none is set yet
        /// </summary>
        private static void LoadPreviousCustomEquipment()
        {            
            // Runs only when no custom module is loaded yet, so an already loaded one survives
            // reopening the wizard. The module and inverter blocks are independent: a failure in
            // one does not stop the other.
            if ((ModuleDatabase.Instance.CustomEquipment == null))
            {
                StreamReader sr = null;
                try
                {
                    // The path that OnLoadCustomModuleClicked stores after a successful load.
                    String fileName = ApplicationSettings.Instance.GetValue(ApplicationSettings.PreviousCustomModuleFullPath);
                    // An empty setting or a file that no longer exists is skipped silently, with
                    // no message.
                    if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                    {
                        sr = new StreamReader(fileName);
                        XmlSerializer x = new XmlSerializer(typeof(ManagedCore.ModuleDefinition));
                        // Deserializes a ModuleDefinition and stores it through its Equipment
                        // base. The reader prohibits DTD processing, so a file containing a DTD
                        // throws XmlException and ends up in the catch below.
                        ModuleDatabase.Instance.CustomEquipment = (Equipment)(ManagedCore.ModuleDefinition)x.Deserialize(XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }));
                    }
                }
                catch (Exception)
                {
                    // Any failure (unreadable file, malformed XML, wrong root element, failed
                    // cast) shows this message and leaves CustomEquipment null.
                    MessageBox.Show(Locale.LoadString("ID_OPEN_CUSTOM_MODULE_CATCH_ERROR_MESSAGE"), Locale.LoadString("ID_ERROR_MESSAGE_BOX_TITLE"), MessageBox.MessageBoxIcon.Error);
                }
                finally
                {
                    // Runs in finally so the file is closed after both success and failure.
                    if (sr != null)
                        sr.Close();
                }
            }
            // Same steps as the module block, using the inverter settings key, type and error
            // message.
            if ((InverterDatabase.Instance.CustomEquipment == null))
            {
                StreamReader sr = null;
                try
                {
                    String fileName = ApplicationSettings.Instance.GetValue(ApplicationSettings.PreviousCustomInverterFullPath);
                    if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                    {
                        sr = new StreamReader(fileName);
                        XmlSerializer x = new XmlSerializer(typeof(ManagedCore.InverterDefinition));
                        InverterDatabase.Instance.CustomEquipment = (Equipment)(ManagedCore.InverterDefinition)x.Deserialize(XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }));
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show(Locale.LoadString("ID_OPEN_CUSTOM_INVERTER_CATCH_ERROR_MESSAGE"), Locale.LoadString("ID_ERROR_MESSAGE_BOX_TITLE"), MessageBox.MessageBoxIcon.Error);
                }
                finally
                {
                    if (sr != null)
                        sr.Close();
                }
            }
        }

        /// <summary>
        /// Returns the combo's selected item when the database radio is checked. That result is
        /// null if nothing is selected or the item is not a ModuleDefinition. Otherwise it returns
        /// the loaded custom module, which may be null or of another Equipment type.
        /// </summary>
        private ModuleDefinition getModuleDefinitionFromUI()
        {
            if (this.mModuleContentCtrl.GetDatabaseRadioButton().IsChecked.Value)
            {
                return this.mModuleContentCtrl.GetEquipmentComboBox().SelectedItem as ModuleDefinition;
            }
            else
            {
                return ModuleDatabase.Instance.CustomEquipment as ModuleDefinition;
            }
        }

        /// <summary>
        /// Inverter counterpart of getModuleDefinitionFromUI: the database combo selection when
        /// that radio is checked, otherwise InverterDatabase's custom equipment as an
        /// InverterDefinition.
        /// </summary>
        private InverterDefinition getInverterDefinitionFromUI()
        {
            if (this.mInverterContentCtrl.GetDatabaseRadioButton().IsChecked.Value)
            {
                return this.mInverterContentCtrl.GetEquipmentComboBox().SelectedItem as InverterDefinition;
            }
            else
            {
                return InverterDatabase.Instance.CustomEquipment as InverterDefinition;
            }
        }

        /// <summary>
        /// Writes results only when the wizard was accepted. Its last two steps run on every close.
        /// </summary>
        protected override void OnDialogClosed(object sender, EventArgs e)
        {
            base.OnDialogClosed(sender, e);
            SuperWizardViewModel vm = this.DataContext as SuperWizardViewModel;
            if (this.DialogResult == true)
            {

                // Plane geometry and the inverter rebuild apply only to Session and Design
                // wizards; Layout wizards skip to the module settings below.
                if (mSuperWizard.SuperWizardType == SuperWizard.WizardType.Session || mSuperWizard.SuperWizardType == SuperWizard.WizardType.Design)
                {
                    // Runs only in manual layout mode, which the auto-layout Unchecked handler
                    // selects.
                    if (vm.LayoutModePath != SuperWizardViewModel.Mounting_Path.ExistingLayoutMode)
                    {
                        float oazimuth, oslope;
                        // Overrides only the first layout plane, and only when
                        // InheritAzimuthAndTiltFromSkylines returns true.
                        if (vm.Scenario.ParentScenarioManager.ParentSession.InheritAzimuthAndTiltFromSkylines(out oazimuth, out oslope))
                        {
                            vm.Scenario.MountingModel.PvLayoutPlanes[0].Azimuth = oazimuth;
                            vm.Scenario.MountingModel.PvLayoutPlanes[0].Slope = oslope;
                        }

                        // Replaces every existing inverter with a single new one of the chosen
                        // definition, with one new string added to its first DC connection.
                        vm.Scenario.PvInverters.Clear();                        
                        PvInverter inverter = new PvInverter(vm.InverterDefinition, vm.Scenario);
                        inverter.PvInverterDcConnections[0].AddNewPvString(vm.Scenario);
                        vm.Scenario.PvInverters.Add(inverter);
                    }

                    // OnLoaded reads these back and accepts only length and width in 1..100,
                    // azimuth in 0..359 and slope in 0..90. A value outside those ranges is
                    // replaced by the default next time.
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousWizardPlaneWidth, vm.Width);
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousWizardPlaneLength, vm.Length);
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousWizardPlaneAzimuth, vm.Azimuth);
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousWizardPlaneSlope, vm.Slope);
                }

                // Enums are stored as their names via the invariant culture; OnLoaded parses them
                // back with Enum.Parse, ignoring case.
                ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousWizardModuleOrientation, Convert.ToString(vm.PvModuleOrientation, CultureInfo.InvariantCulture));
                ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousWizardSystemSizeEnum, Convert.ToString(vm.LimitFillRule, CultureInfo.InvariantCulture));
                ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousWizardModuleHorizontalAlignment, Convert.ToString(vm.ModuleHorizontalAlignment, CultureInfo.InvariantCulture));
                ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousWizardModuleVerticalAlignment, Convert.ToString(vm.ModuleVerticalAlignment, CultureInfo.InvariantCulture));

                // These fill settings are saved for every wizard type, Layout included.
                ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousWizardModuleHorizontalSpacing, vm.HorizontalSpacing);
                ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousWizardModuleVerticalSpacing, vm.VerticalSpacing);
                ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousWizardMaxKwp, vm.MaxKwp);
                ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousWizardMaxNumModules, vm.MaxNumModules);

                // Every accepted wizard, whatever its type, sets the scenario's module, inverter
                // and name from the view model.
                vm.Scenario.ModuleDefinition = vm.ModuleDefinition;
                vm.Scenario.InverterDefinition = vm.InverterDefinition;
                vm.Scenario.Name = vm.ScenarioName;

                #region save current selected equipment, so that the next time, they may become default selection

                // Database equipment is remembered by manufacturer and model so OnLoaded can look
                // it up again; "Static" marks database and "Custom" custom as the source, and custom
                // equipment is found again through its saved file path.
                if (vm.ModuleDefinition.Source == Equipment.EquipmentSource.Database)
                {
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.LastModuleManfacturer, vm.ModuleDefinition.Manufacturer);
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.LastModuleModel, vm.ModuleDefinition.Model);
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousModuleSource, "Static");
                }
                else
                {
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousModuleSource, "Custom");
                }

                // Same rule as for the module: manufacturer and model are saved only for database
                // inverters.
                if (vm.InverterDefinition.Source == Equipment.EquipmentSource.Database)
                {                    
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.LastInverterManfacturer, vm.InverterDefinition.Manufacturer);
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.LastInverterModel, vm.InverterDefinition.Model);
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousInverterSource, "Static");
                }
                else
                {
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousInverterSource, "Custom");
                }
                #endregion
            }
            // Runs on every close, accepted or not, so Instance returns null afterwards and the
            // next wizard rebuilds the name list from scratch.
            mCurrentScenarioNames.Clear();
            mInstance = null;
        }

        /// <summary>
        /// Event raised when the 'Finish' button is clicked
        /// </summary>
        void OnWizardFinishClick(object sender, RoutedEventArgs e)
        {

            // For a session wizard, weather data is prepared first, in this order: ComputeData on
            // the view model, then DownloadSelectedStation on the control, then SetupEpwResults.
            if (this.SuperWizard.SuperWizardType == SuperWizard.WizardType.Session)
            {
                ChooseWeatherSourceViewModel vm = this.mChooseWeatherSource.DataContext as ChooseWeatherSourceViewModel;
                vm.ComputeData();
                this.mChooseWeatherSource.DownloadSelectedStation();
                vm.SetupEpwResults();
            }
            SuperWizardViewModel model = this.DataContext as SuperWizardViewModel;

            // Uses the same test as OnNewDesignNameAndEquipmentPagePageClose, plus a check that
            // the name page is the current page. Finishing directly from that page therefore
            // commits the combo selections the same way that leaving the page does.
            if (this.mSuperWizard.SuperWizardType != SuperWizard.WizardType.Layout && this.mSuperWizard.SelectedItem == this.mNewDesignNameAndEquipmentPage && model.LayoutModePath != SuperWizardViewModel.Mounting_Path.ExistingLayoutMode && !this.mNewDesignNameAndEquipmentPage.HasErrors)
            {
                ManagedCore.ModuleDefinition newlselectedModuleDefinition = getModuleDefinitionFromUI();
                // The view model is assigned only when the UI yields a different definition
                // object.
                if (model.ModuleDefinition != newlselectedModuleDefinition)
                {
                    model.ModuleDefinition = newlselectedModuleDefinition;
                }
                ManagedCore.InverterDefinition newInverterDefinition = getInverterDefinitionFromUI();
                if (model.InverterDefinition != newInverterDefinition)
                {
                    model.InverterDefinition = newInverterDefinition;
                }
            }

            

            // Applies any pending Length/Width change, as OnDefineLayoutPlaneAreaPageUnloaded
            // would, before the dialog closes.
            if (this.mLayoutChanged)
            {
                model.GenerateModulesFromLayoutParameters();
                this.mNumOfInverters.MaxValue = Math.Max(1, model.PvModules.Count);
                model.StringPvModules();

                this.mLayoutChanged = false;
            }

            // Setting DialogResult to true before Close makes OnDialogClosed take its saving path.
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Event raised when the SuperWizardView control is loaded
        /// </summary>
        void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Requires the DataContext to already be a SuperWizardViewModel. It is attached to the
            // model's PropertyChanged here, but that handler stays inactive until mIsLoaded is set
            // at the end.
            ManagedCore.Logger.WriteLine("OnLoaded");
            base.OnLoaded(sender, e);

            SuperWizardViewModel model = this.DataContext as SuperWizardViewModel;
            model.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnModelPropertyChanged);

            switch (mSuperWizard.SuperWizardType)
            {
                case SuperWizard.WizardType.Session:
                case SuperWizard.WizardType.Design:
                    {
                        // Attaches the new, edit, load and save-as click handlers on both
                        // equipment panes; each call adds another set.
                        setupStateChanged();

                        // These four settings exist only if an earlier accepted wizard used
                        // database equipment; OnDialogClosed writes them.
                        string lastSelectedModuleManufacturer = ApplicationSettings.Instance.GetValue(ApplicationSettings.LastModuleManfacturer);
                        string lastSelectedModuleModel = ApplicationSettings.Instance.GetValue(ApplicationSettings.LastModuleModel);
                        string lastSelectedInverterManufacturer = ApplicationSettings.Instance.GetValue(ApplicationSettings.LastInverterManfacturer);
                        string lastSelectedInverterModel = ApplicationSettings.Instance.GetValue(ApplicationSettings.LastInverterModel);

                        Equipment inverter = null;
                        Equipment module = null;
                        // Searches the saved manufacturer's inverters for an exact model match. If
                        // either setting is null, the manufacturer returns no list, or no model
                        // matches, it falls back to the database default.
                        if (lastSelectedInverterManufacturer != null && lastSelectedInverterModel != null)
                        {
                            List<Equipment> inverters = InverterDatabase.Instance.GetEquipmentOfManufacturer(lastSelectedInverterManufacturer);
                            if (inverters != null)
                            {
                                foreach (Equipment item in inverters)
                                {
                                    if (item.Model == lastSelectedInverterModel)
                                    {
                                        inverter = item;
                                        break;
                                    }
                                }
                            }
                        }
                        if (inverter == null)
                        {
                            inverter = InverterDatabase.Instance.GetDefaultEquipment();
                        }

                        // Same lookup for the module, falling back to ModuleDatabase's default
                        // equipment.
                        if (lastSelectedModuleManufacturer != null && lastSelectedModuleModel != null)
                        {

                            List<Equipment> modules = ModuleDatabase.Instance.GetEquipmentOfManufacturer(lastSelectedModuleManufacturer);
                            if (modules != null)
                            {
                                foreach (Equipment item in modules)
                                {
                                    if (item.Model == lastSelectedModuleModel)
                                    {
                                        module = item;
                                        break;
                                    }
                                }
                            }
                        }
                        if (module == null)
                        {
                            module = ModuleDatabase.Instance.GetDefaultEquipment();
                        }

                        String moduleSource = ApplicationSettings.Instance.GetValue(ApplicationSettings.PreviousModuleSource);
                        // The custom radio is checked only when the saved source is something
                        // other than "Static" and a custom module is actually loaded. For example,
                        // if the source is "Custom" but the file failed to load at construction,
                        // the database radio is used.
                        if (String.IsNullOrEmpty(moduleSource) || moduleSource == "Static" || ModuleDatabase.Instance.CustomEquipment == null)
                        {
                            this.mModuleContentCtrl.GetDatabaseRadioButton().IsChecked = true;
                        }
                        else
                        {
                            this.mModuleContentCtrl.GetCustomRadioButton().IsChecked = true;
                        }

                        String inverterSource = ApplicationSettings.Instance.GetValue(ApplicationSettings.PreviousInverterSource);
                        // Same rule for the inverter pane, based on PreviousInverterSource and
                        // InverterDatabase's custom equipment.
                        if (String.IsNullOrEmpty(inverterSource) || inverterSource == "Static" || InverterDatabase.Instance.CustomEquipment == null)
                        {
                            this.mInverterContentCtrl.GetDatabaseRadioButton().IsChecked = true;
                        }
                        else
                        {
                            this.mInverterContentCtrl.GetCustomRadioButton().IsChecked = true;
                        }

                        #region Init

                        // The combos are preselected even when the custom radio is checked, so
                        // switching back to the database shows the last used item.
                        getCurrentEquipmentIfExist(this.mModuleContentCtrl.GetManufacturerComboBox(), this.mModuleContentCtrl.GetEquipmentComboBox(), module.Manufacturer, module.Model);
                        getCurrentEquipmentIfExist(this.mInverterContentCtrl.GetManufacturerComboBox(), this.mInverterContentCtrl.GetEquipmentComboBox(), inverter.Manufacturer, inverter.Model);
                        #endregion

                        #region Set bindings
                        // The converter receives values in the order they are added: name text,
                        // module manufacturer index, module equipment index, inverter manufacturer
                        // index, inverter equipment index, module combo, module custom equipment,
                        // module custom checked, inverter custom equipment, inverter custom
                        // checked, inverter combo, and auto-layout checked. Reordering these lines
                        // changes what each converter slot receives.
                        MultiBinding mb = new MultiBinding { Converter = new NewScenarioPageOkBtnEnabledConverter() };
                        Binding bind = new Binding { Source = mNameTextBox, Path = new PropertyPath("TextDataTemplate") };
                        mb.Bindings.Add(bind);

                        Binding bindingm1 = new Binding() { Source = this.mModuleContentCtrl.GetManufacturerComboBox(), Path = new PropertyPath("SelectedIndex") };
                        mb.Bindings.Add(bindingm1);
                        Binding bindingm2 = new Binding() { Source = this.mModuleContentCtrl.GetEquipmentComboBox(), Path = new PropertyPath("SelectedIndex") };
                        mb.Bindings.Add(bindingm2);

                        Binding bindingi1 = new Binding() { Source = this.mInverterContentCtrl.GetManufacturerComboBox(), Path = new PropertyPath("SelectedIndex") };
                        mb.Bindings.Add(bindingi1);
                        Binding bindingi2 = new Binding() { Source = this.mInverterContentCtrl.GetEquipmentComboBox(), Path = new PropertyPath("SelectedIndex") };
                        mb.Bindings.Add(bindingi2);

                        // A binding with a Source and no Path yields the ComboBox object itself,
                        // not one of its properties.
                        Binding bindingm3 = new Binding() { Source = this.mModuleContentCtrl.GetEquipmentComboBox() };
                        mb.Bindings.Add(bindingm3);
                        Binding bindingm4 = new Binding() { Source = ModuleDatabase.Instance, Path = new PropertyPath("CustomEquipment") };
                        mb.Bindings.Add(bindingm4);
                        Binding bindingm5 = new Binding() { Source = this.mModuleContentCtrl.GetCustomRadioButton(), Path = new PropertyPath("IsChecked") };
                        mb.Bindings.Add(bindingm5);

                        Binding bindingi4 = new Binding() { Source = InverterDatabase.Instance, Path = new PropertyPath("CustomEquipment") };
                        mb.Bindings.Add(bindingi4);
                        Binding bindingi5 = new Binding() { Source = this.mInverterContentCtrl.GetCustomRadioButton(), Path = new PropertyPath("IsChecked") };
                        mb.Bindings.Add(bindingi5);
                        Binding bindingi3 = new Binding() { Source = this.mInverterContentCtrl.GetEquipmentComboBox() };
                        mb.Bindings.Add(bindingi3);
                        Binding bindingi6 = new Binding() { Source = this.mAutoLayoutModePath, Path = new PropertyPath("IsChecked") };
                        mb.Bindings.Add(bindingi6);

                        // The module save-as button is enabled from the module equipment index and
                        // combo. The bindings are shared with mb above.
                        MultiBinding mb0 = new MultiBinding { Converter = new ChangeEquipmentSaveAsCustomBtnEnabledConverter() };
                        mb0.Bindings.Add(bindingm2);
                        mb0.Bindings.Add(bindingm3);
                        this.mModuleContentCtrl.GetSaveAsCustomButton().SetBinding(Button.IsEnabledProperty, mb0);

                        MultiBinding mb00 = new MultiBinding { Converter = new ChangeEquipmentSaveAsCustomBtnEnabledConverter() };
                        mb00.Bindings.Add(bindingi2);
                        mb00.Bindings.Add(bindingi3);
                        this.mInverterContentCtrl.GetSaveAsCustomButton().SetBinding(Button.IsEnabledProperty, mb00);

                        // From here on, the name page's HasErrors follows the converter's result
                        // over all twelve values.
                        this.mNewDesignNameAndEquipmentPage.SetBinding(WizardPage.HasErrorsProperty, mb);

                        // Filled after the bindings are set, from every scenario of the session's
                        // ScenarioManager.
                        foreach (ManagedCore.Scenario ds in (this.DataContext as SuperWizardViewModel).ScenarioMgrController.ScenarioManager.Scenarios)
                        {
                            mCurrentScenarioNames.Add(ds.Name);
                        }


                        // The edit buttons depend only on whether the matching database has custom
                        // equipment.
                        MultiBinding mb1 = new MultiBinding { Converter = new EditCustomEquipmentBtnEnabledConverter() };
                        Binding bindingem1 = new Binding() { Source = ModuleDatabase.Instance, Path = new PropertyPath("CustomEquipment") };
                        mb1.Bindings.Add(bindingem1);
                        this.mModuleContentCtrl.GetEditCustomButton().SetBinding(Button.IsEnabledProperty, mb1);

                        MultiBinding mb2 = new MultiBinding { Converter = new EditCustomEquipmentBtnEnabledConverter() };
                        Binding bindingei1 = new Binding() { Source = InverterDatabase.Instance, Path = new PropertyPath("CustomEquipment") };
                        mb2.Bindings.Add(bindingei1);
                        this.mInverterContentCtrl.GetEditCustomButton().SetBinding(Button.IsEnabledProperty, mb2);

                        #endregion

                        // Session wizards start on the welcome page; Design wizards stay on the
                        // name and equipment page chosen in the constructor.
                        if (mSuperWizard.SuperWizardType == SuperWizard.WizardType.Session)
                        {
                            this.mSuperWizard.SelectedItem = this.mWelcomePage;
                        }

                        #region model is initialized here:
                        // Runs after the radios and combos are set, so the model starts with the
                        // same definitions the UI shows.
                        model.ModuleDefinition = getModuleDefinitionFromUI();
                        model.InverterDefinition = getInverterDefinitionFromUI();

                        // A missing length, or one outside 1..100, becomes 12 and the corrected
                        // value is written back. For example, a saved 150 becomes 12 both in the
                        // model and in settings.
                        double? newPlaneLength = ApplicationSettings.Instance.GetValueDouble(ApplicationSettings.PreviousWizardPlaneLength);
                        if (!newPlaneLength.HasValue || (newPlaneLength < 1 || newPlaneLength > 100))
                        {
                            newPlaneLength = 12;
                            ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousWizardPlaneLength, newPlaneLength.Value);
                        }
                        model.Length = newPlaneLength.Value;

                        // Same rule as length, with a default width of 9.
                        double? newPlaneWidth = ApplicationSettings.Instance.GetValueDouble(ApplicationSettings.PreviousWizardPlaneWidth);
                        if (!newPlaneWidth.HasValue || (newPlaneWidth < 1 || newPlaneWidth > 100))
                        {
                            newPlaneWidth = 9;
                            ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousWizardPlaneWidth, newPlaneWidth.Value);
                        }
                        model.Width = newPlaneWidth.Value;

                        // Accepts 0..359; anything else resets to 180 and is saved.
                        double? newPlaneAzimuth = ApplicationSettings.Instance.GetValueDouble(ApplicationSettings.PreviousWizardPlaneAzimuth);
                        if (!newPlaneAzimuth.HasValue || (newPlaneAzimuth < 0 || newPlaneAzimuth > 359))
                        {
                            newPlaneAzimuth = 180; // south
                            ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousWizardPlaneAzimuth, newPlaneAzimuth.Value);
                        }
                        model.Azimuth = newPlaneAzimuth.Value;

                        // Accepts 0..90; otherwise the default is 38.4, which is also saved.
                        double? newPlaneSlope = ApplicationSettings.Instance.GetValueDouble(ApplicationSettings.PreviousWizardPlaneSlope);
                        if (!newPlaneSlope.HasValue || (newPlaneSlope < 0 || newPlaneSlope > 90))
                        {
                            newPlaneSlope = 38.4;
                            ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousWizardPlaneSlope, newPlaneSlope.Value);
                        }
                        model.Slope = newPlaneSlope.Value;

                        float oazimuth, oslope;
                        // When the session's skylines provide an azimuth and tilt, they override
                        // the values just set, but settings keep the saved ones.
                        if (model.Scenario.ParentScenarioManager.ParentSession.InheritAzimuthAndTiltFromSkylines(out oazimuth, out oslope))
                        {
                            model.Azimuth = oazimuth;
                            model.Slope = oslope;                
                        }
                        #endregion
                    }
                    break;

                case SuperWizard.WizardType.Layout:
                    // Layout wizards skip equipment setup and open directly on the plane area
                    // page.
                    this.mSuperWizard.SelectedItem = this.mDefineLayoutPlaneAreaPage;
                    break;
            }

            {
                // This block runs for every wizard type. Each enum setting falls back to a default
                // only when it is missing; a stored string that names no member makes Enum.Parse
                // throw ArgumentException.
                String pvModuleOrientationString = ApplicationSettings.Instance.GetValue(ApplicationSettings.PreviousWizardModuleOrientation);
                if (pvModuleOrientationString == null)
                {
                    pvModuleOrientationString = PvModule.PvModuleOrientation.Portrait.ToString();
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousWizardModuleOrientation, pvModuleOrientationString);
                }
                model.PvModuleOrientation = (PvModule.PvModuleOrientation)Enum.Parse(typeof(PvModule.PvModuleOrientation), pvModuleOrientationString, true);

                String limitFillRuleString = ApplicationSettings.Instance.GetValue(ApplicationSettings.PreviousWizardSystemSizeEnum);
                if (limitFillRuleString == null)
                {
                    limitFillRuleString = PvModuleLimitFillRule.FillAll.ToString();
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousWizardSystemSizeEnum, limitFillRuleString);
                }
                model.LimitFillRule = (PvModuleLimitFillRule)Enum.Parse(typeof(PvModuleLimitFillRule), limitFillRuleString, true);

                // Spacings have no range check; only a missing value becomes 0.2.
                Double? HorizontalSpacing_val = ApplicationSettings.Instance.GetValueDouble(ApplicationSettings.PreviousWizardModuleHorizontalSpacing);
                if (!HorizontalSpacing_val.HasValue)
                {
                    HorizontalSpacing_val = 0.2;
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousWizardModuleHorizontalSpacing, HorizontalSpacing_val.Value);
                }
                model.HorizontalSpacing = HorizontalSpacing_val.Value;

                Double? VerticalSpacing_val = ApplicationSettings.Instance.GetValueDouble(ApplicationSettings.PreviousWizardModuleVerticalSpacing);
                if (!VerticalSpacing_val.HasValue)
                {
                    VerticalSpacing_val = 0.2;
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousWizardModuleVerticalSpacing, VerticalSpacing_val.Value);
                }
                model.VerticalSpacing = VerticalSpacing_val.Value;

                String ModuleVerticalAlignment_str = ApplicationSettings.Instance.GetValue(ApplicationSettings.PreviousWizardModuleVerticalAlignment);
                if (ModuleVerticalAlignment_str == null)
                {
                    ModuleVerticalAlignment_str = ModuleVerticalAlignment.Center.ToString();
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousWizardModuleVerticalAlignment, ModuleVerticalAlignment_str);
                }
                model.ModuleVerticalAlignment = (ModuleVerticalAlignment)Enum.Parse(typeof(ModuleVerticalAlignment), ModuleVerticalAlignment_str, true);

                String ModuleHorizontalAlignment_str = ApplicationSettings.Instance.GetValue(ApplicationSettings.PreviousWizardModuleHorizontalAlignment);
                if (ModuleHorizontalAlignment_str == null)
                {
                    ModuleHorizontalAlignment_str = ModuleHorizontalAlignment.Center.ToString();
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousWizardModuleHorizontalAlignment, ModuleHorizontalAlignment_str);
                }
                model.ModuleHorizontalAlignment = (ModuleHorizontalAlignment)Enum.Parse(typeof(ModuleHorizontalAlignment), ModuleHorizontalAlignment_str, true);

                // A missing power limit becomes 3 and is saved.
                Double? MaxKwp_val = ApplicationSettings.Instance.GetValueDouble(ApplicationSettings.PreviousWizardMaxKwp);
                if (!MaxKwp_val.HasValue)
                {
                    MaxKwp_val = 3;
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousWizardMaxKwp, MaxKwp_val.Value);
                }
                model.MaxKwp = MaxKwp_val.Value;

                // Read as an integer; a missing value becomes 30.
                Int32? MaxNumOfModule_val = ApplicationSettings.Instance.GetValueInt(ApplicationSettings.PreviousWizardMaxNumModules);
                if (!MaxNumOfModule_val.HasValue)
                {
                    MaxNumOfModule_val = 30;
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousWizardMaxNumModules, MaxNumOfModule_val.Value);
                }
                model.MaxNumModules = MaxNumOfModule_val.Value;

                // Generates modules once, with every layout parameter already in place; the
                // property changes above did nothing because mIsLoaded is still false.
                model.GenerateModulesFromLayoutParameters();
                               
                // Caps the inverter spinner at the module count, keeping it at least 1.
                this.mNumOfInverters.MaxValue = Math.Max(1, model.PvModules.Count);

                if (this.SuperWizard.SelectedItem as WizardPage == this.mFillLayoutPlaneWithModulesPage)
                {
                    this.mFillLayoutPlaneWithModulesPagePvLayoutPlanePreview.ClearPvModuleContents();
                    foreach (PvModule module in model.PvModules)
                    {
                        this.mFillLayoutPlaneWithModulesPagePvLayoutPlanePreview.AddPvModule(module);
                    }
                }
                // Stringing runs after the fill preview is drawn, and the string adorner is
                // refreshed only when the strings page is shown.
                model.StringPvModules();
                if (this.SuperWizard.SelectedItem as WizardPage == this.mStringModulesPage)
                {
                    this.mStringModulesPagePvLayoutPlanePreview.RefrishStringAdorner();
                }
                // Set last; only now do model property changes start regenerating modules and
                // strings.
                mIsLoaded = true;
                ManagedCore.Logger.WriteLine("OnLoaded finished");
            }
        }

        /// <summary>
        /// Event raised when a page's error state has changed
        /// </summary>
        void OnNewDesignNameAndEquipmentPageErrorChanged(object sender)
        {
            // Only in existing-layout mode (auto layout checked) do later pages follow this page's
            // errors; otherwise the unchecked handler has closed them.
            if ((this.DataContext as SuperWizardViewModel).LayoutModePath != SuperWizardViewModel.Mounting_Path.ExistingLayoutMode)
                return;

            // force a validation of later pages - so the UI will correctly reflect the new page state
            WizardPage page = sender as WizardPage;
            // Walks the pages in order. Pages before the sender are left unchanged. Each page
            // after it may be navigated to only if neither the sender nor that page has errors.
            // With pages Welcome, Name, Area, Fill, String, errors on Name block Area, Fill and
            // String.
            Boolean foundPage = false;
            foreach (WizardPage p in mSuperWizard.Items)
            {
                if (!foundPage && p == page)
                {
                    foundPage = true;
                }
                else if (p != page)
                {
                    if (foundPage)
                    {
                        p.CanBeNavigatedTo = !page.HasErrors && !p.HasErrors;
                    }
                }
            }
        }

        /// <summary>
        /// Event raised when a page's error state has changed
        /// </summary>
        void OnWeatherPageErrorChanged(object sender)
        {

        }

        /// <summary>
        /// Switches to ExistingLayoutMode: shows the layout section and auto label, and hides both
        /// equipment panes. The three layout pages are opened only when the name page has no
        /// errors; otherwise their state is not changed here.
        /// </summary>
        void mPlanPathAutoLayout_Checked(object sender, RoutedEventArgs e)
        {
            (this.DataContext as SuperWizardViewModel).LayoutModePath = SuperWizardViewModel.Mounting_Path.ExistingLayoutMode;
            this.mSuperWizard.ShowLayoutSection = true;
            this.mAutoLabel.Visibility = Visibility.Visible;
            this.mModuleContentCtrl.Visibility = Visibility.Hidden;
            this.mInverterContentCtrl.Visibility = Visibility.Hidden;

            if (!this.mNewDesignNameAndEquipmentPage.HasErrors)
            {
                this.mDefineLayoutPlaneAreaPage.CanBeNavigatedTo = true;
                this.mStringModulesPage.CanBeNavigatedTo = true;
                this.mFillLayoutPlaneWithModulesPage.CanBeNavigatedTo = true;
            }
        }

        /// <summary>
        /// The RelayCommand's can-execute delegate calls CanConfirmWeatherSource.
        /// </summary>
        public ICommand ConfirmWeatherSourceCommand
        {
            get
            {
                if (this.mConfirmWeatherSource == null)
                {
                    this.mConfirmWeatherSource = new RelayCommand(() => this.ConfirmWeatherSource(), () => this.CanConfirmWeatherSource());
                }
                return mConfirmWeatherSource;
            }
        }
        private void ConfirmWeatherSource()
        {
        }

        /// <summary>
        /// For session wizards using EPW data, the displayed station name must differ, ignoring
        /// case, from the localized "none" text. Any other weather source, and any non-session
        /// wizard, always returns true.
        /// </summary>
        private Boolean CanConfirmWeatherSource()
        {
            if (this.mSuperWizard.SuperWizardType == SuperWizard.WizardType.Session)
           {
                bool isStationNameValid = !String.Equals(this.mChooseWeatherSource.textBlockStationName.Text, Locale.LoadString("SuperWizard_SelectDefaultEpwNone"), StringComparison.InvariantCultureIgnoreCase);

                ChooseWeatherSourceViewModel vm = this.mChooseWeatherSource.DataContext as ChooseWeatherSourceViewModel;
                if (vm.WeatherDataSource == WeatherDataSource.Epw)
                    return isStationNameValid;
                else
                    return true;
            }
            else
                return true;
        }

        /// <summary>
        /// Switches to ManualLayoutMode: hides the layout section and auto label, shows the
        /// equipment panes, and always closes the three layout pages regardless of errors.
        /// </summary>
        void mPlanPathAutoLayout_Unchecked(object sender, RoutedEventArgs e)
        {
            (this.DataContext as SuperWizardViewModel).LayoutModePath = SuperWizardViewModel.Mounting_Path.ManualLayoutMode;
            this.mSuperWizard.ShowLayoutSection = false;
            this.mAutoLabel.Visibility = Visibility.Hidden;
            this.mModuleContentCtrl.Visibility = Visibility.Visible;
            this.mInverterContentCtrl.Visibility = Visibility.Visible;

            this.mDefineLayoutPlaneAreaPage.CanBeNavigatedTo = false;
            this.mStringModulesPage.CanBeNavigatedTo = false;
            this.mFillLayoutPlaneWithModulesPage.CanBeNavigatedTo = false; 
        }

        /// <summary>
        /// Rebuilds the fill preview from the model's current modules, but only when this page is
        /// the selected one.
        /// </summary>
        void OnFillLayoutPlaneWithModulesPageLoaded(object sender, RoutedEventArgs e)
        {
            if (this.SuperWizard.SelectedItem as WizardPage == this.mFillLayoutPlaneWithModulesPage)
            {
                SuperWizardViewModel model = this.DataContext as SuperWizardViewModel;
                this.mFillLayoutPlaneWithModulesPagePvLayoutPlanePreview.ClearPvModuleContents();
                foreach (PvModule module in model.PvModules)
                {
                    this.mFillLayoutPlaneWithModulesPagePvLayoutPlanePreview.AddPvModule(module);
                }
            }
        }

        /// <summary>
        /// Applies Length/Width changes that OnModelPropertyChanged deferred, once the user leaves
        /// the plane area page: regenerate, cap the inverter spinner, restring, then reset the
        /// flag.
        /// </summary>
        void OnDefineLayoutPlaneAreaPageUnloaded(object sender, RoutedEventArgs e)
        {
            if (this.mLayoutChanged)
            {
                SuperWizardViewModel model = this.DataContext as SuperWizardViewModel;
                model.GenerateModulesFromLayoutParameters();
                this.mNumOfInverters.MaxValue = Math.Max(1, model.PvModules.Count);
                model.StringPvModules();

                this.mLayoutChanged = false;
            }
        }

        /// <summary>
        /// When the strings page is selected, it redraws every module in its preview and then
        /// refreshes the string adorner on top of them.
        /// </summary>
        void OnStringModulesPageLoaded(object sender, RoutedEventArgs e)
        {
            if (this.SuperWizard.SelectedItem as WizardPage == this.mStringModulesPage)
            {
                SuperWizardViewModel model = this.DataContext as SuperWizardViewModel;
                this.mStringModulesPagePvLayoutPlanePreview.ClearPvModuleContents();
                foreach (PvModule module in model.PvModules)
                {
                    this.mStringModulesPagePvLayoutPlanePreview.AddPvModule(module);
                }
                this.mStringModulesPagePvLayoutPlanePreview.RefrishStringAdorner();
            }
        }

        /// <summary>
        /// Opens ChangeEquipmentDlg on the inverter database with the current inverter. On OK, it
        /// stores the result and resyncs the inverter pane; a result that is not an
        /// InverterDefinition becomes null.
        /// </summary>
        void OnCustomInverterClicked(object sender, RoutedEventArgs e)
        {
            SuperWizardViewModel vm = this.DataContext as SuperWizardViewModel;
            ChangeEquipmentDlg dlg = new ChangeEquipmentDlg(InverterDatabase.Instance, vm.InverterDefinition);
            if (dlg.ShowDialog()==true )
            {
                vm.InverterDefinition = dlg.ResultEquipement as InverterDefinition;
                setupMacroAutoEquipUiPane();
            }
        }

        /// <summary>
        /// Module counterpart of OnCustomInverterClicked, using ModuleDatabase and resyncing the
        /// module pane.
        /// </summary>
        void OnCustomModuleClicked(object sender, RoutedEventArgs e)
        {
            SuperWizardViewModel vm = this.DataContext as SuperWizardViewModel;
            ChangeEquipmentDlg dlg = new ChangeEquipmentDlg(ModuleDatabase.Instance, vm.ModuleDefinition);
            if (dlg.ShowDialog() == true)
            {
                vm.ModuleDefinition = dlg.ResultEquipement as ModuleDefinition;
                setupMacroAutoModuleUiPane();
            }
        }

        /// <summary>
        /// Makes the inverter pane match vm.InverterDefinition, for Session and Design wizards
        /// only. A database inverter selects its manufacturer and model (index 0 when either is
        /// missing) and checks the database radio; any other source only checks the custom radio.
        /// </summary>
        private void setupMacroAutoEquipUiPane()
        {
            if (this.mSuperWizard.SuperWizardType == SuperWizard.WizardType.Session || this.mSuperWizard.SuperWizardType == SuperWizard.WizardType.Design)
            {
                SuperWizardViewModel vm = this.DataContext as SuperWizardViewModel;
                if (vm.InverterDefinition.Source == ManagedCore.Equipment.EquipmentSource.Database)
                {
                    ComboBox cbManufacturer = mInverterContentCtrl.GetManufacturerComboBox();
                    bool found = false;
                    // The loop variable is string, so every manufacturer item must be a string.
                    foreach (string item in cbManufacturer.Items)
                    {
                        if (item == vm.InverterDefinition.Manufacturer)
                        {
                            cbManufacturer.SelectedItem = item;
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        cbManufacturer.SelectedIndex = 0;
                    }
                    ComboBox cbEquipment = mInverterContentCtrl.GetEquipmentComboBox();
                    found = false;
                    // Matches on Model only, within whatever the equipment combo currently lists.
                    foreach (ManagedCore.Equipment item in cbEquipment.Items)
                    {
                        if (item.Model == vm.InverterDefinition.Model)
                        {
                            cbEquipment.SelectedItem = item;
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        cbEquipment.SelectedIndex = 0;
                    }
                    this.mInverterContentCtrl.GetDatabaseRadioButton().IsChecked = true;
                }
                else
                {
                    this.mInverterContentCtrl.GetCustomRadioButton().IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Module counterpart of setupMacroAutoEquipUiPane, acting on mModuleContentCtrl and
        /// vm.ModuleDefinition.
        /// </summary>
        private void setupMacroAutoModuleUiPane()
        {
            if (this.mSuperWizard.SuperWizardType == SuperWizard.WizardType.Session || this.mSuperWizard.SuperWizardType == SuperWizard.WizardType.Design)
            {
                SuperWizardViewModel vm = this.DataContext as SuperWizardViewModel;
                if (vm.ModuleDefinition.Source == ManagedCore.Equipment.EquipmentSource.Database)
                {
                    ComboBox cbManufacturer = mModuleContentCtrl.GetManufacturerComboBox();
                    bool found = false;
                    foreach (string item in cbManufacturer.Items)
                    {
                        if (item == vm.ModuleDefinition.Manufacturer)
                        {
                            cbManufacturer.SelectedItem = item;
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        cbManufacturer.SelectedIndex = 0;
                    }
                    ComboBox cbEquipment = mModuleContentCtrl.GetEquipmentComboBox();
                    found = false;
                    foreach (ManagedCore.Equipment item in cbEquipment.Items)
                    {
                        if (item.Model == vm.ModuleDefinition.Model)
                        {
                            cbEquipment.SelectedItem = item;
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        cbEquipment.SelectedIndex = 0;
                    }
                    this.mModuleContentCtrl.GetDatabaseRadioButton().IsChecked = true;
                }
                else
                {
                    this.mModuleContentCtrl.GetCustomRadioButton().IsChecked = true;
                }
            }
        }

        /// <summary>
        /// When the name and equipment page closes in a non-Layout, manual-mode wizard without page
        /// errors, the UI's module and inverter choices are copied into the view model, each only
        /// if it changed.
        /// </summary>
        void OnNewDesignNameAndEquipmentPagePageClose(object sender, RoutedEventArgs e)
        {
            SuperWizardViewModel model = this.DataContext as SuperWizardViewModel;

            if (this.mSuperWizard.SuperWizardType != ManagedGui.SuperWizard.WizardType.Layout && model.LayoutModePath != SuperWizardViewModel.Mounting_Path.ExistingLayoutMode && !this.mNewDesignNameAndEquipmentPage.HasErrors)
            {
                ManagedCore.ModuleDefinition newlselectedModuleDefinition = getModuleDefinitionFromUI();
                if (model.ModuleDefinition != newlselectedModuleDefinition)
                {
                    model.ModuleDefinition = newlselectedModuleDefinition;
                }
                ManagedCore.InverterDefinition newInverterDefinition = getInverterDefinitionFromUI();
                if (model.InverterDefinition != newInverterDefinition)
                {
                    model.InverterDefinition = newInverterDefinition;
                }
            }
        }

        /// <summary>
        /// Opens the link's absolute URI with Process.Start. Any failure shows a localized message
        /// with the URI and the exception text.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            }
            catch (Exception ex)
            {
                MessageBox.Show(Locale.FormatString("ID_HYPERLINK_ERROR", Environment.NewLine, e.Uri.AbsoluteUri, ex.Message), Locale.LoadString("ID_ERROR_MESSAGE_BOX_TITLE"), MessageBox.ButtonStyle.Ok, MessageBox.MessageBoxIcon.Error);
            }
            finally
            {
                // Set in finally, so the event counts as handled whether or not the launch
                // succeeded.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Wires both equipment panes' custom-equipment buttons to the handlers below; OnLoaded
        /// calls this only for Session and Design wizards.
        /// </summary>
        private void setupStateChanged()
        {
            mModuleContentCtrl.GetNewCustomButton().Click += new RoutedEventHandler(OnNewCustomModuleClicked);
            mModuleContentCtrl.GetEditCustomButton().Click += new RoutedEventHandler(OnEditCustomModuleClicked);
            mModuleContentCtrl.GetLoadCustomButton().Click += new RoutedEventHandler(OnLoadCustomModuleClicked);
            mModuleContentCtrl.GetSaveAsCustomButton().Click += new RoutedEventHandler(OnSaveAsCustomModuleClicked);

            mInverterContentCtrl.GetNewCustomButton().Click += new RoutedEventHandler(OnNewCustomInverterClicked);
            mInverterContentCtrl.GetEditCustomButton().Click += new RoutedEventHandler(OnEditCustomInverterClicked);
            mInverterContentCtrl.GetLoadCustomButton().Click += new RoutedEventHandler(OnLoadCustomInverterClicked);
            mInverterContentCtrl.GetSaveAsCustomButton().Click += new RoutedEventHandler(OnSaveAsCustomInverterClicked);
        }

        /// <summary>
        /// Opens the custom equipment editor seeded from the selected database module. If the
        /// editor returns any result other than None, it asks whether to use it. On yes, it checks
        /// the custom radio and then replaces ModuleDatabase's custom equipment.
        /// </summary>
        void OnSaveAsCustomModuleClicked(object sender, RoutedEventArgs e)
        {
            ManagedCore.Equipment definition = this.mModuleContentCtrl.GetEquipmentComboBox().SelectedItem as ManagedCore.Equipment;
            NewCustomEquipmentViewModel vm = new NewCustomEquipmentViewModel(definition);
            NewCustomEquipmentView dlg = new NewCustomEquipmentView();
            dlg.DataContext = vm;
            dlg.ShowDialog();
            if (vm.Result != NewCustomEquipmentViewModel.DialogResult.None)
            {
                if (MessageBox.Show(Locale.LoadString("ID_SELECT_CUSTOM_EQUIP"), Locale.LoadString("ID_QUERY_MESSAGE_BOX_TITLE"), MessageBox.ButtonStyle.YesNo, MessageBox.MessageBoxIcon.Question) == true)
                {
                    this.mModuleContentCtrl.GetCustomRadioButton().IsChecked = true;
                    ModuleDatabase.Instance.CustomEquipment = vm.Equipment;
                }
            }
        }

        /// <summary>
        /// Lets the user pick a custom module file. The dialog opens in the folder of the last
        /// loaded file if that folder still exists, otherwise in PvDesignerDocsPath.
        /// </summary>
        void OnLoadCustomModuleClicked(object sender, RoutedEventArgs e)
        {
            string path = string.Empty;
            string filter = Locale.LoadString("ID_CUSTOM_MODULE_FILE_TYPE1");
            string title = Locale.LoadString("ID_CUSTOM_MODULE_TITLE", "ID_LOAD_CUSTOM_BTN");
            string defaultDir = LocalUserSettings.PvDesignerDocsPath;
            string fileName = ApplicationSettings.Instance.GetValue(ApplicationSettings.PreviousCustomModuleFullPath);

            if (!string.IsNullOrEmpty(fileName) && Directory.Exists(Path.GetDirectoryName(fileName)))
            {
                defaultDir = Path.GetDirectoryName(fileName);
            }

            // Nothing happens when the user cancels the file dialog.
            if (LocalUserSettings.GetOpenFileNameFromUser(title, filter, ref path, string.Empty, defaultDir))
            {
                StreamReader sr = null;
                try
                {
                    sr = new StreamReader(path);
                    XmlSerializer x = new XmlSerializer(typeof(ManagedCore.ModuleDefinition));
                    Equipment definition = (ManagedCore.ModuleDefinition)x.Deserialize(XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }));
                    // The path is remembered only after deserialization succeeds, so a bad file
                    // keeps the previous path for LoadPreviousCustomEquipment.
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousCustomModuleFullPath, path);
                    ModuleDatabase.Instance.CustomEquipment = definition;
                }
                catch (Exception)
                {
                    MessageBox.Show(Locale.LoadString("ID_OPEN_CUSTOM_MODULE_CATCH_ERROR_MESSAGE"), Locale.LoadString("ID_ERROR_MESSAGE_BOX_TITLE"), MessageBox.MessageBoxIcon.Error);
                }
                finally
                {
                    if (sr != null)
                        sr.Close();
                }
            }
        }

        /// <summary>
        /// Edits the loaded custom module. Any non-None result replaces it; the edit button's
        /// binding enables this only according to CustomEquipment.
        /// </summary>
        void OnEditCustomModuleClicked(object sender, RoutedEventArgs e)
        {
            Equipment definition = ModuleDatabase.Instance.CustomEquipment;
            NewCustomEquipmentViewModel vm = new NewCustomEquipmentViewModel(definition);
            NewCustomEquipmentView dlg = new NewCustomEquipmentView();
            dlg.DataContext = vm;
            dlg.ShowDialog();
            if (vm.Result != NewCustomEquipmentViewModel.DialogResult.None)
            {                
                ModuleDatabase.Instance.CustomEquipment = vm.Equipment;
            }
        }

        /// <summary>
        /// Starts a new custom module from the database's equipment type; any non-None result
        /// replaces the current custom module.
        /// </summary>
        void OnNewCustomModuleClicked(object sender, RoutedEventArgs e)
        {
            NewCustomEquipmentViewModel vm = new NewCustomEquipmentViewModel(ModuleDatabase.Instance.EquipmentType);
            NewCustomEquipmentView dlg = new NewCustomEquipmentView();
            dlg.DataContext = vm;
            dlg.ShowDialog();
            if (vm.Result != NewCustomEquipmentViewModel.DialogResult.None)
            {
                ModuleDatabase.Instance.CustomEquipment = vm.Equipment;
            }
        }

        /// <summary>
        /// Inverter counterpart of OnLoadCustomModuleClicked, using the inverter filter, title,
        /// settings key and InverterDefinition type.
        /// </summary>
        void OnLoadCustomInverterClicked(object sender, RoutedEventArgs e)
        {
            string path = string.Empty;
            string filter = Locale.LoadString("ID_CUSTOM_INVERTER_FILE_TYPE1");
            string title = Locale.LoadString("ID_CUSTOM_INVERTER_TITLE", "ID_LOAD_CUSTOM_BTN");
            string defaultDir = LocalUserSettings.PvDesignerDocsPath;            
            string fileName = ApplicationSettings.Instance.GetValue(ApplicationSettings.PreviousCustomInverterFullPath);

            if (!string.IsNullOrEmpty(fileName) && Directory.Exists(Path.GetDirectoryName(fileName)))
            {
                defaultDir = Path.GetDirectoryName(fileName);
            }

            if (LocalUserSettings.GetOpenFileNameFromUser(title, filter, ref path, string.Empty, defaultDir))
            {
                StreamReader sr = null;
                try
                {
                    sr = new StreamReader(path);
                    XmlSerializer x = new XmlSerializer(typeof(ManagedCore.InverterDefinition));
                    Equipment definition = (ManagedCore.InverterDefinition)x.Deserialize(XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }));
                    ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousCustomInverterFullPath, path);
                    InverterDatabase.Instance.CustomEquipment = definition;
                }
                catch (Exception)
                {
                    MessageBox.Show(Locale.LoadString("ID_OPEN_CUSTOM_INVERTER_CATCH_ERROR_MESSAGE"), Locale.LoadString("ID_ERROR_MESSAGE_BOX_TITLE"), MessageBox.MessageBoxIcon.Error);
                }
                finally
                {
                    if (sr != null)
                        sr.Close();
                }
            }
        }

        /// <summary>
        /// Edits the loaded custom inverter; any non-None result replaces it.
        /// </summary>
        void OnEditCustomInverterClicked(object sender, RoutedEventArgs e)
        {
            Equipment definition = InverterDatabase.Instance.CustomEquipment;

            NewCustomEquipmentViewModel vm = new NewCustomEquipmentViewModel(definition);
            NewCustomEquipmentView dlg = new NewCustomEquipmentView();
            dlg.DataContext = vm;
            dlg.ShowDialog();
            if (vm.Result != NewCustomEquipmentViewModel.DialogResult.None)
            {
                InverterDatabase.Instance.CustomEquipment = vm.Equipment;
            }
        }

        /// <summary>
        /// Starts a new custom inverter from InverterDatabase's equipment type.
        /// </summary>
        void OnNewCustomInverterClicked(object sender, RoutedEventArgs e)
        {
            NewCustomEquipmentViewModel vm = new NewCustomEquipmentViewModel(InverterDatabase.Instance.EquipmentType);
            NewCustomEquipmentView dlg = new NewCustomEquipmentView();
            dlg.DataContext = vm;
            dlg.ShowDialog();
            if (vm.Result != NewCustomEquipmentViewModel.DialogResult.None)
            {
                InverterDatabase.Instance.CustomEquipment = vm.Equipment;
            }
        }

        /// <summary>
        /// Inverter counterpart of OnSaveAsCustomModuleClicked: seeds the editor from the selected
        /// database inverter, then asks whether to switch to the new custom inverter.
        /// </summary>
        void OnSaveAsCustomInverterClicked(object sender, RoutedEventArgs e)
        {
            ManagedCore.Equipment definition = this.mInverterContentCtrl.GetEquipmentComboBox().SelectedItem as ManagedCore.Equipment;
            NewCustomEquipmentViewModel vm = new NewCustomEquipmentViewModel(definition);
            NewCustomEquipmentView dlg = new NewCustomEquipmentView();
            dlg.DataContext = vm;
            dlg.ShowDialog();
            if (vm.Result != NewCustomEquipmentViewModel.DialogResult.None)
            {
                {
                    if (MessageBox.Show(Locale.LoadString("ID_SELECT_CUSTOM_EQUIP"), Locale.LoadString("ID_QUERY_MESSAGE_BOX_TITLE"), MessageBox.ButtonStyle.YesNo, MessageBox.MessageBoxIcon.Question) == true)
                        {
                            this.mInverterContentCtrl.GetCustomRadioButton().IsChecked = true;
                            InverterDatabase.Instance.CustomEquipment = vm.Equipment;
                        }
                }
            }
        }
    }
}

using System;
using System.Windows;
using System.Windows.Data;
using ManagedCore;
using ManagedGui.ViewModels;
using ManagedLocale;

#region Imports

using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Globalization;

#endregion

namespace ManagedGui
{
    /// <summary>A dialog to change an equipment to equipment.</summary>
    public partial class ChangeEquipmentDlg
    {
        #region Private fields

        private Equipment mResultEquipement;
        private readonly EquipmentDatabase mCurrentDatabase;
        private readonly Equipment mCurrentSelectedEquipment;

        #endregion

        #region Constructor

        /// <summary>Initializes a new instance of the <see cref="ChangeEquipmentDlg"/> class.</summary>
        /// <param name="database">The database.</param>
        /// <param name="currentSelectedEquipment">The current selected equipment.</param>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="database"/> has an unsupported <see cref="EquipmentDatabase.EquipmentType"/>.</exception>
        public ChangeEquipmentDlg(EquipmentDatabase database, Equipment currentSelectedEquipment)
        {
            this.mCurrentDatabase = database;
            switch (database.EquipmentType)
            {
                case Equipment.EquipmentType.Module:
                    this.Title = Locale.FormatString(Locale.LoadString(200788985), Locale.LoadString(200788808));
                    break;
                case Equipment.EquipmentType.Inverter:
                    this.Title = Locale.FormatString(Locale.LoadString(200788985), Locale.LoadString(2894));
                    break;

                // Forgot to implement missing enum values
                default:
                    throw new ArgumentOutOfRangeException();
            }
            this.InitializeComponent();
            // A custom item passed in replaces the database's custom slot so the dialog shows and
            // edits it. Otherwise, only when the database has no custom item yet, the last custom
            // file used is reloaded from settings.
            if (currentSelectedEquipment != null && currentSelectedEquipment.Source == Equipment.EquipmentSource.Custom)
            {
                database.CustomEquipment = currentSelectedEquipment;
            }
            else if (database.CustomEquipment == null)
            {
                // Any failure to read or deserialize the remembered file shows the illegal-XML
                // message and leaves CustomEquipment unchanged. The reader is closed in finally
                // whether or not that happens.
                StreamReader textReader = null;
                try
                {
                    // ReSharper disable PossibleInvalidCastExceptionInForeachLoop
                    switch (this.mCurrentDatabase.EquipmentType)
                    // ReSharper restore PossibleInvalidCastExceptionInForeachLoop
                    {
                        case Equipment.EquipmentType.Module:
                            string previousModuleUri = ApplicationSettings.Instance.GetValue(ApplicationSettings.PreviousCustomModuleFullPath);
                            if (!String.IsNullOrEmpty(previousModuleUri) && File.Exists(previousModuleUri))
                            {
                                textReader = new StreamReader(previousModuleUri);
                                XmlSerializer serializer = new XmlSerializer(typeof(ModuleDefinition));
                                this.mCurrentDatabase.CustomEquipment = (ModuleDefinition)serializer.Deserialize(textReader);
                            }
                            break;

                        case Equipment.EquipmentType.Inverter:
                            string previousInverterUri = ApplicationSettings.Instance.GetValue(ApplicationSettings.PreviousCustomInverterFullPath);
                            if (!String.IsNullOrEmpty(previousInverterUri) && File.Exists(previousInverterUri))
                            {
                                textReader = new StreamReader(previousInverterUri);
                                XmlSerializer serializer = new XmlSerializer(typeof(InverterDefinition));
                                this.mCurrentDatabase.CustomEquipment = (InverterDefinition)serializer.Deserialize(textReader);
                            }
                            break;

                        // Forgot to implement missing enum value
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
                catch (Exception)
                {
                    // XML file illegal.
                    MessageBox.Show(Locale.LoadString(2930), Locale.LoadString(2931), MessageBox.MessageBoxIcon.Error);
                }
                finally
                {
                    if (textReader != null)
                    {
                        textReader.Close();
                    }
                }
            }
            this.mEquipmentContentCtrl.Content = database;

            // Set current property to the equipment set or the last equipment selected
            if (currentSelectedEquipment == null)
            {
                switch (mCurrentDatabase.EquipmentType)
                {
                    case Equipment.EquipmentType.Module:
                        string previousModuleSource = ApplicationSettings.Instance.GetValue(ApplicationSettings.PreviousModuleSource);
                        if (!String.IsNullOrEmpty(previousModuleSource) && previousModuleSource == "Custom")
                        {
                            currentSelectedEquipment = database.CustomEquipment;
                        }
                        if (currentSelectedEquipment == null)
                        {
                            // Select the previous selected equipment or default
                            string previousModuleManufacturer = ApplicationSettings.Instance.GetValue(ApplicationSettings.LastModuleManfacturer);
                            string previousModuleModel = ApplicationSettings.Instance.GetValue(ApplicationSettings.LastModuleModel);
                            if (previousModuleManufacturer != null && previousModuleModel != null)
                            {
                                List<Equipment> equipmentList = mCurrentDatabase.GetEquipmentOfManufacturer(previousModuleManufacturer);
                                if (equipmentList != null)
                                {
                                    foreach (var eq in equipmentList)
                                    {
                                        if (eq.Model == previousModuleModel)
                                        {
                                            currentSelectedEquipment = eq;
                                            break;
                                        }
                                    }
                                }
                            }
                            if (currentSelectedEquipment == null)
                            {
                                currentSelectedEquipment = mCurrentDatabase.GetDefaultEquipment();
                            }
                        }
                        break;

                    case Equipment.EquipmentType.Inverter:
                        string previousInverterSource = ApplicationSettings.Instance.GetValue(ApplicationSettings.PreviousInverterSource);
                        if (!String.IsNullOrEmpty(previousInverterSource) && previousInverterSource == "Custom")
                        {
                            currentSelectedEquipment = database.CustomEquipment;
                        }
                        if (currentSelectedEquipment == null)
                        {
                            // Select the previous selected equipment or default
                            string previousInverterManufacturer = ApplicationSettings.Instance.GetValue(ApplicationSettings.LastInverterManfacturer);
                            string previousInverterModel = ApplicationSettings.Instance.GetValue(ApplicationSettings.LastInverterModel);
                            if (previousInverterManufacturer != null && previousInverterModel != null)
                            {
                                List<Equipment> equipmentList = mCurrentDatabase.GetEquipmentOfManufacturer(previousInverterManufacturer);
                                if (equipmentList != null)
                                {
                                    foreach (var eq in equipmentList)
                                    {
                                        if (eq.Model == previousInverterModel)
                                        {
                                            currentSelectedEquipment = eq;
                                            break;
                                        }
                                    }
                                }
                            }
                            if (currentSelectedEquipment == null)
                            {
                                currentSelectedEquipment = mCurrentDatabase.GetDefaultEquipment();
                            }
                        }
                        break;

                    // Forgot to implement missing enum value
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            // From here on the code reads its Source and its type without a null check, so it is
            // expected to be non-null.
            this.mCurrentSelectedEquipment = currentSelectedEquipment;
        }

        #endregion

        #region Public properties

        /// <summary>Gets the result equipement.</summary>
        /// <value>The result equipement.</value>
        public Equipment ResultEquipement
        {
            get { return mResultEquipement; }
        }
        #endregion

        #region Protected mehtods

        /// <summary>Raises the <see cref="Dialog.Loaded" /> event.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A <see cref="RoutedEventArgs" /> that contains the event data.</param>
        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            base.OnLoaded(sender, e);
            // Order matters: the combos must be selected first, then the radio buttons are checked
            // and click handlers attached, and only then do the converter bindings see the final
            // state.
            this.LoadEquipmentControl();
            this.LoadEquipmentControlValues();

            MultiBinding okBtnEnabledMultiBinding = new MultiBinding();
            okBtnEnabledMultiBinding.Converter = new ChangeEquipmentOkBtnEnabledConverter();
            Binding manufactureComboBoxSelectedIndexBinding = new Binding();
            // The binding source is the model combo itself, found by name in the visual tree of
            // the content. That tree only exists once the dialog is loaded, which is why this
            // wiring lives in OnLoaded and not in the constructor.
            manufactureComboBoxSelectedIndexBinding.Source = this.mEquipmentContentCtrl.GetVisualByProperty<ComboBox>(ComboBox.NameProperty, "mModelsComboBox");
            manufactureComboBoxSelectedIndexBinding.Path = new PropertyPath(ListBox.SelectedIndexProperty);
            okBtnEnabledMultiBinding.Bindings.Add(manufactureComboBoxSelectedIndexBinding);
            // No Path is set, so the value passed is the ComboBox object. The converters read
            // Items and ItemsSource from it, and this binding only refreshes when the source
            // object changes.
            Binding modelComboBoxSelectedItemBinding = new Binding();
            modelComboBoxSelectedItemBinding.Source = this.mEquipmentContentCtrl.GetVisualByProperty<ComboBox>(ComboBox.NameProperty, "mModelsComboBox");
            okBtnEnabledMultiBinding.Bindings.Add(modelComboBoxSelectedItemBinding);
            // Binding to the CustomEquipment dependency property makes OK and Edit re-evaluate
            // whenever a custom item is created, edited, imported or copied.
            Binding equipmentDatabaseChangeCountBinding = new Binding();
            equipmentDatabaseChangeCountBinding.Source = this.mCurrentDatabase;
            equipmentDatabaseChangeCountBinding.Path = new PropertyPath(EquipmentDatabase.CustomEquipmentProperty);
            okBtnEnabledMultiBinding.Bindings.Add(equipmentDatabaseChangeCountBinding);
            Binding customRadioBtnBinding = new Binding();
            customRadioBtnBinding.Source = this.mEquipmentContentCtrl.GetVisualByProperty<RadioButton>(RadioButton.NameProperty, "mCustomRadioBtn");
            customRadioBtnBinding.Path = new PropertyPath(ToggleButton.IsCheckedProperty);
            okBtnEnabledMultiBinding.Bindings.Add(customRadioBtnBinding);
            // The same binding instances are added again to the Save-as MultiBinding below, so
            // converter slots 0 and 1 mean the same thing in both converters.
            this.mStdDlgBtns.SetBinding(StdDlgButtons.IsOkBtnEnabledProperty, okBtnEnabledMultiBinding);

            MultiBinding saveAsCustomBtnEnabledMultiBinding = new MultiBinding();
            saveAsCustomBtnEnabledMultiBinding.Converter = new ChangeEquipmentSaveAsCustomBtnEnabledConverter();
            saveAsCustomBtnEnabledMultiBinding.Bindings.Add(manufactureComboBoxSelectedIndexBinding);
            saveAsCustomBtnEnabledMultiBinding.Bindings.Add(modelComboBoxSelectedItemBinding);
            this.mEquipmentContentCtrl.GetVisualByProperty<Button>(ContentControl.NameProperty, "mSaveAsCustomBtn").SetBinding(Control.IsEnabledProperty, saveAsCustomBtnEnabledMultiBinding);

            MultiBinding editCustomEquipmentBtnEnabledMultiBinding = new MultiBinding();
            editCustomEquipmentBtnEnabledMultiBinding.Converter = new EditCustomEquipmentBtnEnabledConverter();
            // This binds to CustomEquipment, not to a radio button, so Edit depends only on a
            // custom item existing.
            Binding staticRadioBtnCheckedBinding = new Binding();
            staticRadioBtnCheckedBinding.Source = this.mCurrentDatabase;
            staticRadioBtnCheckedBinding.Path = new PropertyPath(EquipmentDatabase.CustomEquipmentProperty);
            editCustomEquipmentBtnEnabledMultiBinding.Bindings.Add(staticRadioBtnCheckedBinding);
            this.mEquipmentContentCtrl.GetVisualByProperty<Button>(ContentControl.NameProperty, "mEditCustomBtn").SetBinding(Control.IsEnabledProperty, editCustomEquipmentBtnEnabledMultiBinding);
        }

        /// <summary>Raises the <see cref="Dialog.DialogClosed" /> event.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A <see cref="EventArgs" /> that contains the event data.</param>
        protected override void OnDialogClosed(object sender, EventArgs e)
        {
            base.OnDialogClosed(sender, e);
            // Settings are written only on OK. A catalogue choice records manufacturer, model and
            // "Static"; a custom choice records only "Custom", so the last catalogue pick stays
            // remembered for the next time the static source is used.
            if (DialogResult.GetValueOrDefault())
            {
                if (this.mEquipmentContentCtrl.GetVisualById<RadioButton>("mStaticRadioBtn").IsChecked.Value)
                {
                    Equipment staticSelectedEquipment = this.mEquipmentContentCtrl.GetVisualByProperty<ComboBox>(ComboBox.NameProperty, "mModelsComboBox").SelectedItem as Equipment;
                    this.mResultEquipement = staticSelectedEquipment;
                    // Any item that is not a ModuleDefinition, including a null selection, is
                    // treated as an inverter here.
                    if (staticSelectedEquipment is ModuleDefinition)
                    {
                        ApplicationSettings.Instance.SetValue(ApplicationSettings.LastModuleManfacturer, staticSelectedEquipment.Manufacturer);
                        ApplicationSettings.Instance.SetValue(ApplicationSettings.LastModuleModel, staticSelectedEquipment.Model);
                        ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousModuleSource, "Static");
                    }
                    else
                    {
                        ApplicationSettings.Instance.SetValue(ApplicationSettings.LastInverterManfacturer, staticSelectedEquipment.Manufacturer);
                        ApplicationSettings.Instance.SetValue(ApplicationSettings.LastInverterModel, staticSelectedEquipment.Model);
                        ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousInverterSource, "Static");
                    }
                }
                else
                {
                    this.mResultEquipement = mCurrentDatabase.CustomEquipment;
                    if (this.mResultEquipement is ModuleDefinition)
                    {
                        ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousModuleSource, "Custom");
                    }
                    else
                    {
                        ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousInverterSource, "Custom");
                    }
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Puts the combos on the remembered choice. The model combo is searched only after the
        /// manufacturer is set, on the assumption that changing the manufacturer repopulates the
        /// models. An item that is not found selects the first entry. Any exception only shows a
        /// message, so the dialog still opens.
        /// </summary>
        private void LoadEquipmentControl()
        {
            try
            {
                // Select the previous manufacturer
                if (this.mCurrentSelectedEquipment.Source == Equipment.EquipmentSource.Database)
                {
                    // Select manufacturer
                    ComboBox manufacturersComboBox = this.mEquipmentContentCtrl.GetVisualById<ComboBox>("mManufacturersComboBox");
                    Boolean manufacturerIsInTheList = false;
                    foreach (string manuactuer in manufacturersComboBox.Items)
                    {
                        if (manuactuer == this.mCurrentSelectedEquipment.Manufacturer)
                        {
                            manufacturersComboBox.SelectedItem = manuactuer;
                            manufacturerIsInTheList = true;
                            break;
                        }
                    }
                    if (!manufacturerIsInTheList)
                    {
                        manufacturersComboBox.SelectedIndex = 0;
                    }

                    // Select model
                    ComboBox modelsCombobox = this.mEquipmentContentCtrl.GetVisualById<ComboBox>("mModelsComboBox");
                    Boolean modelIsInTheList = false;
                    foreach (Equipment model in modelsCombobox.Items)
                    {
                        if (model.Model == this.mCurrentSelectedEquipment.Model)
                        {
                            modelsCombobox.SelectedItem = model;
                            modelIsInTheList = true;
                            break;
                        }
                    }
                    if (!modelIsInTheList)
                    {
                        modelsCombobox.SelectedIndex = 0;
                    }
                }
                else // Custom
                {
                    // Select manufacturer
                    ComboBox manufacturersComboBox = this.mEquipmentContentCtrl.GetVisualById<ComboBox>("mManufacturersComboBox");
                    Boolean manufacturerIsInTheList = false;
                    foreach (string manuactuer in manufacturersComboBox.Items)
                    {
                        // ReSharper disable PossibleInvalidCastExceptionInForeachLoop
                        if (((Equipment)mCurrentSelectedEquipment) is ModuleDefinition)
                        // ReSharper restore PossibleInvalidCastExceptionInForeachLoop
                        {
                            if (manuactuer == ApplicationSettings.Instance.GetValue(ApplicationSettings.LastModuleManfacturer))
                            {
                                manufacturersComboBox.SelectedItem = manuactuer;
                                manufacturerIsInTheList = true;
                                break;
                            }
                        }
                        else
                        {
                            if (manuactuer == ApplicationSettings.Instance.GetValue(ApplicationSettings.LastInverterManfacturer))
                            {
                                manufacturersComboBox.SelectedItem = manuactuer;
                                manufacturerIsInTheList = true;
                                break;
                            }
                        }
                    }
                    if (!manufacturerIsInTheList)
                    {
                        manufacturersComboBox.SelectedIndex = 0;
                    }

                    // Select model
                    ComboBox modelsCombobox = this.mEquipmentContentCtrl.GetVisualById<ComboBox>("mModelsComboBox");
                    Boolean modelIsInTheList = false;
                    foreach (Equipment model in modelsCombobox.Items)
                    {
                        // ReSharper disable PossibleInvalidCastExceptionInForeachLoop
                        if (((Equipment)mCurrentSelectedEquipment) is ModuleDefinition)
                        // ReSharper restore PossibleInvalidCastExceptionInForeachLoop
                        {
                            if (model.Model == ApplicationSettings.Instance.GetValue(ApplicationSettings.LastModuleModel))
                            {
                                modelsCombobox.SelectedItem = model;
                                modelIsInTheList = true;
                                break;
                            }
                        }
                        else
                        {
                            if (model.Model == ApplicationSettings.Instance.GetValue(ApplicationSettings.LastInverterModel))
                            {
                                modelsCombobox.SelectedItem = model;
                                modelIsInTheList = true;
                                break;
                            }
                        }
                    }
                    if (!modelIsInTheList)
                    {
                        modelsCombobox.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception)
            {
                // Error while trying to set the previous selected: select none
                MessageBox.Show(Locale.LoadString(2893));
            }
        }

        /// <summary>
        /// The handlers are attached each time the dialog loads; running this twice on the same
        /// content would make each button fire twice.
        /// </summary>
        private void LoadEquipmentControlValues()
        {
            if (this.mCurrentSelectedEquipment.Source == Equipment.EquipmentSource.Database)
            {
                this.mEquipmentContentCtrl.GetVisualById<RadioButton>("mStaticRadioBtn").IsChecked = true;
            }
            else if (this.mCurrentSelectedEquipment.Source == Equipment.EquipmentSource.Custom)
            {
                this.mEquipmentContentCtrl.GetVisualById<RadioButton>("mCustomRadioBtn").IsChecked = true;
            }
            else
            {
                // Only the Static and Custom sources are handled; any other value aborts loading.
                throw new ArgumentOutOfRangeException("Unknown equipment source: " + mCurrentSelectedEquipment.Source);
            }

            Button importCustomModuleBtn = this.mEquipmentContentCtrl.GetVisualById<Button>("mImportCustomBtn");
            importCustomModuleBtn.Click += this.mImportCustomModuleBtnClick;
            Button editCustomModuleBtn = this.mEquipmentContentCtrl.GetVisualById<Button>("mEditCustomBtn");
            editCustomModuleBtn.Click += this.mEditCustomModuleBtnClick;
            Button exportCustomModuleBtn = this.mEquipmentContentCtrl.GetVisualById<Button>("mExportCustomBtn");
            // The button named export is wired to the handler that loads a custom item from a
            // file.
            exportCustomModuleBtn.Click += this.mLoadCustomModuleFileBtnClick;
            Button saveAsCustomBtn = this.mEquipmentContentCtrl.GetVisualById<Button>("mSaveAsCustomBtn");
            saveAsCustomBtn.Click += this.mSaveAsCustomBtnClick;
        }

        /// <summary>
        /// Copies the selected catalogue item into a new custom item through the editor. The user
        /// is then asked whether to switch to it; answering no keeps the current custom slot and
        /// drops the new item.
        /// </summary>
        private void mSaveAsCustomBtnClick(object sender, RoutedEventArgs e)
        {
            // Save the selected equipment as a custom
            Equipment existingEquipment = this.mEquipmentContentCtrl.GetVisualByProperty<ComboBox>(ComboBox.NameProperty, "mModelsComboBox").SelectedItem as Equipment;
            NewCustomEquipmentViewModel newCustomEquipmentViewModel = new NewCustomEquipmentViewModel(existingEquipment);
            NewCustomEquipmentView newCustomEquipmentDlg = new NewCustomEquipmentView { DataContext = newCustomEquipmentViewModel };
            newCustomEquipmentDlg.ShowDialog();
            if (newCustomEquipmentViewModel.Result != NewCustomEquipmentViewModel.DialogResult.None)
            {
                string msg = String.Empty;
                switch (this.mCurrentDatabase.EquipmentType)
                {
                    case Equipment.EquipmentType.Module:
                        msg = Locale.LoadString(2243);
                        break;

                    case Equipment.EquipmentType.Inverter:
                        msg = Locale.LoadString(2522);
                        break;

                    // Forgot to implement missing enum value
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                bool msgResult =
                    MessageBox.Show(
                        msg,
                        Locale.LoadString(340),
                        MessageBox.ButtonStyle.YesNo,
                        MessageBox.MessageBoxIcon.Question);
                if (msgResult)
                {
                    this.mEquipmentContentCtrl.GetVisualByProperty<RadioButton>(RadioButton.NameProperty, "mCustomRadioBtn").IsChecked = true;
                    this.mCurrentDatabase.CustomEquipment = newCustomEquipmentViewModel.Equipment;
                }
            }
        }

        private void mLoadCustomModuleFileBtnClick(object sender, RoutedEventArgs e)
        {
            // Load the custom equipment from an xml file
            string filePath = String.Empty;
            string title;
            string filter;
            string previousFilePath;
            switch (this.mCurrentDatabase.EquipmentType)
            {
                case Equipment.EquipmentType.Module:
                    title = Locale.LoadString(2898);
                    filter = Locale.LoadString(191, "xml");
                    previousFilePath = ApplicationSettings.Instance.GetValue(ApplicationSettings.PreviousCustomModuleFullPath);
                    break;

                case Equipment.EquipmentType.Inverter:
                    title = Locale.LoadString(2899);
                    filter = Locale.LoadString(191, "xml");
                    previousFilePath = ApplicationSettings.Instance.GetValue(ApplicationSettings.PreviousCustomInverterFullPath);
                    break;

                // Forgot to implement missing enum value
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Start in the folder of the previous file if it still exists
            string initialDirectory = LocalUserSettings.PvDesignerDocsPath;
            // The previous folder is used only if it still exists; otherwise the helper's default
            // folder is used.
            if (!String.IsNullOrEmpty(previousFilePath) && Directory.Exists(Path.GetDirectoryName(previousFilePath)))
            {
                initialDirectory = Path.GetDirectoryName(previousFilePath);
            }
            if (LocalUserSettings.GetOpenFileNameFromUser(title, filter, ref filePath, String.Empty, initialDirectory))
            {
                StreamReader textReader = null;
                try
                {
                    textReader = new StreamReader(filePath);
                    XmlSerializer serializer;
                    Equipment importedEquipment;
                    // The path is saved to settings only after deserialization succeeds, so a bad
                    // file is not reloaded at the next start. Only inverters have AdjustParameters
                    // applied after import, and this is not done on the startup reload.
                    switch (this.mCurrentDatabase.EquipmentType)
                    {
                        case Equipment.EquipmentType.Module:
                            serializer = new XmlSerializer(typeof(ModuleDefinition));
                            importedEquipment = (ModuleDefinition)serializer.Deserialize(textReader);
                            ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousCustomModuleFullPath, filePath);
                            break;

                        case Equipment.EquipmentType.Inverter:
                            serializer = new XmlSerializer(typeof(InverterDefinition));
                            importedEquipment = (InverterDefinition)serializer.Deserialize(textReader);
                            importedEquipment.AdjustParameters();
                            ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousCustomInverterFullPath, filePath);
                            break;

                        // Forgot to implement missing enum value
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    this.mCurrentDatabase.CustomEquipment = importedEquipment;
                }
                catch (Exception)
                {
                    // XML file illegal.
                    MessageBox.Show(Locale.LoadString(2930), Locale.LoadString(2931), MessageBox.MessageBoxIcon.Error);
                }
                finally
                {
                    if (textReader != null)
                    {
                        textReader.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Editing replaces CustomEquipment only on success; if the editor is cancelled the
        /// existing item stays as it was.
        /// </summary>
        private void mEditCustomModuleBtnClick(object sender, RoutedEventArgs e)
        {
            Equipment existingEquipment = this.mCurrentDatabase.CustomEquipment;
            NewCustomEquipmentViewModel newCustomEquipmentViewModel = new NewCustomEquipmentViewModel(existingEquipment);
            NewCustomEquipmentView newCustomEquipmentDlg = new NewCustomEquipmentView { DataContext = newCustomEquipmentViewModel };
            newCustomEquipmentDlg.ShowDialog();
            if (newCustomEquipmentViewModel.Result != NewCustomEquipmentViewModel.DialogResult.None)
            {
                this.mCurrentDatabase.CustomEquipment = newCustomEquipmentViewModel.Equipment;
            }
        }

        /// <summary>
        /// Starts a blank custom item of the database's equipment type rather than copying one.
        /// </summary>
        private void mImportCustomModuleBtnClick(object sender, RoutedEventArgs e)
        {
            NewCustomEquipmentViewModel newCustomEquipmentViewModel = new NewCustomEquipmentViewModel(this.mCurrentDatabase.EquipmentType);
            NewCustomEquipmentView newCustomEquipmentDlg = new NewCustomEquipmentView { DataContext = newCustomEquipmentViewModel };
            newCustomEquipmentDlg.ShowDialog();
            if (newCustomEquipmentViewModel.Result != NewCustomEquipmentViewModel.DialogResult.None)
            {
                this.mCurrentDatabase.CustomEquipment = newCustomEquipmentViewModel.Equipment;
            }
        }
        #endregion
    }

    /// <summary><see cref="IMultiValueConverter" /> to determine if the "ok" button is enabled in the <see cref="ChangeEquipmentDlg" /> dialog.</summary>
    public class ChangeEquipmentOkBtnEnabledConverter : IMultiValueConverter
    {
        /// <summary>Converts source values to a value for the binding target. The data binding engine calls this method when it propagates the values from source bindings to the binding target.</summary>
        /// <param name="values">The array of values that the source bindings in the <see cref="T:System.Windows.Data.MultiBinding" /> produces. The value <see cref="F:System.Windows.DependencyProperty.UnsetValue" /> indicates that the source binding has no value to provide for conversion.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.If the method returns null, the valid null value is used.A return value of <see cref="T:System.Windows.DependencyProperty" />.UnsetValue indicates that the converter did not produce a value, and that the binding will use the <see cref="P:System.Windows.Data.BindingBase.FallbackValue" /> if it is available, or else will use the default value.A return value of <see cref="T:System.Windows.Data.Binding" />.DoNothing indicates that the binding does not transfer the value or use the <see cref="P:System.Windows.Data.BindingBase.FallbackValue" /> or the default value.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Values arrive in the order the bindings were added in OnLoaded: model combo
            // SelectedIndex, the model combo itself, the database's CustomEquipment, then the
            // custom radio button's IsChecked. Reordering those bindings silently changes what
            // each slot means here. Any exception shows a message and returns true, so a failure
            // leaves OK enabled rather than stuck disabled.
            try
            {
                /* 0 = model combobox selected index
                 * 1 = model combobox
                 * 2 = custom equipment
                 * 3 = custom radio btn ischecked
                 */
                int? manufacturerComboBoxSelectedIndex = values[0] as int?;
                ComboBox modelComboBox = values[1] as ComboBox;
                Equipment currentSelectedEquipment = values[2] as Equipment;
                bool? staticRadioBtnChecked = values[3] as bool?;
                // Returning null hands the binding a null for a bool target, which happens while
                // the combo is not yet realised, the index is unset, or the index runs past the
                // item count during a list refresh.
                if (modelComboBox == null || !manufacturerComboBoxSelectedIndex.HasValue || manufacturerComboBoxSelectedIndex >= (int)modelComboBox.Items.Count)
                {
                    return null;
                }
                Boolean retVal = true;

                // An index of -1 means no model is selected; only a real index is checked for
                // incomplete data. The index is used against ItemsSource cast to List<Equipment>,
                // so the combo's items must be supplied as that list type.
                if (manufacturerComboBoxSelectedIndex != -1 && manufacturerComboBoxSelectedIndex != null)
                {
                    List<Equipment> modelsCollection = modelComboBox.ItemsSource as List<Equipment>;
                    // Disable if any of the data in the equipment is null(beside the file)
                    Equipment selectedEquipment = modelsCollection[manufacturerComboBoxSelectedIndex.Value];
                    if (selectedEquipment.DataIncomplete())
                    {
                        retVal = false;
                    }
                }
                // Slot 3 is bound to the custom radio button, so when it is checked, OK depends
                // only on a custom item existing, whatever the catalogue combo shows. A null
                // IsChecked throws here and falls into the catch.
                if (staticRadioBtnChecked.Value)
                {
                    return currentSelectedEquipment != null;
                }
                // Catalogue mode: OK needs a selected model whose data is complete. For example,
                // index 2 of a 5-item list whose item has incomplete data gives false.
                return retVal && manufacturerComboBoxSelectedIndex != -1 && manufacturerComboBoxSelectedIndex != null;
            }
            catch (Exception)
            {
                // Avoids a binding Error
                MessageBox.Show(Locale.LoadString(2904));
                return true;
            }
        }

        /// <summary>Converts a binding target value to the source binding values.</summary>
        /// <param name="value">The value that the binding target produces.</param>
        /// <param name="targetTypes">The array of types to convert to. The array length indicates the number and types of values that are suggested for the method to return.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>An array of values that have been converted from the target value back to the source values.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary><see cref="IMultiValueConverter" /> to determine if the "Save as" button is enabled in the <see cref="ChangeEquipmentDlg" /> dialog.</summary>
    public class ChangeEquipmentSaveAsCustomBtnEnabledConverter : IMultiValueConverter
    {
        /// <summary>Converts source values to a value for the binding target. The data binding engine calls this method when it propagates the values from source bindings to the binding target.</summary>
        /// <param name="values">The array of values that the source bindings in the <see cref="T:System.Windows.Data.MultiBinding" /> produces. The value <see cref="F:System.Windows.DependencyProperty.UnsetValue" /> indicates that the source binding has no value to provide for conversion.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.If the method returns null, the valid null value is used.A return value of <see cref="T:System.Windows.DependencyProperty" />.UnsetValue indicates that the converter did not produce a value, and that the binding will use the <see cref="P:System.Windows.Data.BindingBase.FallbackValue" /> if it is available, or else will use the default value.A return value of <see cref="T:System.Windows.Data.Binding" />.DoNothing indicates that the binding does not transfer the value or use the <see cref="P:System.Windows.Data.BindingBase.FallbackValue" /> or the default value.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Values are the model combo SelectedIndex and the model combo, in the order added in
            // OnLoaded. Copying a catalogue item is allowed whenever any model is selected. On an
            // exception it shows a message and returns true.
            try
            {
                /* 0 = model combobox selected index
                 * 1 = modelComboBox
                 */
                int? manufacturerComboBoxSelectedIndex = values[0] as int?;
                ComboBox modelComboBox = values[1] as ComboBox;
                // Until both bindings have delivered real values, the button stays disabled.
                if (modelComboBox == null || !manufacturerComboBoxSelectedIndex.HasValue)
                {
                    return false;
                }
                return manufacturerComboBoxSelectedIndex != -1 && manufacturerComboBoxSelectedIndex != null;
            }
            catch (Exception)
            {
                // Avoids a binding Error
                MessageBox.Show(Locale.LoadString(1783));
                return true;
            }
        }

        /// <summary>Converts a binding target value to the source binding values.</summary>
        /// <param name="value">The value that the binding target produces.</param>
        /// <param name="targetTypes">The array of types to convert to. The array length indicates the number and types of values that are suggested for the method to return.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>An array of values that have been converted from the target value back to the source values.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}

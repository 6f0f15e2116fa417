/*
 * Code-behind for a WPF view area that hosts the mounting layout editor. It binds the delete
 * commands, finds named elements inside nested data templates, renders the layout and its legend
 * off-screen into PNG encoders, and forwards toolbar, slider, menu and expander events to the
 * selected layout plane controller of the ScenarioController held in DataContext. On load, and on
 * each DataContext change after load, the mounting model controllers of the sibling scenarios
 * release this area and then the current one syncs to it. A static field keeps the most recently
 * constructed instance, and several handlers reach the plane editor through it. Element lookups
 * walk from mRootContent through two data templates, so they work only once those templates have
 * been applied.
 */
namespace ManagedGui
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    using Syncfusion.Windows.Tools.Controls;
    using Syncfusion.Windows.Shared;

    using ManagedGui.ViewModels.Inverters;
    using ManagedCore;
    using System.Windows.Controls;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;

    /// <summary>
    /// Interaction logic for MountingModelArea.xaml
    /// </summary>
    public partial class MountingModelArea : ViewAreaGrid
    {
        public static readonly RoutedCommand AutoLayoutCommand = new RoutedCommand();
        public static readonly RoutedCommand DeleteStringCommand = new RoutedCommand();
        public static readonly RoutedCommand NewStringCommand = new RoutedCommand();
        public static readonly RoutedCommand DeleteSelectedItemsCommand = new RoutedCommand();

        #region instance methods

        /// <summary>
        /// Overwritten by every constructor call, so Instance returns the last area created, which
        /// need not be the one raising the event that reads it.
        /// </summary>
        private static MountingModelArea mInstance = null;
        /// <summary>
        /// True from the slider mouse-down that suspended the simulator until the matching resume;
        /// it keeps each SuspendSimulator paired with exactly one ResumeSimulator.
        /// </summary>
        private bool mSuspendedSimulator = false;
        public MountingModelArea()
        {
            PreVersionWatermark.Check();
            mInstance = this;
            // The custom command and the standard Delete command (the Delete key) share one
            // handler and one enable check, so both follow the same rules.
            this.CommandBindings.Add(new CommandBinding(DeleteSelectedItemsCommand, DeleteSelectedItemsCommandHandler, CanDeleteSelectedItems));
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Delete, DeleteSelectedItemsCommandHandler, CanDeleteSelectedItems));
            InitializeComponent();
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
            this.Loaded += new RoutedEventHandler(OnLoaded);
            this.Unloaded += new RoutedEventHandler(OnUnloaded);
        }

        /// <summary>
        /// Uses the command parameter as the plane controller when one is given, otherwise the
        /// scenario's selected plane controller. Deletion is enabled when no-module zones are
        /// selected, when roof vertices are selected and the roof keeps at least three after
        /// removing them, or when modules or a sky shade are selected. Any exception during the
        /// check disables the command.
        /// </summary>
        private static void CanDeleteSelectedItems(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                // A parameter of another type throws InvalidCastException, and a DataContext that
                // is not a ScenarioController throws on dereference; the catch below turns both
                // into CanExecute = false.
                PvLayoutPlaneController planeController = (PvLayoutPlaneController)(e.Parameter ?? ((MountingModelArea)sender).ScenarioController.MountingModelController.SelectedPvLayoutPlaneController);
                if (planeController.SelectedNoModuleZoneViewModels.Count > 0)
                {
                    e.CanExecute = true;
                    return;
                }
                // Example: with 5 vertices and 2 selected, 5 - 2 = 3, so this passes; with 3
                // selected, 5 - 3 = 2 fails; a roof with exactly 3 vertices never passes.
                if (planeController.NumberOfRoofVertices > 3
                    && planeController.SelectedRoofVertexViewModels.Count > 0
                    && (planeController.NumberOfRoofVertices - planeController.SelectedRoofVertexViewModels.Count >= 3))
                {
                    e.CanExecute = true;
                    return;
                }
                if (planeController.SelectedPvModuleViewModels.Count > 0
                    || planeController.SelectedSkyShade != null)
                {
                    e.CanExecute = true;
                    return;
                }
                e.CanExecute = false;
            }
            catch (Exception)
            {
                // Failure, for example while the area has no scenario yet, simply disables Delete
                // instead of letting the exception escape the command system.
                e.CanExecute = false;
            }
        }
       

        public static MountingModelArea Instance
        {
            get
            {
                return mInstance;
            }
        }
        // This is your presenter's data context
        public ScenarioController ScenarioController
        {
            get
            {
                // Null whenever DataContext holds anything other than a ScenarioController, which
                // the handlers below mostly do not check.
                return this.DataContext as ScenarioController;
            }
        }

        /// <summary>
        /// DataContext changes before load are ignored by OnDataContextChanged, so the first sync
        /// to the scenario happens here.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Logger.WriteLine("MountingModelArea.OnLoaded");
            this.SyncModelControllersToViewArea();
            Logger.WriteLine("MountingModelArea.OnLoaded.2");
        }
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // Removes every 3D visual from the viewport when the area unloads; the next Loaded
            // event runs the sync again.
            this.MainViewPort3D.Children.Clear();
        }
        /// <summary>
        /// Resolves the plane controller the same way as CanDeleteSelectedItems but without a try
        /// block, relying on the enable check having already succeeded.
        /// </summary>
        void DeleteSelectedItemsCommandHandler(object sender, ExecutedRoutedEventArgs e)
        {
            PvLayoutPlaneController planeController = (PvLayoutPlaneController)(e.Parameter ?? ((MountingModelArea)sender).ScenarioController.MountingModelController.SelectedPvLayoutPlaneController);
            planeController.DeleteSelectedItems();
        }

        /// <summary>
        /// Takes the date part from the date control and the time of day from the hour control; a
        /// control with no value contributes the default DateTime, whose parts are the minimum
        /// ones. Example: day D and a time of 13:30:15 yield D at 13:30:15.
        /// </summary>
        public DateTime GetDebugHourSelected()
        {
            DateTime time = DebugDateCtrl.DateTime.GetValueOrDefault();
            DateTime timeShort = DebugHourCtrl.DateTime.GetValueOrDefault();

            DateTime targetTime = new DateTime(time.Year, time.Month, time.Day, timeShort.Hour, timeShort.Minute, timeShort.Second);
            return targetTime;
        }

        /// <summary>
        /// Each access walks the visual tree again; the result is null when the element is missing
        /// or is not a Viewport3D.
        /// </summary>
        public Viewport3D MainViewPort3D
        {
            get
            {
                return GetChildOfLayoutViewDataTemplateByName("MainViewPort3D") as Viewport3D;
            }
        }

        public PvLayoutPlaneEditor PvLayoutPlaneEditor
        {
            get
            {
                return GetChildOfLayoutViewDataTemplateByName("PvLayoutPlaneEditor") as PvLayoutPlaneEditor;
            }
        }

        public Expander RoofPropertiesExpander
        {
            get
            {
                return GetChildOfLayoutViewDataTemplateByName("RoofPropertiesExpander") as Expander;
            }
        }

        /// <summary>
        /// Detaches the plane editor from its decorator, hosts it alone in an off-screen
        /// UniformGrid of width by height with a 30-unit margin and the zoom control hidden, and
        /// renders it into a bitmap. Returns a PNG encoder with one frame for the caller to save.
        /// The editor is then put back. A visual can have only one parent, so it must leave the
        /// decorator first and the grid again before reattaching.
        /// </summary>
        public BitmapEncoder ExportLayoutViewAsImage(int width, int height)
        {
            AdornerDecorator decorator = GetChildOfLayoutViewDataTemplateByName("ExportDecorator") as AdornerDecorator;
            PvLayoutPlaneEditor editor = GetChildOfLayoutViewDataTemplateByName("PvLayoutPlaneEditor") as PvLayoutPlaneEditor;
            decorator.Child = null;
            Thickness oldMargin = editor.Margin;
            editor.Margin = new Thickness(30);
            // The grid takes the editor's DataContext so that bindings keep resolving while the
            // editor is detached from its usual parent.
            UniformGrid surface = new UniformGrid { DataContext = editor.DataContext };
            surface.Children.Add(editor);
            editor.ZoomFactor = 0;
            editor.ShowZoomControl = false;
            // The grid is not part of any window, so Measure, Arrange and UpdateLayout must run
            // explicitly; without them it renders at zero size.
            surface.Measure(new Size(width, height));
            surface.Arrange(new Rect(new Size(width, height)));
            surface.UpdateLayout();
            // At 96 DPI one device-independent unit is one pixel, so the width and height given
            // become the image size in pixels.
            RenderTargetBitmap bmp = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            bmp.Render(surface);

            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bmp));
            // restore properties previously altered
            surface.Children.Remove(editor);
            editor.Margin = oldMargin;
            decorator.Child = editor;
            // Set to true unconditionally rather than to a saved previous value.
            editor.ShowZoomControl = true;
            return encoder;
        }


        /// <summary>
        /// Renders the legend list on its own off-screen grid, as the layout export does, and
        /// returns a PNG encoder. The list is first removed from its stack panel because an element
        /// has only one parent.
        /// </summary>
        public BitmapEncoder ExportLayoutViewLegendAsImage(int width, int height)
        {
            StackPanel stackPanel = GetChildOfLayoutViewDataTemplateByName("LayoutViewLegendStackPanel") as StackPanel;
            ListView legendListView = GetChildOfLayoutViewDataTemplateByName("LegendListView") as ListView;
            
            // Remembered so the list goes back at the same position; a legend at index 2 of 4
            // children returns to index 2 and the panel order stays unchanged.
            int indexOfElementInStackPanel = stackPanel.Children.IndexOf(legendListView);
            stackPanel.Children.Remove(legendListView);
            UniformGrid surface = new UniformGrid { DataContext = stackPanel.DataContext };
            surface.Children.Add(legendListView);
            surface.Measure(new Size(width, height));
            surface.Arrange(new Rect(new Size(width, height)));
            surface.UpdateLayout();
            RenderTargetBitmap bmp = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            bmp.Render(surface);

            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bmp));
            // restore properties previously altered
            surface.Children.Remove(legendListView);
            stackPanel.Children.Insert(indexOfElementInStackPanel, legendListView);
            return encoder;
        }


        #endregion

        #region button and event handling methods

        /// <summary>
        /// Walks mRootContent's first child, a ContentPresenter, and looks up "View" in the
        /// instantiated LayoutMainViewDataTemplateKey template. It then takes View's first child
        /// presenter and looks up the requested name in MainViewDataTemplateKey. A failed cast
        /// yields null, which the following step then receives.
        /// </summary>
        object GetChildOfMainViewDataTemplateByName(string name)
        {
            /// Cast the visual descendant to an ContentPresenter
            ContentPresenter contentPresenter = VisualTreeHelper.GetChild(mRootContent, 0) as ContentPresenter;

            /// Find the DataTemplate
            DataTemplate dataTemplate = this.FindResource("LayoutMainViewDataTemplateKey") as DataTemplate;

            /// Find the View (ContentControl)
            ContentControl view = dataTemplate.FindName("View", contentPresenter) as ContentControl;

            /// Get the ContentPresenter that encapsulates ViewPortView
            contentPresenter = VisualTreeHelper.GetChild(view, 0) as ContentPresenter;

            DataTemplate viewDataTemplate = this.FindResource("MainViewDataTemplateKey") as DataTemplate;

            return viewDataTemplate.FindName(name, contentPresenter);
        }
        /// <summary>
        /// Uses the same walk as GetChildOfMainViewDataTemplateByName but ends in
        /// LayoutViewDataTemplateKey; every named-element lookup in this class goes through it.
        /// </summary>
        object GetChildOfLayoutViewDataTemplateByName(string name)
        {
            /// Cast the visual descendant to an ContentPresenter
            ContentPresenter contentPresenter = VisualTreeHelper.GetChild(mRootContent, 0) as ContentPresenter;

            /// Find the DataTemplate
            DataTemplate dataTemplate = this.FindResource("LayoutMainViewDataTemplateKey") as DataTemplate;

            /// Find the View (ContentControl)
            ContentControl view = dataTemplate.FindName("View", contentPresenter) as ContentControl;

            /// Get the ContentPresenter that encapsulates ViewPortView
            contentPresenter = VisualTreeHelper.GetChild(view, 0) as ContentPresenter;

            DataTemplate viewDataTemplate = this.FindResource("LayoutViewDataTemplateKey") as DataTemplate;

            return viewDataTemplate.FindName(name, contentPresenter);
        }



        private DateTimeEdit DebugDateCtrl
        {
            get
            {
                return GetChildOfLayoutViewDataTemplateByName("DebugDateCtrl") as DateTimeEdit;
            }
        }

        private DateTimeEdit DebugHourCtrl
        {
            get
            {
                return GetChildOfLayoutViewDataTemplateByName("DebugHourCtrl") as DateTimeEdit;
            }
        }

        /// <summary>
        /// Runs only after load; earlier changes are covered by OnLoaded. The wait cursor covers
        /// the sync and the editor's layout pass and is cleared after them.
        /// </summary>
        void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

            if (this.IsLoaded)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                this.SyncModelControllersToViewArea();
                if (this.ScenarioController != null)
                {
                    // Forces an immediate layout pass of the editor so that it reflects the newly
                    // synced scenario; skipped when the new DataContext is not a scenario.
                    this.PvLayoutPlaneEditor.UpdateLayout();
                }
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Returns without doing anything when no scenario is set. Every scenario under the parent
        /// manager except the current one releases this area first, and only then does the current
        /// scenario's mounting model controller sync to it.
        /// </summary>
        private void SyncModelControllersToViewArea()
        {
            if (this.ScenarioController == null)
            {
                return;
            }

            foreach (ScenarioController sc in this.ScenarioController.ParentScenarioManagerController.ScenarioControllers)
            {
                if (!ReferenceEquals(sc, this.ScenarioController))
                {
                    sc.MountingModelController.ReleaseGuiViewArea(this);
                }
            }
            this.ScenarioController.MountingModelController.SyncToGuiViewArea(this);
        }


        /// <summary>
        /// Covers a drag released outside the slider, where the mouse-up handler never fires, so
        /// the simulator is not left suspended.
        /// </summary>
        void OnSliderMouseLeave(object sender, MouseEventArgs e)
        {
            if (mSuspendedSimulator)
            {
                this.ScenarioController.Scenario.Simulator.ResumeSimulator();
                mSuspendedSimulator = false;
            }
        }

        /// <summary>
        /// Resumes first if a previous suspend is still pending, which keeps suspend and resume
        /// calls one to one, then suspends for the drag.
        /// </summary>
        void OnSliderPrevMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (mSuspendedSimulator)
            {
                this.ScenarioController.Scenario.Simulator.ResumeSimulator();
                mSuspendedSimulator = false;
            }
            // Setting the inverter will trigger a refresh of all horizons
            // We therefore suspend the simulator
            this.ScenarioController.Scenario.Simulator.SuspendSimulator();
            mSuspendedSimulator = true;
        }

        /// <summary>
        /// Ends the suspension started at mouse-down; the flag makes a second resume from
        /// mouse-leave a no-op.
        /// </summary>
        void OnSliderPrevMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (mSuspendedSimulator)
            {
                this.ScenarioController.Scenario.Simulator.ResumeSimulator();
                mSuspendedSimulator = false;
            }
        }

        /// <summary>
        /// The add-module, add-vertex and no-module-zone tools exclude one another, so the other
        /// two flags are cleared before this one toggles; each of the three click handlers follows
        /// this pattern.
        /// </summary>
        private void OnAddModuleBtnClick(object sender, RoutedEventArgs e)
        {
            // make sure the splitted within new map button is turn off before enabling AddModule
            this.ScenarioController.MountingModelController.SelectedPvLayoutPlaneController.AddNoModuleZoneToolBtnActive = false;
            this.ScenarioController.MountingModelController.SelectedPvLayoutPlaneController.AddRoofVertexToolBtnActive = false;

            this.ScenarioController.MountingModelController.SelectedPvLayoutPlaneController.ToggleModuleToolBtn();
        }

        private void OnAddRoofVertexBtnClick(object sender, RoutedEventArgs e)
        {
            // make sure the splitted within new map button is turn off before enabling AddRoofVertex
            this.ScenarioController.MountingModelController.SelectedPvLayoutPlaneController.AddNoModuleZoneToolBtnActive = false;
            this.ScenarioController.MountingModelController.SelectedPvLayoutPlaneController.AddModuleToolBtnActive = false;

            this.ScenarioController.MountingModelController.SelectedPvLayoutPlaneController.ToggleRoofVerticesBtn();
        }

        private void OnAddNoModuleZoneBtnClick(object sender, RoutedEventArgs e)
        {
            // make sure the new map button is turn off before enabling AddNoModuleZone
            this.ScenarioController.MountingModelController.SelectedPvLayoutPlaneController.AddModuleToolBtnActive = false;
            this.ScenarioController.MountingModelController.SelectedPvLayoutPlaneController.AddRoofVertexToolBtnActive = false;

            this.ScenarioController.MountingModelController.SelectedPvLayoutPlaneController.ToggleNoModuleZonesBtn();
        }

        /// <summary>
        /// Edits a copy of the design's derating factors; the dialog's OK applies them through
        /// DeratingDoCommand, so Cancel changes nothing and undo restores the old factors.
        /// </summary>
        private void OnDeratingBtnClick(object sender, RoutedEventArgs e)
        {
            Scenario scenario = this.ScenarioController.Scenario;
            // ShowDialog blocks until the dialog closes; the cloned factors are what the view
            // model edits.
            new DeratingFactorView { Scenario = scenario, DataContext = new ViewModels.DeratingFactorViewModel(scenario.DeratingFactor.Clone()) }.ShowDialog();
        }

        private void OnBtn1(object sender, RoutedEventArgs e)
        {
        }

        private void OnBtn2(object sender, RoutedEventArgs e)
        {
        }

        private void OnBtn3(object sender, RoutedEventArgs e)
        {
        }



        /// <summary>
        /// Builds a plain-text dump of the current inverter's and module's properties, one label
        /// and value per line with no separator between them. The dump is written to the logging
        /// folder in a file named after the module model. The selected debug hour is read first.
        /// </summary>
        private void OnDebugExport(object sender, RoutedEventArgs e)
        {
            DateTime targetTime = this.GetDebugHourSelected();

            int month = targetTime.Month;
            int day = targetTime.Day;
            int hour = targetTime.Hour;

            string sOutput = string.Empty;
            InverterDefinition inverter = this.ScenarioController.Inverter;

            sOutput += "Inverter" + Environment.NewLine;
            sOutput += "Manufacturer" + inverter.Manufacturer + Environment.NewLine;
            sOutput += "Model" + inverter.Model + Environment.NewLine;
            sOutput += "MaxVoltDC" + inverter.MaxVoltDC + Environment.NewLine;
            sOutput += "MinInputV" + inverter.MinInputV + Environment.NewLine;
            sOutput += "MaxPowerAC" + inverter.MaxPowerAC + Environment.NewLine;
            sOutput += "EtaWeightedEff" + inverter.EtaWeightedEff + Environment.NewLine;
            sOutput += "CecWeightedEff" + inverter.CecWeightedEff + Environment.NewLine;
            sOutput += "PowerRating" + inverter.PowerRating + Environment.NewLine;
            sOutput += "MaximumEff" + inverter.MaximumEff + Environment.NewLine;
            sOutput += "EtaWeightedEff" + inverter.EtaWeightedEff + Environment.NewLine;

            ModuleDefinition module = this.ScenarioController.Module;
            sOutput += Environment.NewLine + "PvModule" + Environment.NewLine;
            sOutput += "Manufacturer" + module.Manufacturer + Environment.NewLine;
            sOutput += "Model" + module.Model + Environment.NewLine;

            sOutput += "" + Environment.NewLine;
            sOutput += "ModuleLength" + module.ModuleLength + Environment.NewLine;
            sOutput += "ModuleWidth" + module.ModuleWidth + Environment.NewLine;
            sOutput += "ModuleHeight" + module.ModuleHeight + Environment.NewLine;
            sOutput += "ModulePowerWattPeak" + module.ModulePowerWattPeak + Environment.NewLine;
            sOutput += "ModulePowerToleranceUpper" + module.ModulePowerToleranceUpper + Environment.NewLine;
            sOutput += "ModulePowerToleranceLower" + module.ModulePowerToleranceLower + Environment.NewLine;
            sOutput += "ModuleMaxPowerVolt" + module.ModuleMaxPowerVolt + Environment.NewLine;
            sOutput += "ModuleMaxPowerCurrent" + module.ModuleMaxPowerCurrent + Environment.NewLine;
            sOutput += "OpenCircuitVolt" + module.OpenCircuitVolt + Environment.NewLine;
            sOutput += "ShortCircuitCurrent" + module.ShortCircuitCurrent + Environment.NewLine;
            sOutput += "MaxPowerTempCoef" + module.MaxPowerTempCoef + Environment.NewLine;
            sOutput += "MaxPowerTempCoef" + module.MaxPowerTempCoef + Environment.NewLine;
            sOutput += "OpenCircuitVoltTemp" + module.OpenCircuitVoltTemp + Environment.NewLine;
            sOutput += "NominalOperCellTemp" + module.NominalOperCellTemp + Environment.NewLine;
            sOutput += "MaxSysVolt" + module.MaxSysVolt + Environment.NewLine;
            sOutput += "MaxSysCurrent" + module.MaxSysCurrent + Environment.NewLine;


            sOutput += Environment.NewLine;
            
            // The module model string goes into the file name as is.
            string filename = Logging.FolderLogging + module.Model + ".txt";

            try
            {
                MessageBox.Show("Writing export to " + filename);
                // File.CreateText creates the file or overwrites an existing one, and the writer
                // is disposed, which flushes it, before the try block ends.
                using (StreamWriter streamWriter = File.CreateText(filename))
                {
                    streamWriter.Write(sOutput);
                }
            }
            catch (Exception)
            {
                // Any failure, such as a locked file or a bad path, is reported in a message box
                // and otherwise ignored.
                MessageBox.Show("Cannot write to file " + filename + "Maybe file is opened?");
            }

        }



        private void OnPvStringListDblCllick(object sender, MouseButtonEventArgs e)
        {
            
        }


        void OnTreeViewDblClick(object sender, MouseButtonEventArgs e)
        {
            
            // Default event handler is automatically triggered for expand/collapse. No additional handling necessary
        }

        /// <summary>
        /// Gives the right-clicked item focus before any context menu opens, and marks the event
        /// handled so ancestor tree items do not take focus too.
        /// </summary>
        private void OnTreeViewItemMouseRightButtonDown(object sender, MouseEventArgs e)
        {
            TreeViewItem item = sender as TreeViewItem;
            if (item != null)
            {
                item.Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Deletes any old copies of the four hourly dump files in the logging folder and passes
        /// their paths to the simulator's SetDumpDebug. File.Delete does not fail on a missing
        /// file, so only locked or inaccessible files reach the catch, which reports them and
        /// returns without telling the simulator.
        /// </summary>
        private void OnHourlyDebugExport(object sender, RoutedEventArgs e)
        {
            string file_mpps = Logging.FolderLogging + "HourlyDebug-mpps" + ".txt";
            string file_mpp_vv = Logging.FolderLogging + "HourlyDebug-mpp_VV" + ".txt";
            string file_mpp_cc = Logging.FolderLogging +  "HourlyDebug-mpp_VC" + ".txt";
            string file_it = Logging.FolderLogging + "HourlyDebug-it" + ".txt";

            try
            {
                File.Delete(file_mpps);
                File.Delete(file_mpp_vv);
                File.Delete(file_mpp_cc);
                File.Delete(file_it);
            }
            catch (Exception)
            {
                MessageBox.Show("Cannot write to file " + file_mpps + ", " + file_mpp_vv + ", " + file_mpp_cc + " ," + file_it + " :: Maybe files are opened?");
                return;
            }

            MessageBox.Show("File created at "
                + file_mpps + ", " + file_mpp_vv + ", " + file_mpp_cc + " ," + file_it);

            this.ScenarioController.Scenario.Simulator.SetDumpDebug(file_mpps, file_mpp_vv, file_mpp_cc, file_it);
        }

        /// <summary>
        /// Focuses the viewport on any mouse press so that keyboard input goes to it afterwards.
        /// </summary>
        private void OnViewport3DPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Viewport3D viewport = (Viewport3D) sender;
            viewport.Focus();
        }

        /// <summary>
        /// Hit-tests the point and walks up visual parents until ItemContainerGenerator maps an
        /// element to its data item. Example: a click on text inside a ListBoxItem reaches the
        /// ListBoxItem and returns its item. Returns null when nothing is hit or the walk reaches
        /// the ListBox itself.
        /// </summary>
        private static object GetObjectDataFromPoint(ListBox source, Point point)
        {
            Visual element = source.InputHitTest(point) as Visual;
            if (element != null)
            {
                object data = DependencyProperty.UnsetValue;
                while (data == DependencyProperty.UnsetValue)
                {
                    data = source.ItemContainerGenerator.ItemFromContainer(element);
                    if (data == DependencyProperty.UnsetValue)
                    {
                        VisualTreeHelper.GetParent(element);
                        element = VisualTreeHelper.GetParent(element) as Visual;
                    }
                    if (element == source)
                    {
                        return null;
                    }
                }
                if (data != DependencyProperty.UnsetValue)
                {
                    return data;
                }
            }
            return null;
        }


        /// <summary>
        /// Records the list box that started the latest drag.
        /// </summary>
        ListBox mDragSource;
        /// <summary>
        /// Starts a Move drag carrying the item under the pointer; DoDragDrop blocks until the drop
        /// completes or is cancelled. A press on empty space starts no drag.
        /// </summary>
        private void OnSkylineListBoxPrevMouseDown(object sender, MouseButtonEventArgs e)
        {
            ListBox parent = (ListBox)sender;
            mDragSource = parent;
            object data = GetObjectDataFromPoint(parent, e.GetPosition(parent));
            if (data != null)
            {
                DragDrop.DoDragDrop(parent, data, DragDropEffects.Move);
            }
        }



        /// <summary>
        /// Marks the string's view model as selected, then presses AddPvModuleBtn through its
        /// automation peer, so the button's Click handlers run as they would for a real click.
        /// </summary>
        private void OnAddModuleMenuItemClicked(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = e.OriginalSource as MenuItem;
            
            if (menuItem != null
                && menuItem.DataContext is PvStringViewModel
                && this.DataContext is ScenarioController)
            {
                (menuItem.DataContext as PvStringViewModel).IsSelected = true;

                ButtonAutomationPeer peer = new ButtonAutomationPeer(GetChildOfLayoutViewDataTemplateByName("AddPvModuleBtn") as Button);
                IInvokeProvider invokeProv = peer.GetPattern(PatternInterface.Invoke) as IInvokeProvider;
                invokeProv.Invoke();
            }
        }

        /// <summary>
        /// Expands through the automation provider, which sets the expander open as a user action
        /// would; ExpandModuleProperties does the same for the module expander.
        /// </summary>
        public void ExpandRoofProperties()
        {
            ExpanderAutomationPeer peer = new ExpanderAutomationPeer(GetChildOfLayoutViewDataTemplateByName("RoofPropertiesExpander") as Expander);
            IExpandCollapseProvider icInvokeProv = peer.GetPattern(PatternInterface.ExpandCollapse) as IExpandCollapseProvider;
            icInvokeProv.Expand();
        }
        public void ExpandModuleProperties()
        {
            ExpanderAutomationPeer peer = new ExpanderAutomationPeer(GetChildOfLayoutViewDataTemplateByName("ModulePropertiesExpander") as Expander);
            IExpandCollapseProvider icInvokeProv = peer.GetPattern(PatternInterface.ExpandCollapse) as IExpandCollapseProvider;
            icInvokeProv.Expand();
        }

        /// <summary>
        /// Collects the PvModule of every selected module view model and moves them to the clicked
        /// string through a ChangePvModulePvStringDoCommand. The change runs through
        /// DoCommand.Invoke instead of setting the modules directly.
        /// </summary>
        private void OnAssingToStringMenuItemClicked(object sender, RoutedEventArgs e)
        {
            
            MenuItem menuItem = e.OriginalSource as MenuItem;

            if (menuItem != null 
                && menuItem.DataContext is PvStringViewModel
                && this.DataContext is ScenarioController)
            {
                PvLayoutPlaneController pvLayoutPlaneController = (this.DataContext as ScenarioController).MountingModelController.SelectedPvLayoutPlaneController;
                // Only a null collection returns early; an empty selection still issues a command
                // with an empty module list.
                if (pvLayoutPlaneController.SelectedPvModuleViewModels == null || pvLayoutPlaneController.SelectedPvModuleViewModels == null)
                    return;

                System.Collections.Generic.List<PvModule> selectedPvList = new List<PvModule>();

                foreach (var item in pvLayoutPlaneController.SelectedPvModuleViewModels)
                {
                    selectedPvList.Add(item.PvModule);
                }
                DoCommand.Invoke(new ChangePvModulePvStringDoCommand(selectedPvList, (menuItem.DataContext as PvStringViewModel).PvString, (menuItem.DataContext as PvStringViewModel).ParentScenarioController.Scenario));
            }
        }

        /// <summary>
        /// While the pointer is over the modules-per-string slider, the string adorners are shown;
        /// each flag change also requests an adorner refresh.
        /// </summary>
        private void mNumModulesPerStringSlider_MouseEnter(object sender, MouseEventArgs e)
        {
            
            this.ScenarioController.Scenario.ShowStringAdnorner = true;
            this.ScenarioController.Scenario.RefreshStringAdnorners = true;
        }

        private void mNumModulesPerStringSlider_MouseLeave(object sender, MouseEventArgs e)
        {
            
            this.ScenarioController.Scenario.ShowStringAdnorner = false;
            this.ScenarioController.Scenario.RefreshStringAdnorners = true;
        }
        /// <summary>
        /// The distance, angle and grid-line toggles all just ask the editor to rebuild its
        /// grid-line adorners, going through the static Instance rather than this.
        /// </summary>
        private void ShowDistancesChecked(object sender, RoutedEventArgs e)
        {
            Instance.PvLayoutPlaneEditor.RefreshGridlineAdorners();
        }
        private void ShowDistancesUnchecked(object sender, RoutedEventArgs e)
        {
            Instance.PvLayoutPlaneEditor.RefreshGridlineAdorners();
        }
        /// <summary>
        /// Snapping is stored on the currently selected plane controller only; a plane selected
        /// later keeps its own setting.
        /// </summary>
        private void EnableSnappingChecked(object sender, RoutedEventArgs e)
        {
            this.ScenarioController.MountingModelController.SelectedPvLayoutPlaneController.SnapEnabled = true;
        }
        private void EnableSnappingUnChecked(object sender, RoutedEventArgs e)
        {
            this.ScenarioController.MountingModelController.SelectedPvLayoutPlaneController.SnapEnabled = false;
        }

        private void ShowAnglesChecked(object sender, RoutedEventArgs e)
        {
            Instance.PvLayoutPlaneEditor.RefreshGridlineAdorners();
        }
        private void ShowAnglesUnchecked(object sender, RoutedEventArgs e)
        {
            Instance.PvLayoutPlaneEditor.RefreshGridlineAdorners();
        }
        private void ShowGridLineChecked(object sender, RoutedEventArgs e)
        {
            Instance.PvLayoutPlaneEditor.RefreshGridlineAdorners();
        }
        private void ShowGridLineUnchecked(object sender, RoutedEventArgs e)
        {
            Instance.PvLayoutPlaneEditor.RefreshGridlineAdorners();
        }
        /// <summary>
        /// Both ruler toggles rebuild the rulers rather than grid-line adorners.
        /// </summary>
        private void ShowRulersChecked(object sender, RoutedEventArgs e)
        {
            Instance.PvLayoutPlaneEditor.RefreshRulers();
        }
        private void ShowRulersUnchecked(object sender, RoutedEventArgs e)
        {
            Instance.PvLayoutPlaneEditor.RefreshRulers();
        }
        private void OnRoofPropertiesOnExpanded(object sender, RoutedEventArgs e)
        {
            
            Instance.PvLayoutPlaneEditor.ShowRoofVertices = true;
        }
        /// <summary>
        /// Turns off the vertex and zone tools, hides the vertices and clears their selection.
        /// Hidden selected vertices would otherwise still count toward enabling Delete in
        /// CanDeleteSelectedItems.
        /// </summary>
        private void OnRoofPropertiesCollapsed(object sender, RoutedEventArgs e)
        {
            this.ScenarioController.MountingModelController.SelectedPvLayoutPlaneController.AddRoofVertexToolBtnActive = false;
            this.ScenarioController.MountingModelController.SelectedPvLayoutPlaneController.AddNoModuleZoneToolBtnActive = false;
            
            Instance.PvLayoutPlaneEditor.ShowRoofVertices = false;
            this.ScenarioController.MountingModelController.SelectedPvLayoutPlaneController.ClearSelectedRoofVertices();
        }
        /// <summary>
        /// Collapsing the module panel switches off only the add-module tool; the other tools keep
        /// their state.
        /// </summary>
        private void OnModulePropertiesCollapsed(object sender, RoutedEventArgs e)
        {
            this.ScenarioController.MountingModelController.SelectedPvLayoutPlaneController.AddModuleToolBtnActive = false;
        }

        #endregion

    }
}

/*
 * Defines the scenario's editing commands as lazily created RelayCommands for the UI to bind to:
 * adding, changing and deleting inverters and strings, running the layout wizard, and aligning,
 * distributing and spreading the modules selected on the current layout plane. Each execute method
 * computes the change and passes it to DoCommand as an undoable command object; each can-execute
 * method looks at SelectedTreeNode or at how many modules are selected. Distribute and spread
 * place modules edge to edge with a spacing from a running cursor, shifting the block to stay on
 * the plane. The even-spacing checks at the end drive the two dummy commands' enabled state.
 */
using System;
using System.Linq;
using System.Windows.Input;
using ManagedCore;
using ManagedGui.Views;
using ManagedGui.ViewModels;
using ManagedGui.ViewModels.Inverters;
using ManagedGui.MvvmFoundation;
using System.Collections.ObjectModel;
using ManagedLocale;
using System.Collections.Generic;
using System.Windows;
namespace ManagedGui
{
    public partial class ScenarioController
    {
        /// <summary>
        /// Each command is created on the first read of its property and reused afterwards, so one
        /// command object serves every binding.
        /// </summary>
        private RelayCommand mNewInverterCommand;
        private RelayCommand mChangeInverterCommand;
        private RelayCommand mAutoLayoutCommand;
        private RelayCommand mDeleteInverterCommand;
        private RelayCommand mNewStringCommand;
        private RelayCommand mDeleteStringCommand;
        private RelayCommand mAlignLeftCommand;
        private RelayCommand mAlignRightCommand;
        private RelayCommand mAlignTopCommand;
        private RelayCommand mAlignBottomCommand;
        private RelayCommand mAlignCenterCommand;
        private RelayCommand mAlignMiddleCommand;
        private RelayCommand mDistributeHorizontallyCommand;
        private RelayCommand mOrthoImageToolCommand;
        private RelayCommand mDistributeVerticallyCommand;
        private RelayCommand mDummySpreadVerticallyCommand;
        private RelayCommand<double> mSpreadVerticallyCommand;
        private RelayCommand mDummySpreadHorizontallyCommand;
        private RelayCommand<double> mSpreadHorizontallyCommand;


        #region Commands

        #region NewInverter

        public ICommand NewInverterCommand
        {
            get
            {
                if (mNewInverterCommand == null)
                {
                    // The can-execute delegate is bound here with the execute delegate; the
                    // command asks it each time the UI checks whether the command is enabled.
                    mNewInverterCommand = new ManagedGui.MvvmFoundation.RelayCommand(ExecuteNewInverter, CanExecuteNewInverter);
                }
                return mNewInverterCommand;
            }
        }

        /// <summary>
        /// Opens the equipment picker with no current choice. Only a confirmed dialog adds the
        /// inverter, since a null result counts as false, and the addition goes through an undoable
        /// command.
        /// </summary>
        private void ExecuteNewInverter()
        {
            ChangeEquipmentDlg tempVar = new ChangeEquipmentDlg(InverterDatabase.Instance, null); ChangeEquipmentDlg dlg = tempVar;
            if ((dlg.ShowDialog() ?? false))
            {
                DoCommand.Invoke(new NewInverterCommand(dlg.ResultEquipement as InverterDefinition, this));
            }
        }

        private static bool CanExecuteNewInverter()
        {
            return true;
        }
        #endregion NewInverter

        #region ChangeInverter
        public ICommand ChangeInverterCommand
        {
            get
            {
                if (mChangeInverterCommand == null)
                {
                    mChangeInverterCommand = new ManagedGui.MvvmFoundation.RelayCommand(ExecuteChangeInverter, CanExecuteChangeInverter);
                }
                return mChangeInverterCommand;
            }
        }

        /// <summary>
        /// Starts the picker at the selected inverter's definition; CanExecuteChangeInverter keeps
        /// this from running when no inverter node is selected.
        /// </summary>
        private void ExecuteChangeInverter()
        {
            ChangeEquipmentDlg tempVar = new ChangeEquipmentDlg(InverterDatabase.Instance, (SelectedTreeNode as PvInverterViewModel).PvInverter.Definition); ChangeEquipmentDlg dlg = tempVar;
            if ((dlg.ShowDialog() ?? false))
            {
                // A new inverter is built for this scenario and swapped in for the selected one by
                // an undoable command. The automatic stringing then re-strings every inverter in
                // the scenario, not only the changed one.
                PvInverter newInverter = new PvInverter(dlg.ResultEquipement as InverterDefinition, Scenario);
                DoCommand.Invoke(new ChangeInverterCommand((SelectedTreeNode as PvInverterViewModel).PvInverter, newInverter, this));
                RunAutoStringToolForTheUser();
            }
        }

        private bool CanExecuteChangeInverter()
        {
            return SelectedTreeNode is PvInverterViewModel;
        }
        #endregion ChangeInverter

        #region AutoLayout
        public ICommand AutoLayoutCommand
        {
            get
            {
                if (mAutoLayoutCommand == null)
                {
                    mAutoLayoutCommand = new ManagedGui.MvvmFoundation.RelayCommand(ExecuteAutoLayout, CanExecuteAutoLayout);
                }
                return mAutoLayoutCommand;
            }
        }

        /// <summary>
        /// Feeds the layout wizard the selected plane's geometry, no-module zones, module and
        /// inverter definitions, size, azimuth, slope and skyline shadings. After a confirmed
        /// dialog, the wizard's inverters, strings and modules are rebound to this scenario and the
        /// layout is replaced through one undoable command.
        /// </summary>
        private void ExecuteAutoLayout()
        {
            SuperWizardViewModel wvm = new SuperWizardViewModel(ParentScenarioManagerController);

            // Each roof vertex contributes its path no-module zone, and the plane's own zones are
            // added after them.
            List<RoofVertexViewModel> roofVertices = this.MountingModelController.SelectedPvLayoutPlaneController.GetRoofVertexViewModels();
            foreach (RoofVertexViewModel roofVertex in roofVertices)
            {
                wvm.NoModuleZoneViewModels.Add(roofVertex.PathNoModuleZoneViewModel);
            }

            foreach (var item in this.MountingModelController.SelectedPvLayoutPlaneController.NoModuleZoneViewModels)
            {
                wvm.NoModuleZoneViewModels.Add(item);
            }

            Views.SuperWizardView w = new Views.SuperWizardView();
            w.DataContext = wvm;
            w.SuperWizard.SuperWizardType = SuperWizard.WizardType.Layout;
            wvm.LayoutPlaneGeometry = MountingModelController.SelectedPvLayoutPlaneController.LayoutPlaneGeometry;

            wvm.ModuleDefinition = this.Scenario.ModuleDefinition;
            wvm.InverterDefinition = this.Scenario.InverterDefinition;
            // The wizard's Width comes from the plane's Z size and its Length from the plane's X
            // size.
            wvm.Width = MountingModelController.SelectedLayoutPlane.Size.Z;
            wvm.Length = MountingModelController.SelectedLayoutPlane.Size.X;
            wvm.Azimuth = MountingModelController.SelectedLayoutPlane.Azimuth;
            wvm.Slope = MountingModelController.SelectedLayoutPlane.Slope;

            wvm.PvSkylineShadings = MountingModelController.SelectedLayoutPlane.PvSkylineShadings;

            // A cancelled or closed wizard, which returns false or null, leaves the scenario
            // unchanged.
            bool? result = w.ShowDialog();

            if (result.GetValueOrDefault())
            {
                // The wizard builds the layout in its own scenario. Each inverter and string is
                // therefore reassigned to this scenario, and every module is recreated on this
                // scenario's first layout plane with its position, orientation and definition
                // kept.
                foreach (PvInverter inverter in wvm.Scenario.PvInverters)
                {

                    inverter.Scenario = Scenario;
                    foreach (PvString pvString in inverter.GetAllPvStrings())
                    {
                        pvString.Scenario = Scenario;
                        if (pvString.PvModules.Count > 0)
                        {
                            // The copies go into a separate list and are added after Clear,
                            // because the string's module collection cannot change while it is
                            // being enumerated.
                            ObservableCollection<PvModule> modules = new ObservableCollection<PvModule>();

                            foreach (PvModule module in pvString.PvModules)
                            {

                                PvModule module1 = new PvModule(Scenario, module.PvString, module.ModuleDefinition, module.CenterPosition, module.Orientation, Scenario.MountingModel.PvLayoutPlanes[0], false);
                                modules.Add(module1);
                            }
                            pvString.PvModules.Clear();
                            foreach (PvModule module in modules)
                            {
                                pvString.PvModules.Add(module);
                            }
                        }
                    }
                }
                // One command covers the whole replacement, so a single undo reverts the layout;
                // the automatic stringing runs after it.
                DoCommand.Invoke(new AutoLayoutCommand(Scenario, wvm.Scenario));

                RunAutoStringToolForTheUser();
            }

        }

        /// <summary>
        /// For each inverter this picks the midpoint of its valid error range, using integer
        /// division, or the maximum modules per string when either bound is invalid. Sizes of 1 or
        /// less leave that inverter's strings as they are. For example, min 8 and max 13 give 8 + 5
        /// / 2 = 10. Afterwards the simulation is marked dirty and the scenario is saved.
        /// </summary>
        public void RunAutoStringToolForTheUser()
        {
            int newStringSize;

            foreach (PvInverterViewModel inverter in this.PvInverterViewModels)
            {
                if (inverter.ErrorRangeMinIsValid() && inverter.ErrorRangeMaxIsValid())
                {
                    newStringSize = inverter.ErrorRangeMin + (inverter.ErrorRangeMax - inverter.ErrorRangeMin) / 2;
                }
                else
                {
                    newStringSize = inverter.MaxNumberOfModulesPerString;
                }

                if (newStringSize > 1)
                {
                    // The modules are regrouped into horizontal strings of that size before the
                    // size is stored on the inverter.
                    inverter.PvInverter.StringModules(newStringSize, PvString.PvStringOrientation.Horizontal);
                    inverter.PvInverter.NumberOfModulesPerString = newStringSize;
                }

            }

            this.mScenario.Simulator.SetSystemDirty();
            Scenario.Serialize();
        }


        private bool CanExecuteAutoLayout()
        {
            return true;
        }

        #endregion AutoLayout

        #region DeleteInverter
        public ICommand DeleteInverterCommand
        {
            get
            {
                if (mDeleteInverterCommand == null)
                {
                    mDeleteInverterCommand = new ManagedGui.MvvmFoundation.RelayCommand(ExecuteDeleteInverter, CanExecuteDeleteInverter);
                }
                return mDeleteInverterCommand;
            }
        }


        private void ExecuteDeleteInverter()
        {
            // The selected node is passed as the inverter view model to delete;
            // CanExecuteDeleteInverter requires it to be one.
            DoCommand.Invoke(new DeleteInverterCommand(SelectedTreeNode as PvInverterViewModel, this));
        }

        private bool CanExecuteDeleteInverter()
        {
            return SelectedTreeNode is PvInverterViewModel;
        }
        #endregion DeleteInverter

        #region NewString

        public ICommand NewStringCommand
        {
            get
            {
                if (mNewStringCommand == null)
                {
                    mNewStringCommand = new ManagedGui.MvvmFoundation.RelayCommand(ExecuteNewString, CanExecuteNewString);
                }
                return mNewStringCommand;
            }
        }

        private void ExecuteNewString()
        {

            // Repeats the check made by CanExecuteNewString, so a direct call with another node
            // selected does nothing.
            if (SelectedTreeNode is PvInverterDcConnectionViewModel)
            {
                PvInverterDcConnectionViewModel invView = (PvInverterDcConnectionViewModel)SelectedTreeNode;
                invView.AddNewPvString();
            }
        }

        private bool CanExecuteNewString()
        {
            if (!(SelectedTreeNode is PvInverterDcConnectionViewModel))
            {
                return false;
            }
            return true;
        }
        #endregion NewString

        #region DeleteString
        public ICommand DeleteStringCommand
        {
            get
            {
                if (mDeleteStringCommand == null)
                {
                    mDeleteStringCommand = new ManagedGui.MvvmFoundation.RelayCommand(ExecuteDeleteString, CanExecuteDeleteString);
                }
                return mDeleteStringCommand;
            }
        }

        private void ExecuteDeleteString()
        {
            if (SelectedTreeNode is PvStringViewModel)
            {
                // The string's parent is its DC connection node, and that node performs the
                // removal.
                PvStringViewModel psvm = (PvStringViewModel)SelectedTreeNode;
                (psvm.Parent as PvInverterDcConnectionViewModel).DeleteString(psvm);
            }
        }

        private bool CanExecuteDeleteString()
        {
            return SelectedTreeNode is PvStringViewModel;
        }
        #endregion DeleteString


        #region AlignLeft
        public ICommand AlignLeftCommand
        {
            get
            {
                if (mAlignLeftCommand == null)
                {
                    mAlignLeftCommand = new ManagedGui.MvvmFoundation.RelayCommand(ExecuteAlignLeft, CanExecuteAlignLeft);
                }
                return mAlignLeftCommand;
            }
        }

        /// <summary>
        /// Moves each selected module so its left edge meets the leftmost left edge and keeps its Y
        /// centre; the new centre is that edge plus half the module's oriented width. With the
        /// leftmost edge at 2.0, a module 1.7 wide gets centre X 2.85. Min throws on an empty
        /// selection, which the can-execute check rules out.
        /// </summary>
        private void ExecuteAlignLeft()
        {
            var selectedModules = this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers;
            var leftmostLocation = selectedModules.Min(a => a.PvModule.Left);
            var pvModules = new List<PvModule>();
            var locations = new List<Point>();
            foreach (var module in this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers)
            {
                pvModules.Add(module.PvModule);
                locations.Add(new Point(leftmostLocation + module.PvModule.GetOrientationSizeXZ().Width / 2, module.PvModule.CenterPosition.Y));
            }
            DoCommand.Invoke(new MovePvModulesCommand(pvModules, locations, this.Scenario, MovePvModulesCommand.MovePvModuleCommandType.AlignLeft));
        }

        private bool CanExecuteAlignLeft()
        {
            // All align and distribute commands are disabled after disposal and need at least two
            // selected modules.
            if (IsDisposed)
            {
                return false;
            }
            return this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers.Count > 1;
        }
        #endregion AlignLeft

        #region AlignRight
        public ICommand AlignRightCommand
        {
            get
            {
                if (mAlignRightCommand == null)
                {
                    mAlignRightCommand = new ManagedGui.MvvmFoundation.RelayCommand(ExecuteAlignRight, CanExecuteAlignRight);
                }
                return mAlignRightCommand;
            }
        }

        /// <summary>
        /// The new centre is the rightmost right edge minus half the oriented width; a right edge
        /// of 10 and a width of 1.7 give centre X 9.15.
        /// </summary>
        private void ExecuteAlignRight()
        {
            var selectedModules = this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers;
            var rightmostLocation = selectedModules.Max(a => a.PvModule.Right);
            var pvModules = new List<PvModule>();
            var locations = new List<Point>();
            foreach (var module in this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers)
            {
                pvModules.Add(module.PvModule);
                locations.Add(new Point(rightmostLocation - module.PvModule.GetOrientationSizeXZ().Width / 2, module.PvModule.CenterPosition.Y));
            }
            DoCommand.Invoke(new MovePvModulesCommand(pvModules, locations, this.Scenario, MovePvModulesCommand.MovePvModuleCommandType.AlignRight));
        }

        private bool CanExecuteAlignRight()
        {
            if (IsDisposed)
            {
                return false;
            }
            return this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers.Count > 1;
        }
        #endregion AlignRight

        #region AlignTop
        public ICommand AlignTopCommand
        {
            get
            {
                if (mAlignTopCommand == null)
                {
                    mAlignTopCommand = new ManagedGui.MvvmFoundation.RelayCommand(ExecuteAlignTop, CanExecuteAlignTop);
                }
                return mAlignTopCommand;
            }
        }

        /// <summary>
        /// Top is taken with Min, so the smaller Y value is the top edge; the new centre Y is that
        /// edge plus half the module's oriented height, and X is kept.
        /// </summary>
        private void ExecuteAlignTop()
        {
            var selectedModules = this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers;
            var topmostLocation = selectedModules.Min(a => a.PvModule.Top);
            var pvModules = new List<PvModule>();
            var locations = new List<Point>();
            foreach (var module in this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers)
            {
                pvModules.Add(module.PvModule);
                locations.Add(new Point(module.PvModule.CenterPosition.X, topmostLocation + module.PvModule.GetOrientationSizeXZ().Height / 2));
            }
            DoCommand.Invoke(new MovePvModulesCommand(pvModules, locations, this.Scenario, MovePvModulesCommand.MovePvModuleCommandType.AlignTop));
        }

        private bool CanExecuteAlignTop()
        {
            if (IsDisposed)
            {
                return false;
            }
            return this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers.Count > 1;
        }
        #endregion AlignTop

        #region AlignBottom
        public ICommand AlignBottomCommand
        {
            get
            {
                if (mAlignBottomCommand == null)
                {
                    mAlignBottomCommand = new ManagedGui.MvvmFoundation.RelayCommand(ExecuteAlignBottom, CanExecuteAlignBottom);
                }
                return mAlignBottomCommand;
            }
        }

        /// <summary>
        /// Bottom is taken with Max; the new centre Y is that edge minus half the oriented height.
        /// </summary>
        private void ExecuteAlignBottom()
        {
            var selectedModules = this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers;
            var bottommostLocation = selectedModules.Max(a => a.PvModule.Bottom);
            var pvModules = new List<PvModule>();
            var locations = new List<Point>();
            foreach (var module in this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers)
            {
                pvModules.Add(module.PvModule);
                locations.Add(new Point(module.PvModule.CenterPosition.X, bottommostLocation - module.PvModule.GetOrientationSizeXZ().Height / 2));
            }
            DoCommand.Invoke(new MovePvModulesCommand(pvModules, locations, this.Scenario, MovePvModulesCommand.MovePvModuleCommandType.AlignBottom));
        }

        private bool CanExecuteAlignBottom()
        {
            if (IsDisposed)
            {
                return false;
            }
            return this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers.Count > 1;
        }
        #endregion AlignBottom

        #region AlignCenter
        public ICommand AlignCenterCommand
        {
            get
            {
                if (mAlignCenterCommand == null)
                {
                    mAlignCenterCommand = new ManagedGui.MvvmFoundation.RelayCommand(ExecuteAlignCenter, CanExecuteAlignCenter);
                }
                return mAlignCenterCommand;
            }
        }

        /// <summary>
        /// Centres every module horizontally on the midpoint of the selection's overall extent,
        /// keeping Y; an extent from 2 to 8 puts every centre at X 5.
        /// </summary>
        private void ExecuteAlignCenter()
        {
            var selectedModules = this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers;
            var leftmostLocation = selectedModules.Min(a => a.PvModule.Left);
            var rightmostLocation = selectedModules.Max(a => a.PvModule.Right);
            var centralLocation = leftmostLocation + (rightmostLocation - leftmostLocation) / 2;
            var pvModules = new List<PvModule>();
            var locations = new List<Point>();
            foreach (var module in this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers)
            {
                pvModules.Add(module.PvModule);
                locations.Add(new Point(centralLocation, module.PvModule.CenterPosition.Y));
            }
            DoCommand.Invoke(new MovePvModulesCommand(pvModules, locations, this.Scenario, MovePvModulesCommand.MovePvModuleCommandType.AlignCenter));
        }

        private bool CanExecuteAlignCenter()
        {
            if (IsDisposed)
            {
                return false;
            }
            return this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers.Count > 1;
        }
        #endregion AlignCenter

        #region AlignMiddle
        public ICommand AlignMiddleCommand
        {
            get
            {
                if (mAlignMiddleCommand == null)
                {
                    mAlignMiddleCommand = new ManagedGui.MvvmFoundation.RelayCommand(ExecuteAlignMiddle, CanExecuteAlignMiddle);
                }
                return mAlignMiddleCommand;
            }
        }

        /// <summary>
        /// Centres every module vertically on the midpoint between the top-most top and the
        /// bottom-most bottom, keeping X.
        /// </summary>
        private void ExecuteAlignMiddle()
        {
            var selectedModules = this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers;
            var topmostLocation = selectedModules.Min(a => a.PvModule.Top);
            var bottommostLocation = selectedModules.Max(a => a.PvModule.Bottom);
            var centralLocation = topmostLocation + (bottommostLocation - topmostLocation) / 2;
            var pvModules = new List<PvModule>();
            var locations = new List<Point>();
            foreach (var module in this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers)
            {
                pvModules.Add(module.PvModule);
                locations.Add(new Point(module.PvModule.CenterPosition.X, centralLocation));
            }
            DoCommand.Invoke(new MovePvModulesCommand(pvModules, locations, this.Scenario, MovePvModulesCommand.MovePvModuleCommandType.AlignMiddle));
        }

        private bool CanExecuteAlignMiddle()
        {
            if (IsDisposed)
            {
                return false;
            }
            return this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers.Count > 1;
        }
        #endregion AlignMiddle

        #region DistributeHorizontally
        public ICommand DistributeHorizontallyCommand
        {
            get
            {
                if (mDistributeHorizontallyCommand == null)
                {
                    mDistributeHorizontallyCommand = new ManagedGui.MvvmFoundation.RelayCommand(ExecuteDistributeHorizontally, CanExecuteDistributeHorizontally);
                }
                return mDistributeHorizontallyCommand;
            }
        }

        /// <summary>
        /// Lays the selected modules side by side in selection order, HorizontalSpreadSpacing
        /// apart, centred on the middle of their current extent. The start is clamped at 0 and, if
        /// the block would run past the plane's X size, slid left to end at the edge. If the block
        /// is wider than the plane, nothing moves and a message suggests the largest spacing that
        /// fits.
        /// </summary>
        private void ExecuteDistributeHorizontally()
        {
            var selectedModules = this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers;

            var startpointLeft = selectedModules.Min(a => a.PvModule.Left);

            var endpointRight = selectedModules.Max(a => a.PvModule.Right);

            // The spacing may not go below minus the first module's width; a lower value is raised
            // to that bound and written back to the property.
            if (HorizontalSpreadSpacing < -selectedModules[0].PvModule.GetOrientationSizeXZ().Width) { HorizontalSpreadSpacing = -selectedModules[0].PvModule.GetOrientationSizeXZ().Width; }

            var space = HorizontalSpreadSpacing;

            var combinedWidths = selectedModules.Sum(a => a.PvModule.GetOrientationSizeXZ().Width);

            // The total width of modules plus gaps; three modules 1.0 wide with spacing 0.2 need
            // 3.0 + 0.2 × 2 = 3.4.
            var combinedSpacesAndWidths = combinedWidths + (space * (selectedModules.Count - 1));

            var usedSpace = endpointRight - startpointLeft;

            var usedCenter = startpointLeft + usedSpace / 2;

            // An extent from 1 to 6 has its centre at 3.5, so a 3.4-wide block starts at 3.5 - 1.7
            // = 1.8; a negative start is raised to 0.
            startpointLeft = Math.Max(0, usedCenter - combinedSpacesAndWidths / 2);

            var distributedWidth = combinedSpacesAndWidths;

            if ((startpointLeft + combinedSpacesAndWidths) > this.MountingModelController.SelectedPvLayoutPlaneController.Size.X)
            {
                if (combinedSpacesAndWidths <= this.MountingModelController.SelectedPvLayoutPlaneController.Size.X)
                {
                    // Slides the block back so it ends at the plane edge. With a plane 10 long, a
                    // start of 7.5 and a total of 3.4, the block overruns by 0.9, so the start
                    // becomes 6.6.
                    startpointLeft -= (startpointLeft + combinedSpacesAndWidths - this.MountingModelController.SelectedPvLayoutPlaneController.Size.X);
                }
                else
                {
                    // The largest spacing that fits is the plane size minus the combined widths,
                    // shared over count - 1 gaps, truncated to the layout precision. A plane 10
                    // long and four modules 2.4 wide give 0.4 / 3.
                    var suggestedValue = (this.MountingModelController.SelectedPvLayoutPlaneController.Size.X - combinedWidths) / (selectedModules.Count - 1);
                    suggestedValue = ManagedCore.Utility.Truncate(suggestedValue, PvLayoutPlaneController.LAYOUT_PLANE_POSITION_PRECISION);
                    MessageBox.Show(Locale.FormatString("The modules will not fit unless the spacing is no more than {0}", suggestedValue), Locale.LoadString("Distribute Error"), MessageBox.ButtonStyle.Ok, MessageBox.MessageBoxIcon.Error);
                    return;
                }
            }

            var pvModules = new List<PvModule>();
            var locations = new List<Point>();
            // Each centre is the cursor plus half the module's width; the cursor then moves past
            // the other half and the spacing. Starting at 1.8 with 1.0-wide modules and 0.2
            // spacing, the centres are 2.3, 3.5 and 4.7.
            double centerX = startpointLeft;
            foreach (var module in selectedModules)
            {
                double rightHalfWidth = module.PvModule.GetOrientationSizeXZ().Width / 2;
                centerX += rightHalfWidth;
                pvModules.Add(module.PvModule);
                locations.Add(new Point(centerX, module.PvModule.CenterPosition.Y));
                centerX += rightHalfWidth;
                centerX += space;
            }
            DoCommand.Invoke(new MovePvModulesCommand(pvModules, locations, this.Scenario, MovePvModulesCommand.MovePvModuleCommandType.DistributeHorizontally));
            // After the move the actual bounding box is measured. If, rounded to three decimals,
            // it is wider than the planned width, AlignLeft runs afterwards as a separate undoable
            // command.
            var rect = selectedModules[0].PvModule.GetBoundingRect();

            for (int i = 1; i < selectedModules.Count; ++i)
            {
                var mod = selectedModules[i];
                rect.Union(mod.PvModule.GetBoundingRect());
            }

            if (Math.Round(rect.Width, 3) > Math.Round(distributedWidth, 3))
            {
                AlignLeftCommand.Execute(null);
            }
        }

        private bool CanExecuteDistributeHorizontally()
        {
            if (IsDisposed)
            {
                return false;
            }
            return this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers.Count > 1;
        }
        #endregion DistributeHorizontally

        #region Ortho Image Tool


        public ICommand OrthroImageToolCommand
        {
            get
            {
                if (mOrthoImageToolCommand == null)
                {
                    // The command is enabled only while no loader instance exists; the loader gets
                    // this controller as its DataContext and is shown modally.
                    mOrthoImageToolCommand = new RelayCommand(ExecuteOrthoImageTool, CanExecuteOrthoImageTool);
                }
                return mOrthoImageToolCommand;
            }
        }

        private void ExecuteOrthoImageTool()
        {
            var dlg = new OrthoImageryToolDesktopLoader();
            dlg.DataContext = this;
            dlg.ShowDialog();
            
        }

        private bool CanExecuteOrthoImageTool()
        {
            return OrthoImageryToolDesktopLoader.Instance == null;
        }

        #endregion


        #region DistributeVertically
        public ICommand DistributeVerticallyCommand
        {
            get
            {
                if (mDistributeVerticallyCommand == null)
                {
                    mDistributeVerticallyCommand = new ManagedGui.MvvmFoundation.RelayCommand(ExecuteDistributeVertically, CanExecuteDistributeVertically);
                }
                return mDistributeVerticallyCommand;
            }
        }
        /// <summary>
        /// Vertical counterpart of the horizontal distribute: it uses heights,
        /// VerticalSpreadSpacing and the plane's Z size, stacks the modules in selection order from
        /// the top, and runs AlignTop when the measured box is taller than planned.
        /// </summary>
        private void ExecuteDistributeVertically()
        {
            var selectedModules = this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers;

            var topStart = selectedModules.Min(a => a.PvModule.Top);

            var bottomEnd = selectedModules.Max(a => a.PvModule.Bottom);

            // The spacing may not go below minus the first module's height, and the clamped value
            // is stored back.
            if (VerticalSpreadSpacing < -selectedModules[0].PvModule.GetOrientationSizeXZ().Height) { VerticalSpreadSpacing = -selectedModules[0].PvModule.GetOrientationSizeXZ().Height; }

            var space = VerticalSpreadSpacing;

            var combinedHeights = selectedModules.Sum(a => a.PvModule.GetOrientationSizeXZ().Height);

            var combinedSpacesAndHeights = combinedHeights + (space * (selectedModules.Count - 1));

            var usedSpace = bottomEnd - topStart;

            var usedCenter = topStart + usedSpace / 2;

            topStart = Math.Max(0, usedCenter - combinedSpacesAndHeights / 2);

            var distributedHeight = combinedSpacesAndHeights;

            if ((topStart + combinedSpacesAndHeights) > this.MountingModelController.SelectedPvLayoutPlaneController.Size.Z)
            {
                if (combinedSpacesAndHeights <= this.MountingModelController.SelectedPvLayoutPlaneController.Size.Z)
                {
                    // Slides the block up so its bottom meets the plane's Z size, as the
                    // horizontal version does with X.
                    topStart -= (topStart + combinedSpacesAndHeights - this.MountingModelController.SelectedPvLayoutPlaneController.Size.Z);
                }
                else
                {
                    // Suggests (plane Z size - combined heights) / (count - 1), truncated to the
                    // layout precision.
                    var suggestedValue = (this.MountingModelController.SelectedPvLayoutPlaneController.Size.Z - combinedHeights) / (selectedModules.Count - 1);
                    suggestedValue = ManagedCore.Utility.Truncate(suggestedValue, PvLayoutPlaneController.LAYOUT_PLANE_POSITION_PRECISION);
                    MessageBox.Show(Locale.FormatString("The modules will not fit unless the spacing is no more than {0}", suggestedValue), Locale.LoadString("Distribute Error"), MessageBox.ButtonStyle.Ok, MessageBox.MessageBoxIcon.Error);
                    return;
                }
            }

            var pvModules = new List<PvModule>();
            var locations = new List<Point>();
            // Each centre Y is the cursor plus half the module's height; the cursor then moves
            // past the other half and the spacing.
            double centerY = topStart;
            foreach (var module in selectedModules)
            {
                double bottomHalfHeight = module.PvModule.GetOrientationSizeXZ().Height / 2;
                centerY += bottomHalfHeight;
                pvModules.Add(module.PvModule);
                locations.Add(new Point(module.PvModule.CenterPosition.X, centerY));
                centerY += bottomHalfHeight;
                centerY += space;
            }
            DoCommand.Invoke(new MovePvModulesCommand(pvModules, locations, this.Scenario, MovePvModulesCommand.MovePvModuleCommandType.DistributeVertically));

            var rect = selectedModules[0].PvModule.GetBoundingRect();

            for (int i = 1; i < selectedModules.Count; ++i)
            {
                var mod = selectedModules[i];
                rect.Union(mod.PvModule.GetBoundingRect());
            }

            if (Math.Round(rect.Height, 3) > Math.Round(distributedHeight, 3))
            {
                AlignTopCommand.Execute(null);
            }
        }

        private bool CanExecuteDistributeVertically()
        {
            if (IsDisposed)
            {
                return false;
            }
            return this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers.Count > 1;
        }
        #endregion DistributeVertically


        #region DummySpreadVertically

        public ICommand DummySpreadVerticallyCommand
        {
            get
            {
                if (mDummySpreadVerticallyCommand == null)
                {
                    mDummySpreadVerticallyCommand = new RelayCommand(ExecuteDummySpreadVertically, CanExecuteDummySpreadVertically);
                }
                return mDummySpreadVerticallyCommand;
            }
        }


        /// <summary>
        /// Nothing to do: the command exists for its CanExecute, which tells whether the selected
        /// modules are already evenly spaced.
        /// </summary>
        private void ExecuteDummySpreadVertically()
        {
        }

        /// <summary>
        /// True only when at least two modules are selected, every module's oriented width and
        /// height equal the first module's exactly, and the Y centres are evenly spaced.
        /// </summary>
        private bool CanExecuteDummySpreadVertically()
        {
            if (IsDisposed)
            {
                return false;
            }
            var modvms = this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers;
            // The even-spacing check reads the second sorted position, so at least two modules are
            // required before it runs.
            if (modvms.Count <= 1)
            {
                return false;
            }
            var firstModSize = modvms[0].PvModule.GetOrientationSizeXZ();
            double width = firstModSize.Width;
            double height = firstModSize.Height;
            for (int i = 1; i < modvms.Count; ++i)
            {
                var tempSize = modvms[i].PvModule.GetOrientationSizeXZ();
                if (tempSize.Width != width || tempSize.Height != height)
                {
                    return false;
                }
            }
            // Only the yes or no answer is used; the spacing value is discarded.
            double dummy_value;
            if (!AreSelectedModulesEvenlySpacedInYDirection(out dummy_value))
            {
                return false;
            }

            return true;
        }
        #endregion DummySpreadVertically



        #region SpreadVertically
        public ICommand SpreadVerticallyCommand
        {
            get
            {
                if (mSpreadVerticallyCommand == null)
                {
                    mSpreadVerticallyCommand = new RelayCommand<double>(ExecuteSpreadVertically, CanExecuteSpreadVertically);
                }
                return mSpreadVerticallyCommand;
            }
        }
        /// <summary>
        /// Stacks the selected modules distBetween apart in selection order, centred on the middle
        /// of their current vertical extent. With an extent from 2 to 8 (centre 5), three modules
        /// 1.0 high and distBetween 0.5, the block needs 4.0, so the first top is 3 and the centres
        /// are 3.5, 5.0 and 6.5.
        /// </summary>
        private void ExecuteSpreadVertically(double distBetween)
        {
            ObservableCollection<PvModuleViewModel> modvms = this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers;
            var uppermostLocation = this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers.Min(a => a.PvModule.Top);
            var lowestLocation = this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers.Max(a => a.PvModule.Bottom);
            var centralLocation = uppermostLocation + (lowestLocation - uppermostLocation) / 2;
            var combinedHeights = modvms.Sum(a => a.PvModule.GetOrientationSizeXZ().Height);
            var combinedSpaces = distBetween * (modvms.Count - 1);
            var combined = combinedHeights + combinedSpaces;
            var firstPosY = centralLocation - combined / 2;
            var lastPosY = centralLocation + combined / 2;
            // A negative start is raised to 0, and an end past the plane's Z size pulls the start
            // back by the overrun. Unlike the distribute commands, no fit message is shown.
            if (firstPosY < 0)
            {
                firstPosY = 0;
            }
            if (lastPosY > this.MountingModelController.SelectedPvLayoutPlaneController.Size.Z)
            {
                firstPosY -= (lastPosY - this.MountingModelController.SelectedPvLayoutPlaneController.Size.Z);
            }
            var pvModules = new List<PvModule>();
            var locations = new List<Point>();
            double centerY = firstPosY;
            foreach (var module in modvms)
            {
                double bottomHalfHeight = module.PvModule.GetOrientationSizeXZ().Height / 2;
                centerY += bottomHalfHeight;
                pvModules.Add(module.PvModule);
                locations.Add(new Point(module.PvModule.CenterPosition.X, centerY));
                centerY += bottomHalfHeight;
                centerY += distBetween;
            }
            DoCommand.Invoke(new MovePvModulesCommand(pvModules, locations, this.Scenario, MovePvModulesCommand.MovePvModuleCommandType.DistributedHorizontalSpacing));
        }

        /// <summary>
        /// The parameter is not read; only the disposed state and the selection count matter.
        /// </summary>
        private bool CanExecuteSpreadVertically(double a)
        {
            if (IsDisposed)
            {
                return false;
            }
            var editorVM = this.MountingModelController.SelectedPvLayoutPlaneController;
            var modvms = editorVM.SelectedModuleControllers;
            if (modvms.Count <= 1)
            {
                return false;
            }
            return true;
        }
        #endregion SpreadVertically


        #region DummySpreadHorizontally

        public ICommand DummySpreadHorizontallyCommand
        {
            get
            {
                if (mDummySpreadHorizontallyCommand == null)
                {
                    mDummySpreadHorizontallyCommand = new RelayCommand(ExecuteDummySpreadHorizontally, CanExecuteDummySpreadHorizontally);
                }
                return mDummySpreadHorizontallyCommand;
            }
        }


        /// <summary>
        /// Nothing to do: the command exists for its CanExecute, which tells whether the selected
        /// modules are already evenly spaced.
        /// </summary>
        private void ExecuteDummySpreadHorizontally()
        {
        }

        /// <summary>
        /// Horizontal counterpart: at least two modules of exactly equal oriented size whose X
        /// centres are evenly spaced.
        /// </summary>
        private bool CanExecuteDummySpreadHorizontally()
        {
            if (IsDisposed)
            {
                return false;
            }
            var modvms = this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers;
            if (modvms.Count <= 1)
            {
                return false;
            }
            var firstModSize = modvms[0].PvModule.GetOrientationSizeXZ();
            double width = firstModSize.Width;
            double height = firstModSize.Height;
            for (int i = 1; i < modvms.Count; ++i)
            {
                var tempSize = modvms[i].PvModule.GetOrientationSizeXZ();
                if (tempSize.Width != width || tempSize.Height != height)
                {
                    return false;
                }
            }
            double dummy_value;
            if (!AreSelectedModulesEvenlySpacedInXDirection(out dummy_value))
            {
                return false;
            }
            return true;
        }
        #endregion DummySpreadHorizontally

        #region SpreadHorizontally
        public ICommand SpreadHorizontallyCommand
        {
            get
            {
                if (mSpreadHorizontallyCommand == null)
                {
                    mSpreadHorizontallyCommand = new RelayCommand<double>(ExecuteSpreadHorizontally, CanExecuteSpreadHorizontally);
                }
                return mSpreadHorizontallyCommand;
            }
        }
        /// <summary>
        /// Places the selected modules distBetween apart in selection order, centred on the middle
        /// of their current horizontal extent. With an extent from 1 to 6 (centre 3.5), two modules
        /// 1.0 wide and distBetween 0.4, the block is 2.4, so it starts at 2.3 and the centres are
        /// 2.8 and 4.2.
        /// </summary>
        private void ExecuteSpreadHorizontally(double distBetween)
        {
            ObservableCollection<PvModuleViewModel> modvms = this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers;
            var leftmostLocation = this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers.Min(a => a.PvModule.Left);
            var rightmostLocation = this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers.Max(a => a.PvModule.Right);
            var centralLocation = leftmostLocation + (rightmostLocation - leftmostLocation) / 2;
            var combinedWidths = modvms.Sum(a => a.PvModule.GetOrientationSizeXZ().Width);
            var combinedSpaces = distBetween * (modvms.Count - 1);
            var combined = combinedWidths + combinedSpaces;
            var firstPosX = centralLocation - combined / 2;
            var lastPosX = centralLocation + combined / 2;
            if (firstPosX < 0)
            {
                firstPosX = 0;
            }
            // An end beyond the plane's X size shifts the start left by the overrun, after a
            // negative start was already raised to 0.
            if (lastPosX > this.MountingModelController.SelectedPvLayoutPlaneController.Size.X)
            {
                firstPosX -= (lastPosX - this.MountingModelController.SelectedPvLayoutPlaneController.Size.X);
            }
            var pvModules = new List<PvModule>();
            var locations = new List<Point>();
            double centerX = firstPosX;
            foreach (var module in modvms)
            {
                double rightHalfWidth = module.PvModule.GetOrientationSizeXZ().Width / 2;
                centerX += rightHalfWidth;
                pvModules.Add(module.PvModule);
                locations.Add(new Point(centerX, module.PvModule.CenterPosition.Y));
                centerX += rightHalfWidth;
                centerX += distBetween;
            }
            DoCommand.Invoke(new MovePvModulesCommand(pvModules, locations, this.Scenario, MovePvModulesCommand.MovePvModuleCommandType.DistributedVerticalSpacing));
        }

        /// <summary>
        /// The parameter is not read; only the disposed state and the selection count matter.
        /// </summary>
        private bool CanExecuteSpreadHorizontally(double a)
        {
            if (IsDisposed)
            {
                return false;
            }
            ObservableCollection<PvModuleViewModel> modvms = this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers;
            if (modvms.Count <= 1)
            {
                return false;
            }
            return true;
        }
        #endregion SpreadHorizontally
        #endregion End new commands


        #region calc methods

        /// <summary>
        /// Sorts the selected modules' Y centres and compares every gap with the first, each
        /// rounded to three decimals. When all gaps match, spacing is the centre gap minus the
        /// first selected module's oriented height. Centres 1.0, 2.2 and 3.4 with height 1.0 give
        /// spacing 0.2; centres 1.0, 2.2 and 3.5 return false with NaN. At least two modules are
        /// needed because the second sorted entry is read.
        /// </summary>
        public bool AreSelectedModulesEvenlySpacedInYDirection(out double spacing)
        {
            ObservableCollection<PvModuleViewModel> selectedModules = this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers;

            // determine if the spacing between modules is constant.
            //
            IEnumerable<double> centerYPositions = selectedModules.Select(a => a.PvModule.CenterPosition.Y);
            double[] sortedYCoord = centerYPositions.OrderBy(a => a).ToArray();
            double firstModSpace = Math.Round((sortedYCoord[1] - sortedYCoord[0]), 3);
            for (int i = 1; i < sortedYCoord.Length - 1; i++)
            {
                if (firstModSpace != Math.Round((sortedYCoord[i + 1] - sortedYCoord[i]), 3))
                {
                    spacing = double.NaN;
                    return false;
                }
            }

            // The height comes from the first module in selection order, not from the module with
            // the smallest centre.
            spacing = firstModSpace - selectedModules[0].PvModule.GetOrientationSizeXZ().Height;

            return true;
        }

        /// <summary>
        /// X counterpart: the same sorting and three-decimal gap comparison on X centres, and the
        /// first selected module's oriented width is subtracted. Centres 0.5, 1.7 and 2.9 with
        /// width 1.0 give spacing 0.2.
        /// </summary>
        public bool AreSelectedModulesEvenlySpacedInXDirection(out double spacing)
        {
            ObservableCollection<PvModuleViewModel> selectedModules = this.MountingModelController.SelectedPvLayoutPlaneController.SelectedModuleControllers;

            // determine if the spacing between modules is constant.
            //
            IEnumerable<double> centerXPositions = selectedModules.Select(a => a.PvModule.CenterPosition.X);

            double[] sortedXCoord = centerXPositions.OrderBy(a => a).ToArray();
            double firstModSpace = Math.Round(sortedXCoord[1] - sortedXCoord[0], 3);
            for (int i = 1; i < sortedXCoord.Length - 1; i++)
            {
                if (firstModSpace != Math.Round((sortedXCoord[i + 1] - sortedXCoord[i]), 3))
                {
                    spacing = double.NaN;
                    return false;
                }
            }

            spacing = firstModSpace - selectedModules[0].PvModule.GetOrientationSizeXZ().Width;

            return true;
        }

        #endregion calc methods
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using ManagedCore;
using ManagedGui.ViewModels.Inverters;
using ManagedLocale;

namespace ManagedGui
{
    public partial class PvLayoutPlaneController : PropertyChangeNotifier<PvLayoutPlaneController>
    {

        #region Protected/Private Members

        /// <summary>
        /// Hit-test filter for selection: it collects every module whose bounding rect touches
        /// byLineGeometry into previousSelectionForCache. The collecting happens here
        /// rather than in the result callback, which only continues. The checks use exact type
        /// equality, so subclasses of Canvas or ContentControl fall through to Continue.
        /// </summary>
        HitTestFilterBehavior PvModuleSelectionHitTestFilter(System.Windows.DependencyObject potentialHitTestTarget)
        {
            // A plain Canvas is not a candidate itself, but ContinueSkipSelf still lets the hit
            // test walk into the module controls it holds.
            if (potentialHitTestTarget.GetType() == typeof(Canvas))
            {
                return HitTestFilterBehavior.ContinueSkipSelf;
            }
            
            // Each module is hosted in a ContentControl whose DataContext is its view model;
            // controls with any other DataContext are still returned as ContinueSkipChildren
            // below.
            if (potentialHitTestTarget.GetType() == typeof(ContentControl))
            {
                if ((potentialHitTestTarget as ContentControl).DataContext is PvModuleViewModel)
                {
                    PvModuleViewModel pmvc = (potentialHitTestTarget as ContentControl).DataContext as PvModuleViewModel;

                    // Compares the module's bounding rectangle with the selection geometry's fill,
                    // treating differences under 0.0001 layout units as equal so that edges that
                    // just touch are not lost to rounding.
                    IntersectionDetail detail = byLineGeometry.FillContainsWithDetail(new RectangleGeometry(pmvc.PvModule.GetBoundingRect()),0.0001d, ToleranceType.Absolute);
                    switch (detail)
                    {
                        // NotCalculated and Empty both leave the module out of the selection
                        // cache.
                        case IntersectionDetail.NotCalculated:
                            break;
                        case IntersectionDetail.Empty:
                            break;
                        // Any overlap counts: the rectangle inside the geometry, the geometry
                        // inside the rectangle, or a partial crossing all add the module.
                        case IntersectionDetail.FullyInside:
                        case IntersectionDetail.FullyContains:
                        case IntersectionDetail.Intersects:
                            previousSelectionForCache.Add(pmvc);
                            break;
                        default:
                            // Only reached for a value outside the enum's named members.
                            throw new ArgumentOutOfRangeException();
                    }
                }
                // The module's inner visuals are never visited, so a module is tested once through
                // its own bounding rect and not once per child element.
                return HitTestFilterBehavior.ContinueSkipChildren;
            }
            
            // Other visuals, such as panels or decorators between the canvas and the modules, are
            // walked normally so the modules beneath them are reached.
            return HitTestFilterBehavior.Continue;
        }

        /// <summary>
        /// The result callback never stops the walk; all selection work is done in the filter, so
        /// returning Continue keeps the hit test going over the whole tree.
        /// </summary>
        static HitTestResultBehavior PvModuleSelectionHitTestResult(HitTestResult result)
        {
            return HitTestResultBehavior.Continue;
        }


        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // The flag is set before any cleanup, so a second Dispose call, or one made while
                // cleanup is running, skips the whole block including base.Dispose.
                disposed = true;
                if (disposing)
                {
                    // Runs first because ReleaseGuiViewArea returns early when
                    // MountingModelGuiArea is null, and the editor handlers must be unhooked while
                    // the area is still reachable.
                    ReleaseGuiViewArea();
                    parentMountingModelController_ = null;
                    pvLayoutPlane.Dispose();
                    pvLayoutPlane = null;
                    solarFactsViewBeingHostedInLayoutPlane = null;
                    // The hover and start references may point at view models that are also in the
                    // collections below, so they can be disposed twice as well.
                    if (moduleUnderMouse != null) { moduleUnderMouse.Dispose(); }
                    if (controllerUnderMouse != null) { controllerUnderMouse.Dispose(); }
                    if (previousController != null) { previousController.Dispose(); }
                    
                    // The same view model may sit in the dictionary keys, the selection collection
                    // and ModuleGeometryCache at once. It then receives Dispose more than
                    // once, so PvModuleViewModel.Dispose has to tolerate repeated calls.
                    foreach (PvModuleViewModel pvModuleController in pvModuleControllersAndPowerPositionControlsDictionary.Keys)
                    {
                        pvModuleController.Dispose();
                    }

                    // Clearing after the loop, not inside it, avoids changing the dictionary while
                    // its Keys are being enumerated.
                    pvModuleControllersAndPowerPositionControlsDictionary.Clear();

                    foreach (PvSkylineShadingController pvSkylineShadingController in skyLineShadingAndControlsDictionary.Keys)
                    {
                        pvSkylineShadingController.Dispose();
                    }

                    skyLineShadingAndControlsDictionary.Clear();

                    foreach (PvModuleViewModel pmvc in selectedPvModuleViewModels)
                    {
                        pmvc.Dispose();
                    }
                    selectedPvModuleViewModels.Clear();

                    foreach (PvModuleViewModel pmvc in ModuleGeometryCache)
                    {
                        pmvc.Dispose();
                    }

                    ModuleGeometryCache.Clear();

                    if (startingController != null) startingController.Dispose();
                }

                // Reached once per instance because of the disposed flag above, whatever value
                // disposing has.
                base.Dispose(disposing);
            }
        }

        #endregion

        /// <summary>
        /// When the watched plane property changes, every module gets its own timer. Each timer
        /// raises several property-change notifications and puts the module's 3D model back at
        /// the module's position once, on the next idle pass.
        /// </summary>
        private void OnPlanePropertyChangedUpdateModules(object sender, PropertyChangedEventArgs e)
        {
            // Only one property name of the parent scenario controller triggers the module
            // refresh; every other change on that controller is ignored.
            if (e.PropertyName ==
                zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-699766359 ^ -699720029))
            {
                foreach (PvModuleViewModel pmvc in PvModuleControllersInPlane)
                {
                    // Each module in PvModuleControllersInPlane gets its own timer, so the five
                    // notifications below are raised once per module: with 3 modules the
                    // controller raises 15 notifications on the next idle passes.
                    DispatcherTimer dispatcherTimerUpdateDesigner =
                        new DispatcherTimer(DispatcherPriority.ContextIdle) { Interval = TimeSpan.FromSeconds(0.02) };
                    // The lambda captures the timer variable, which lets the Tick handler stop its
                    // own timer after the first tick.
                    dispatcherTimerUpdateDesigner.Tick += (timerSender, timerArgs) =>
                    {
                        OnPropertyChanged(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(
                            -1702197128 ^
                            1595527779 ^ 98962311));
                        OnPropertyChanged(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(
                            1622989801 ^
                            423499978 ^ 2132628081));
                        OnPropertyChanged(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(
                            545813360 ^
                            1569429399 ^ -1063295735));
                        OnPropertyChanged(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(
                            423024710 ^ 574856046 ^ 166161260));
                        OnPropertyChanged(zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(
                            -1623413632 ^
                            384402316 ^ 1522280843));
                        // Moves the module's 3D transform to its centre position, using the
                        // centre's X and Y as the two arguments.
                        pmvc.UiTransform.TranslateXZRelativeToOrigin(pmvc.CenterPosition.X, pmvc.CenterPosition.Y);
                        dispatcherTimerUpdateDesigner.Stop();
                    };
                    // ContextIdle priority plus the 0.02 second interval puts the refresh after
                    // pending layout and input work has been handled.
                    dispatcherTimerUpdateDesigner.Start();
                }
            }
        }

        private void PvModuleViewModel_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts to two module property names; the refresh below re-reads bindings on the
            // module's control rather than rebuilding it.
            if (e.PropertyName ==
                    zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(-1801864177 ^ 1079280244 ^ -724749127) ||
                e.PropertyName == zkkhkkGAnpsjAHDhZYWP.ClRkvKGArNotBNN8iGrs.maYGAH7vbMa(~844154299 ^ -844156762))
            {
                // Modules not registered through AddPvModuleModelToUi have no control to refresh,
                // so no timer is created for them.
                if (pvModuleControllersAndPowerPositionControlsDictionary.ContainsKey(sender as PvModuleViewModel))
                {
                    DispatcherTimer dispatcherTimerUpdateDesigner = new DispatcherTimer(DispatcherPriority.ContextIdle)
                    { Interval = TimeSpan.FromSeconds(0.02) };
                    dispatcherTimerUpdateDesigner.Tick += (timerSender, timerArgs) =>
                    {
                        // Checked again at tick time because the module may have been removed from
                        // the editor between the property change and the idle pass.
                        if (pvModuleControllersAndPowerPositionControlsDictionary.ContainsKey(sender as PvModuleViewModel)
                        )
                        {
                            ContentControl pvModuleUiControl = pvModuleControllersAndPowerPositionControlsDictionary[
                                sender as PvModuleViewModel];

                            // Collapsed or hidden controls are not refreshed, but the timer is
                            // still stopped below.
                            if (pvModuleUiControl.Visibility == Visibility.Visible)
                            {
                                // Takes the first ItemsControl found under the module control; its
                                // ItemsSource is expected to come from a MultiBinding.
                                ItemsControl itemsControlDisplayString =
                                    pvModuleUiControl.FindVisualChildOfType<ItemsControl>();
                                MultiBindingExpression multiBindItemsControlDisplayString =
                                    BindingOperations.GetMultiBindingExpression(itemsControlDisplayString,
                                        ItemsControl.ItemsSourceProperty);
                                // GetMultiBindingExpression returns null when the property is not
                                // set by a MultiBinding, so UpdateTarget is called only when there
                                // is one.
                                if (multiBindItemsControlDisplayString != null)
                                    multiBindItemsControlDisplayString.UpdateTarget();

                                // Picks the TextBlock whose DataContext is exactly this module's
                                // view model, skipping text blocks that belong to nested items
                                // with other data contexts.
                                TextBlock textBlockAzimuthDisplayString = pvModuleUiControl.FindVisualChildOfType<
                                    TextBlock>(uiTextBlock =>
                                    uiTextBlock.DataContext.GetType() == typeof(PvModuleViewModel) &&
                                    (uiTextBlock.DataContext as PvModuleViewModel) ==
                                    pvModuleUiControl.DataContext as PvModuleViewModel);
                                MultiBindingExpression multiBindTextBlockAzimuthDisplayString =
                                    BindingOperations.GetMultiBindingExpression(textBlockAzimuthDisplayString,
                                        TextBlock.TextProperty);

                                if (multiBindTextBlockAzimuthDisplayString != null)
                                    multiBindTextBlockAzimuthDisplayString.UpdateTarget();
                            }

                            // Stopped inside the registration check, once the refresh for a
                            // still-registered module has run.
                            dispatcherTimerUpdateDesigner.Stop();
                        }
                    };
                    dispatcherTimerUpdateDesigner.Start();
                }
            }
        }

        #region Public Members

        public void MakeModulesTransparent(bool makeTransparent)
        {
            // Delegates to the editor, which applies the transparency to the module visuals it
            // hosts.
            MountingModelGuiArea.PvLayoutPlaneEditor.MakeModulesTransparent(makeTransparent);
        }

        public void ToggleModuleToolBtn()
        {
            // Each toggle only flips its tool flag; whatever reacts to the flag is bound to the
            // property.
            AddModuleToolBtnActive = !AddModuleToolBtnActive;
        }

        public void ToggleRoofVerticesBtn()
        {
            AddRoofVertexToolBtnActive = !AddRoofVertexToolBtnActive;
        }

        public void ToggleNoModuleZonesBtn()
        {
            AddNoModuleZoneToolBtnActive = !AddNoModuleZoneToolBtnActive;
        }

        public void SyncToGuiViewArea(MountingModelArea mountingModelGuiArea)
        {
            // Taken before the new area is stored, so it is true only when no area was attached
            // beforehand.
            bool firstTime = MountingModelGuiArea == null;
            solarFactsViewBeingHostedInLayoutPlane = mountingModelGuiArea;
            // The editor events are hooked on every call; ReleaseGuiViewArea should run before
            // switching to another area, because it unhooks only from whatever
            // MountingModelGuiArea currently is.
            MountingModelGuiArea.PvLayoutPlaneEditor.MouseLeftButtonDown += OnEditorLeftButtonDown;
            MountingModelGuiArea.PvLayoutPlaneEditor.MouseLeftButtonUp += PvLayoutPlaneEditorOnMouseDown;
            MountingModelGuiArea.PvLayoutPlaneEditor.MouseMove += LayoutPlaneEditor_PreviewMouseMove;
            MountingModelGuiArea.PvLayoutPlaneEditor.Drop += OnPvLayoutPlaneEditorDrop;

            // The scenario and sky-shade subscriptions are made once, on the first attach, and
            // ReleaseGuiViewArea does not remove them, so later syncs must not add them again.
            if (firstTime)
            {
                AllItemsBoundingRect = new Rect();
                parentMountingModelController_.ParentScenarioController.PropertyChanged +=
                    OnPlanePropertyChangedUpdateModules;
                pvLayoutPlane.PvSkyShadeAdded += OnSkyShadeAdded;
                pvLayoutPlane.PvSkyShadeDeleted += OnSkyShadeRemoved;
            }

            // The editor content is rebuilt from the model on each sync, which is what lets a new
            // area show the existing modules, shades and zones.
            UpdatePvModuleUiInEditor();
            ResetSkyShades();
            ResetNoModuleZones();
        }

        public void ReleaseGuiViewArea()
        {
            // Nothing was hooked when no area is attached, so there is nothing to unhook.
            if (MountingModelGuiArea == null)
            {
                return;
            }
            // Each -= must match a += in SyncToGuiViewArea with the same handler, otherwise the
            // editor keeps calling this controller.
            MountingModelGuiArea.PvLayoutPlaneEditor.MouseLeftButtonDown -= OnEditorLeftButtonDown;
            MountingModelGuiArea.PvLayoutPlaneEditor.MouseLeftButtonUp -= PvLayoutPlaneEditorOnMouseDown;
            MountingModelGuiArea.PvLayoutPlaneEditor.MouseMove -= LayoutPlaneEditor_PreviewMouseMove;
            MountingModelGuiArea.PvLayoutPlaneEditor.Drop -= OnPvLayoutPlaneEditorDrop;
        }

        /// <summary>
        /// Registers the module in both the control dictionary and ModuleGeometryCache.
        /// Dictionary.Add throws if the same view model is added twice. TotalNumModules is raised
        /// only after all registration succeeds.
        /// </summary>
        public void AddPvModuleModelToUi(PvModuleViewModel pvmController)
        {
            // Hooked before the control exists, so the deferred refresh in
            // PvModuleViewModel_OnPropertyChanged can react to changes made while the module is
            // being added.
            pvmController.PropertyChanged += PvModuleViewModel_OnPropertyChanged;
            ContentControl pvModuleUiControl = MountingModelGuiArea.PvLayoutPlaneEditor.AddPvModule(pvmController);

            pvModuleControllersAndPowerPositionControlsDictionary.Add(pvmController, pvModuleUiControl);

            ModuleGeometryCache.Add(pvmController);

            pvModuleUiControl.MouseLeftButtonDown += OnModuleLeftButtonDown;
            pvModuleUiControl.MouseLeftButtonUp += OnModuleLeftButtonUp;
            pvModuleUiControl.MouseEnter += OnModuleMouseEnter;
            pvModuleUiControl.MouseLeave += OnModuleMouseLeave;

            // Called with the module's rect at once, and again on the idle tick below after the
            // module may have changed.
            UpdateBoundingRect(pvmController.PvModule.GetBoundingRect());

            DispatcherTimer dispatcherTimerUpdateDesigner =
                new DispatcherTimer(DispatcherPriority.ContextIdle) { Interval = TimeSpan.FromSeconds(0.02) };
            // The textures and the second bounding-rect update wait for the idle pass so that the
            // new control has been laid out first.
            dispatcherTimerUpdateDesigner.Tick += (s, e) =>
            {
                UpdateModuleTextures();
                PvModuleViewModel refreshedPvm = pvmController;
                // The second widening only happens if the module has a rect entry in
                // pvModuleControllersAndPowerPositionControlsDictionary by the time the tick fires.
                if (pvModuleControllersAndPowerPositionControlsDictionary.ContainsKey(refreshedPvm))
                {
                    UpdateBoundingRect(refreshedPvm.PvModule.GetBoundingRect());
                }

                dispatcherTimerUpdateDesigner.Stop();
            };
            dispatcherTimerUpdateDesigner.Start();

            TotalNumModules++;
        }

        public void AddNoModuleZoneToUi(NoModuleZoneViewModel vm)
        {
            // With no editor attached the zone gets no path and no handlers, and none of the zone
            // dictionaries are touched.
            if (MountingModelGuiArea != null)
            {
                Path noModuleZonePath = MountingModelGuiArea.PvLayoutPlaneEditor.AddNoModuleZone(vm);

                // Dictionary.Add throws ArgumentException if the same zone view model is added
                // twice, before any mouse handler is attached.
                noModuleZoneViewModelsGeometryDictionary.Add(vm, noModuleZonePath);

                noModuleZonePath.MouseLeftButtonDown += OnNoModuleZonePreviewMouseLeftButtonDown;
                noModuleZonePath.MouseLeftButtonUp += OnNoModuleZonePreviewMouseLeftButtonUp;
                UpdateBoundingRect(vm.NoModuleZone.GetBoundingRect());

                vm.PropertyChanged += NoModuleZoneViewModelPropertyChanged;
                // Overlap checks for the new zone are queued at once, the same way they are when
                // its centre or size changes later.
                RegisterNoModuleZoneOverlapUpdate(vm);
            }
        }

        private void NoModuleZoneViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Center, Width and Height each change the zone's footprint, so each one refreshes the
            // selection rect, the all-items rect and the zone's overlaps.
            if (NoModuleZoneViewModel.IsProperty(e.PropertyName, vm => vm.Center))
            {
                RefreshNoModuleZoneSelectedBoundingRect();
                RefreshAllItemsBoundingRect();
                RegisterNoModuleZoneOverlapUpdate(sender as NoModuleZoneViewModel);
            }

            if (NoModuleZoneViewModel.IsProperty(e.PropertyName, vm => vm.Width))
            {
                RefreshNoModuleZoneSelectedBoundingRect();
                RefreshAllItemsBoundingRect();
                RegisterNoModuleZoneOverlapUpdate(sender as NoModuleZoneViewModel);
            }

            if (NoModuleZoneViewModel.IsProperty(e.PropertyName, vm => vm.Height))
            {
                RefreshNoModuleZoneSelectedBoundingRect();
                RefreshAllItemsBoundingRect();
                RegisterNoModuleZoneOverlapUpdate(sender as NoModuleZoneViewModel);
            }
        }

        public void RemoveModuleFromUi(PvModuleViewModel pvmController)
        {
            // Unhooked first so that later changes on this view model no longer queue refresh
            // timers for a control that is being removed.
            pvmController.PropertyChanged -= PvModuleViewModel_OnPropertyChanged;
            // The indexer throws KeyNotFoundException when the module was never added, before
            // anything has been changed.
            ContentControl pvModuleUiControl = pvModuleControllersAndPowerPositionControlsDictionary[pvmController];
            pvModuleControllersAndPowerPositionControlsDictionary.Remove(pvmController);
            MountingModelGuiArea.PvLayoutPlaneEditor.RemovePvModule(pvModuleUiControl);
            pvModuleUiControl.MouseLeftButtonDown -= OnModuleLeftButtonDown;
            pvModuleUiControl.MouseLeftButtonUp -= OnModuleLeftButtonUp;
            pvModuleUiControl.MouseEnter -= OnModuleMouseEnter;
            pvModuleUiControl.MouseLeave -= OnModuleMouseLeave;

            // Drops the hover reference so later mouse handling does not act on a removed module.
            if (moduleUnderMouse == pvmController) moduleUnderMouse = null;

            // The module leaves every collection before the bounding rects are recomputed, so
            // neither rect still includes it.
            ModuleGeometryCache.Remove(pvmController);
            selectedPvModuleViewModels.Remove(pvmController);
            RefreshModuleSelectionBoundingRect();
            RefreshAllItemsBoundingRect();
            ClearModuleOverlaps(pvmController);
            // Decremented only after the module is gone from all collections, mirroring the
            // increment at the end of AddPvModuleModelToUi.
            TotalNumModules--;
        }

        public void RemoveNoModuleZoneFromUi(NoModuleZoneViewModel vm)
        {
            // Each dictionary lookup throws KeyNotFoundException for an unknown zone, so the zone
            // must still be registered when this runs.
            MountingModelGuiArea.PvLayoutPlaneEditor.RemoveNoModuleZone(
                noModuleZoneViewModelsGeometryDictionary[vm]);
            noModuleZoneViewModelsGeometryDictionary[vm].MouseLeftButtonDown -=
                OnNoModuleZonePreviewMouseLeftButtonDown;
            noModuleZoneViewModelsGeometryDictionary[vm].MouseLeftButtonUp -=
                OnNoModuleZonePreviewMouseLeftButtonUp;
            // The entry is removed before the rects are refreshed, so the removed zone no longer
            // counts toward them.
            noModuleZoneViewModelsGeometryDictionary.Remove(vm);
            RefreshNoModuleZoneSelectedBoundingRect();
            RefreshAllItemsBoundingRect();
            UnregisterNoModuleZoneOverlaps(vm);
        }
        #endregion

        #region Event Handlers

        private void OnNoModuleZonePreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The position is measured relative to the path itself, so it can be compared directly
            // with the bounds of the path's geometry.
            Path noModuleZonePath = sender as Path;
            Point upElementPoint = e.GetPosition(noModuleZonePath);
            // A press outside the geometry's bounding box is ignored and not marked handled, so it
            // continues to other handlers.
            if (!noModuleZonePath.Data.Bounds.Contains(upElementPoint))
            {
                return;
            }
            NoModuleZoneViewModel pvNmzvm = noModuleZonePath.DataContext as NoModuleZoneViewModel;

            Path originalSource = sender as Path;
            // Capturing the mouse makes the matching button-up reach this path even if the pointer
            // leaves it while dragging.
            MountingModelGuiArea.PvLayoutPlaneEditor.DrawChipPosition = false;
            Mouse.Capture(originalSource);
            e.Handled = true;
            // Set for the length of the press and cleared again in the button-up handler.
            surfaceWallControllerIsCurrentlyFired = true;

            // Cleared on each press; the button-up handler passes it to SelectNoModuleZone and
            // calls MoveNoModuleZones only if it was set between press and release.
            surfaceWallControllerLatch = false;

            // The press point is kept twice, in editor coordinates and in layout-plane
            // coordinates, because selection rectangles are built in layout-plane units.
            lastMousePowerPositionDelektedFromControllerClass.PointOnGui = e.GetPosition(MountingModelGuiArea.PvLayoutPlaneEditor);
            lastMousePowerPositionDelektedFromControllerClass.PointOnLayoutPlane =
                MountingModelGuiArea.PvLayoutPlaneEditor.PointToLayoutPlane(
                    lastMousePowerPositionDelektedFromControllerClass.PointOnGui);

            // The modifier keys are captured at press time and reused on release, so pressing or
            // releasing Ctrl or Shift during the drag does not change how the click is treated.
            keyboardModifierKeys = Keyboard.Modifiers;
            //Control key is active.
            if ((keyboardModifierKeys & ModifierKeys.Control) == ModifierKeys.Control)
            {
                // With Ctrl the selection is left alone here; the button-up handler decides
                // whether to add or drop the zone.
                startingNoModuleZoneViewModel = pvNmzvm;
                lastMousePowerPosition1 = lastMousePowerPositionDelektedFromControllerClass.Clone();
                return;
            }

            //Normal case, mouse clicked on selected zone.
            if (pvNmzvm != null && selectedNoModuleZoneViewModels.Contains(pvNmzvm))
            {
                // Clicking a zone that is already selected marks it as the zone under the mouse,
                // which routes the release through its first branch.
                noModuleZoneUnderMouse = pvNmzvm;
                lastMousePowerPosition1 = lastMousePowerPositionDelektedFromControllerClass.Clone();
            }
            else if (lastMousePowerPosition1 != null &&
                     ((keyboardModifierKeys & ModifierKeys.Shift) == ModifierKeys.Shift))
            {
                // Shift with an earlier anchor selects the box between the two points; Rect orders
                // the corners, so an anchor of (5,2) and a click at (1,4) give x=1, y=2, width 4,
                // height 2.
                Rect selectedRect = new Rect(lastMousePowerPosition1.PointOnLayoutPlane,
                    lastMousePowerPositionDelektedFromControllerClass.PointOnLayoutPlane);

                SelectModulesInside(selectedRect);
                lastMousePowerPosition1 = lastMousePowerPositionDelektedFromControllerClass.Clone();
            }
            else
            {
                // A plain click selects the clicked zone, passing false as the second argument,
                // and makes this press the new anchor.
                SelectNoModuleZone(pvNmzvm, false);

                lastMousePowerPosition1 = lastMousePowerPositionDelektedFromControllerClass.Clone();
            }

            // Taken after the selection has changed, so it holds the bounds of the new selection.
            zoomToStartViewBounds = NoModuleZoneSelectionBoundingRect;
        }

        /// <summary>
        /// Mirrors the press handler: a release after a press the zone took (it holds the capture),
        /// wherever the pointer is, releases capture and settles the selection. A Ctrl+click on a
        /// selected zone without dragging unselects it.
        /// </summary>
        private void OnNoModuleZonePreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Path noModuleZonePath = sender as Path;
            // Only the path that took capture on press handles the release; presses ignored for
            // being outside the geometry never captured, so their releases are ignored too.
            if (!noModuleZonePath.IsMouseCaptured)
            {
                return;
            }
            NoModuleZoneViewModel pvNmzvm = noModuleZonePath.DataContext as NoModuleZoneViewModel;

            // Turns the chip-position drawing back on after the press turned it off.
            MountingModelGuiArea.PvLayoutPlaneEditor.DrawChipPosition = true;
            e.Handled = true;
            surfaceWallControllerIsCurrentlyFired = false;
            // Releasing capture here lets the pointer interact with other elements again.
            Mouse.Capture(null);

            //Normal case
            if (noModuleZoneUnderMouse != null)
            {
                // The anchor survives only if the zone under the mouse is still selected;
                // otherwise it is set to null, so the next Shift-press has no anchor to extend
                // from.
                lastMousePowerPosition1 =
                    selectedNoModuleZoneViewModels.Contains(noModuleZoneUnderMouse)
                        ? lastMousePowerPositionDelektedFromControllerClass.Clone()
                        : null;
                SelectNoModuleZone(pvNmzvm, surfaceWallControllerLatch);
                noModuleZoneUnderMouse = null;
            }
            else if ((keyboardModifierKeys & ModifierKeys.Control) == ModifierKeys.Control)
            {
                if (selectedNoModuleZoneViewModels.Contains(pvNmzvm))
                {
                    // When surfaceWallControllerLatch is set, the zone stays selected and the move
                    // below runs instead.
                    if (!surfaceWallControllerLatch)
                    {
                        DeselectNoModuleZone(pvNmzvm);
                    }
                }
                else
                {
                    // Ctrl on an unselected zone adds it with true as the second argument and
                    // moves the anchor to the release point.
                    SelectNoModuleZone(pvNmzvm, true);
                    // Assumes the press handler set lastMousePowerPosition1. The
                    // Ctrl branch on press always clones it, so it is not null here.
                    lastMousePowerPosition1.PointOnGui = e.GetPosition(
                        MountingModelGuiArea.PvLayoutPlaneEditor);
                    lastMousePowerPosition1.PointOnLayoutPlane =
                        MountingModelGuiArea.PvLayoutPlaneEditor.PointToLayoutPlane(
                            lastMousePowerPosition1.PointOnGui);
                }
            }
            else if ((keyboardModifierKeys & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                // Shift moves the anchor to where the button came up; the press handler gave
                // lastMousePowerPosition1 a value on every non-Ctrl path.
                lastMousePowerPosition1.PointOnGui = e.GetPosition(
                    MountingModelGuiArea.PvLayoutPlaneEditor);
                lastMousePowerPosition1.PointOnLayoutPlane =
                    MountingModelGuiArea.PvLayoutPlaneEditor.PointToLayoutPlane(
                        lastMousePowerPosition1.PointOnGui);
            }

            // Modifiers are cleared before the drag is applied, so MoveNoModuleZones never sees
            // the Ctrl or Shift state from this click.
            keyboardModifierKeys = ModifierKeys.None;
            // The move runs after the selection has been settled above.
            if (surfaceWallControllerLatch)
            {
                MoveNoModuleZones();
            }

            // Disposed and set to null so that a later release does not dispose the same object
            // twice.
            if (testSuspender != null)
            {
                testSuspender.Dispose();
                testSuspender = null;
            }
        }

        /// <summary>
        /// Roof-vertex version of the zone button-up logic. It uses the roof-vertex flags and
        /// selection collections but shares the press anchors and testSuspender with the zone
        /// handlers.
        /// </summary>
        private void OnRoofVertexPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Handles the release for a roof vertex control; its DataContext supplies the vertex
            // view model.
            ContentControl rvContentCtrl = sender as ContentControl;
            RoofVertexViewModel rvvm = rvContentCtrl.DataContext as RoofVertexViewModel;

            MountingModelGuiArea.PvLayoutPlaneEditor.DrawChipPosition = true;
            e.Handled = true;
            // Cleared on release to end the press state that the press handler set on this flag.
            surfaceWallPairIsCurrentlyFired = false;
            Mouse.Capture(null);

            //Normal case
            if (roofVertexUnderMouse != null)
            {
                // As with zones, the anchor is kept only when the roof vertex under the mouse is
                // still selected.
                lastMousePowerPosition1 =
                    selectedRoofVertexViewModels.Contains(roofVertexUnderMouse)
                        ? lastMousePowerPositionDelektedFromControllerClass.Clone()
                        : null;
                // testIcaEnergy is the roof-vertex counterpart of surfaceWallControllerLatch: it
                // is cleared on press and read here and before the move below.
                SelectRoofVertex(rvvm, testIcaEnergy);
                roofVertexUnderMouse = null;
            }
            else if ((keyboardModifierKeys & ModifierKeys.Control) == ModifierKeys.Control)
            {
                // Ctrl on a selected vertex drops it unless testIcaEnergy was set; on an
                // unselected vertex it adds it and moves the anchor.
                if (selectedRoofVertexViewModels.Contains(rvvm))
                {
                    if (!testIcaEnergy)
                    {
                        DeselectRoofVertex(rvvm);
                    }
                }
                else
                {
                    SelectRoofVertex(rvvm, true);
                    lastMousePowerPosition1.PointOnGui = e.GetPosition(
                        MountingModelGuiArea.PvLayoutPlaneEditor);
                    lastMousePowerPosition1.PointOnLayoutPlane =
                        MountingModelGuiArea.PvLayoutPlaneEditor.PointToLayoutPlane(
                            lastMousePowerPosition1.PointOnGui);
                }
            }
            else if ((keyboardModifierKeys & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                lastMousePowerPosition1.PointOnGui = e.GetPosition(
                    MountingModelGuiArea.PvLayoutPlaneEditor);
                lastMousePowerPosition1.PointOnLayoutPlane =
                    MountingModelGuiArea.PvLayoutPlaneEditor.PointToLayoutPlane(
                        lastMousePowerPosition1.PointOnGui);
            }

            // Modifiers are reset before the move, so MoveRoofVertices does not see the modifier
            // state from this click.
            keyboardModifierKeys = ModifierKeys.None;
            if (testIcaEnergy)
            {
                MoveRoofVertices();
            }

            if (testSuspender != null)
            {
                testSuspender.Dispose();
                testSuspender = null;
            }
        }

        private void OnRoofVertexPreviewMouseLeftButtonDownMoveRoofVertex(object sender, MouseButtonEventArgs e)
        {
            // The same control is read twice, once for its view model and once as the capture
            // target.
            ContentControl rvContentCtrl = sender as ContentControl;
            RoofVertexViewModel rvvm = rvContentCtrl.DataContext as RoofVertexViewModel;
            ContentControl originalSource = sender as ContentControl;

            MountingModelGuiArea.PvLayoutPlaneEditor.DrawChipPosition = false;
            // Capture guarantees the release reaches this vertex control even if the pointer
            // leaves it.
            Mouse.Capture(originalSource);
            e.Handled = true;
            surfaceWallPairIsCurrentlyFired = true;

            // Cleared on every press, so a move only happens when something sets testIcaEnergy
            // before the release.
            testIcaEnergy = false;

            lastMousePowerPositionDelektedFromControllerClass.PointOnGui = e.GetPosition(MountingModelGuiArea.PvLayoutPlaneEditor);
            lastMousePowerPositionDelektedFromControllerClass.PointOnLayoutPlane =
                MountingModelGuiArea.PvLayoutPlaneEditor.PointToLayoutPlane(
                    lastMousePowerPositionDelektedFromControllerClass.PointOnGui);

            // Snapshot of the modifiers that the release handler reads later.
            keyboardModifierKeys = Keyboard.Modifiers;
            //Control key is active.
            if ((keyboardModifierKeys & ModifierKeys.Control) == ModifierKeys.Control)
            {
                // With Ctrl the clicked vertex is only remembered; selection changes wait for the
                // release.
                startingRoofVertexViewModel = rvvm;
                lastMousePowerPosition1 = lastMousePowerPositionDelektedFromControllerClass.Clone();
                return;
            }

            //Normal case, mouse clicked on selected roof vertex.
            if (rvvm != null && selectedRoofVertexViewModels.Contains(rvvm))
            {
                // Pressing on an already selected vertex marks it as the vertex under the mouse
                // for the release handler.
                roofVertexUnderMouse = rvvm;
                lastMousePowerPosition1 = lastMousePowerPositionDelektedFromControllerClass.Clone();
            }
            else if (lastMousePowerPosition1 != null &&
                     ((keyboardModifierKeys & ModifierKeys.Shift) == ModifierKeys.Shift))
            {
                // Shift with an earlier anchor selects all roof vertices inside the box spanned by
                // the anchor and this press, in layout-plane units.
                Rect selectedRect = new Rect(lastMousePowerPosition1.PointOnLayoutPlane,
                    lastMousePowerPositionDelektedFromControllerClass.PointOnLayoutPlane);

                SelectRoofVerticesInside(selectedRect);
                lastMousePowerPosition1 = lastMousePowerPositionDelektedFromControllerClass.Clone();
            }
            else
            {
                // A plain press selects the clicked vertex, passing false as the second argument,
                // and resets the anchor.
                SelectRoofVertex(rvvm, false);
                lastMousePowerPosition1 = lastMousePowerPositionDelektedFromControllerClass.Clone();
            }

            // Stored after the selection has changed, so it holds the bounds of the new
            // roof-vertex selection.
            zoomToTargetViewBounds = RoofVertexSelectionBoundingRect;
        }

        public void UpdateRoofVerticesUiInEditor()
        {
            // Rebuilds all roof-vertex UI from pvLayoutPlane.RoofVertices: the old controls are
            // detached and cleared before the vertices are added again in model order.
            MountingModelGuiArea.PvLayoutPlaneEditor.ClearRoofVertexContents();
            skyLinePathFigure.Segments.Clear();
            foreach (RoofVertexViewModel pv in roofVertexViewModelsCache)
            {
                ContentControl rvContentCtrl = roofVertexViewModelsAndControlsDictionary[pv];
                // Clears the model's link to its old view model before the view models are
                // dropped.
                pv.RoofVertex.ViewModel = null;
                // Handlers are removed while the old controls are still reachable through the
                // dictionary, which is cleared right after.
                rvContentCtrl.MouseLeftButtonDown -= OnRoofVertexPreviewMouseLeftButtonDownMoveRoofVertex;
                rvContentCtrl.MouseLeftButtonUp -= OnRoofVertexPreviewMouseLeftButtonUp;
            }
            roofVertexViewModelsAndControlsDictionary.Clear();
            roofVertexViewModelsCache.Clear();
            // The selection and all-items rects are refreshed while the roof-vertex collections
            // are empty, and the selection rect is then reset to an empty Rect.
            RefreshRoofVertexSelectionBoundingRect();
            RefreshAllItemsBoundingRect();
            SetRoofVertexSelectionBoundingRect(new Rect());
            // Vertices are added in the model's order and with their index, and the edges built
            // later join neighbours in the order of roofVertexViewModelsCache.
            for (Int32 i = 0; i < pvLayoutPlane.RoofVertices.Count; i++)
            {
                RoofVertex roof_vertex = pvLayoutPlane.RoofVertices[i];
                AddRoofVertexToUi(roof_vertex, i);
            }

            //Recalculate everything related to the shapes of the roofs.
            GenerateAllMarginSetbackGeometries();
            // Runs after AddRoofVertexToUi has been called for every vertex, since the edges are
            // built from roofVertexViewModelsCache.
            UpdateRoofEdgeUiInEditor();

            // The previous selection referred to the discarded view models, so it is emptied
            // before the hit-test geometry is recomputed.
            selectedRoofVertexViewModels.Clear();
            RecalculateHitTestCompositeGeometry();

            // Annotations are updated last, once all vertices, margins and edges exist again.
            foreach (RoofVertexViewModel pv in roofVertexViewModelsCache)
            {
                pv.UpdateAnnotations();
            }
        }

        public void GenerateAllMarginSetbackGeometries()
        {
            // Each roof vertex view model builds its own margin setback geometry.
            foreach (RoofVertexViewModel pv in roofVertexViewModelsCache)
            {
                pv.GenerateMarginSetbackGeometry();
            }
        }

        public void UpdateRoofEdgeUiInEditor()
        {
            // The editor's roof-edge content is cleared before the old handlers are detached and
            // the dictionary is emptied.
            MountingModelGuiArea.PvLayoutPlaneEditor.ClearRoofEdgeContents();
            foreach (RoofEdgeViewModel pv in roofEdgeViewModelsAndVisualLinesDictionary.Keys)
            {
                Line RoofEdgeUiShape = roofEdgeViewModelsAndVisualLinesDictionary[pv];
                RoofEdgeUiShape.MouseLeftButtonDown -= OnRoofVertexPreviewMouseLeftButtonDownAppendRoofVertex;
            }
            roofEdgeViewModelsAndVisualLinesDictionary.Clear();

            // For n vertices the loop makes n-1 edges between neighbours plus one closing edge
            // from the last vertex to the first: with 4 vertices that is 0-1, 1-2, 2-3 and 3-0;
            // with 1 vertex it is one edge from vertex 0 back to itself; with none it makes no
            // edge.
            for (Int32 i = 0; i <= roofVertexViewModelsCache.Count; i++)
            {
                // Index 0 has no previous vertex, so each edge is built from index i-1 to i.
                if (i == 0) continue;
                if (i == roofVertexViewModelsCache.Count)
                {
                    // This closing edge is drawn and clickable but is not added to
                    // roofEdgeViewModelsAndVisualLinesDictionary. The next rebuild therefore does not unhook its
                    // MouseLeftButtonDown handler.
                    RoofEdgeViewModel roof_edge = new RoofEdgeViewModel(roofVertexViewModelsCache[i - 1], roofVertexViewModelsCache[0]);
                    Line roofEdgePath = MountingModelGuiArea.PvLayoutPlaneEditor.AddRoofEdge(roof_edge);
                    roofEdgePath.MouseLeftButtonDown += OnRoofVertexPreviewMouseLeftButtonDownAppendRoofVertex;
                }
                else
                {
                    // Edges between neighbours are stored with their lines, so the next rebuild
                    // can unhook their handlers.
                    RoofEdgeViewModel roof_edge = new RoofEdgeViewModel(roofVertexViewModelsCache[i - 1], roofVertexViewModelsCache[i]);
                    Line roofEdgePath = MountingModelGuiArea.PvLayoutPlaneEditor.AddRoofEdge(roof_edge);
                    roofEdgePath.MouseLeftButtonDown += OnRoofVertexPreviewMouseLeftButtonDownAppendRoofVertex;
                    roofEdgeViewModelsAndVisualLinesDictionary.Add(roof_edge, roofEdgePath);
                }
            }
        }

        private void OnRoofVertexPreviewMouseLeftButtonDownAppendRoofVertex(object sender, MouseButtonEventArgs e)
        {
            // Marked handled first, so the bubbling MouseLeftButtonDown does not also reach the
            // editor's own press handler.
            e.Handled = true;
            // The line's DataContext supplies the edge, whose two vertices become the neighbours
            // of the new vertex.
            RoofEdgeViewModel rev = (sender as Line).DataContext as RoofEdgeViewModel;
            // The click point is converted from editor coordinates to layout-plane coordinates
            // before the vertex is created there.
            Point mouseDownPosition =
                MountingModelGuiArea.PvLayoutPlaneEditor.PointToLayoutPlane(
                    e.GetPosition(MountingModelGuiArea.PvLayoutPlaneEditor));

            // The new vertex is linked between the edge's two roof vertices and handed to
            // AddRoofVertexCommand with the plane and the scenario, through DoCommand.
            DoCommand.Invoke(new AddRoofVertexCommand(
                new RoofVertex(mouseDownPosition) { PreviousVertex = rev.VertexOne.RoofVertex, NextVertex = rev.VertexTwo.RoofVertex },
                pvLayoutPlane,
                parentMountingModelController_.ParentScenarioController.Scenario));

            // Flips AddRoofVertexToolBtnActive after the vertex is added, so a tool that was on is
            // switched off after one insertion.
            ToggleRoofVerticesBtn();
        }
            #endregion
        }
        }

/*
 * Keeps the layout plane's selection state and the overlap links between PV module view models,
 * no-module zones and the roof outline in step with edits. Setting a selection bounding rect or
 * sky shade location turns the change into an X/Y offset for the selected items, then refreshes
 * the previews and the overall bounding rect. Overlaps are found by WPF geometry hit tests on the
 * layout canvas. The filter callbacks write into the shared fields previousSelectionForCache,
 * noModuleZoneViewModelsCache and currentModule_MainCanvasBoundingRect, so each hit test has to
 * finish before the next one starts. Roof vertex and zone changes schedule one-shot ContextIdle
 * timers that redo the overlap checks once the canvas has caught up.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using ManagedGui.ViewModels.Inverters;
using Rectangle = System.Windows.Shapes.Rectangle;
using TextBlock = System.Windows.Controls.TextBlock;
using Utility = ManagedCore.Utility;

namespace ManagedGui
{
    public partial class PvLayoutPlaneController : ManagedCore.PropertyChangeNotifier<PvLayoutPlaneController>
    {
        #region Public Properties

        /// <summary>
        /// Dragging the module selection works by assigning a moved rect here. Only the change in
        /// Left and Top is passed to the selected modules. A new width or height is stored but not
        /// applied to any module.
        /// </summary>
        public Rect ModuleSelectionBoundingRect
        {
            get => moduleSelectionBoundingRect;
            set
            {
                // The offset is new minus old. For example, a Left of 10 moved to 15 with Top
                // unchanged gives offsetX 5 and offsetY 0.
                var offsetX = value.Left - moduleSelectionBoundingRect.Left;
                var offsetY = value.Top - moduleSelectionBoundingRect.Top;

                moduleSelectionBoundingRect = value;
                // The field is stored before the modules move, so code reached from these refresh
                // calls already reads the new rect.
                OffsetSelectedModules(offsetX, offsetY, false);
                UpdatePvModulePreviewLocations();
                RefreshAllItemsBoundingRect();
                Notify(vm => vm.ModuleSelectionBoundingRect);
            }
        }

        /// <summary>
        /// Works the same way for roof vertices. After they move, UpdateRoofVertexEditor re-tests
        /// the no-module zone overlaps tied to the moved vertices.
        /// </summary>
        public Rect RoofVertexSelectionBoundingRect
        {
            get => roofVertexSelectionBoundingRect;
            set
            {
                var offsetX = value.Left - roofVertexSelectionBoundingRect.Left;
                var offsetY = value.Top - roofVertexSelectionBoundingRect.Top;

                roofVertexSelectionBoundingRect = value;
                OffsetSelectedRoofVertices(offsetX, offsetY);
                UpdateRoofVertexEditor();
                RefreshAllItemsBoundingRect();
                Notify(vm => vm.RoofVertexSelectionBoundingRect);
            }
        }

        /// <summary>
        /// Works the same way for the selected no-module zones. Each change moves them by the
        /// Left/Top difference and then redraws the selected path.
        /// </summary>
        public Rect NoModuleZoneSelectionBoundingRect
        {
            get => noModuleZoneSelectionBoundingRect;
            set
            {
                var offsetX = value.Left - noModuleZoneSelectionBoundingRect.Left;
                var offsetY = value.Top - noModuleZoneSelectionBoundingRect.Top;

                noModuleZoneSelectionBoundingRect = value;
                OffsetSelectedNoModuleZones(offsetX, offsetY);
                UpdateNoModuleZoneSelectedPath();
                RefreshAllItemsBoundingRect();
                Notify(vm => vm.NoModuleZoneSelectionBoundingRect);
            }
        }

        /// <summary>
        /// Returns the selected sky shade's location, or the origin when no sky shade is selected.
        /// </summary>
        public System.Windows.Point SkyShadeSelectedLocation
        {
            get 
            {
                if (SelectedSkyShade == null)
                {
                    if (selectedSkylineShadingController == null)
                    {
                        return new System.Windows.Point(0.0,0.0);
                    }
                    return selectedSkylineShadingController.Location;
                }
                return SelectedSkyShade.Location;

            }
            set
            {
                // The offset is measured against the last value set, which a drag's mouse-down
                // resets to the getter's value; the model location only moves when the drag ends.
                // Only the selected sky shade is moved.
                var old = skyShadingTopLeftLocation;
                skyShadingTopLeftLocation = value;

                // For example, a last value of (100, 50) and a new value of (103, 48) give an
                // offset of (3, -2).
                var offsetX = skyShadingTopLeftLocation.X - old.X;
                var offsetY = skyShadingTopLeftLocation.Y - old.Y;

                OffsetAllSkyShade(offsetX, offsetY);

                UpdateSkyShadeEditor();
                RefreshAllItemsBoundingRect();
                Notify(vm => vm.SkyShadeSelectedLocation);
            }
        }

        public Rect AllItemsBoundingRect
        {
            get => allItemsBoundingRect;
            set
            {
                allItemsBoundingRect = value;
                Notify(vm => vm.AllItemsBoundingRect);
            }
        }

        /// <summary>
        /// Computed fresh on every read. It is the smallest rect that holds the origin and every
        /// sky shade's Location point; the shades' sizes are not counted. Shades at (5, 10) and
        /// (-2, 3) give X -2, Y 0, width 7, height 10.
        /// </summary>
        public Rect TopLeftAndAllSkyShadesBoundingRect
        {
            get
            {
                Rect boundingRect = new Rect();
                boundingRect.Union(new System.Windows.Point(0,0));
                foreach (var skyshade in this.pvLayoutPlane.PvSkylineShadings)
                {
                    boundingRect.Union(skyshade.Location);
                }
                return boundingRect;
            }

        }

        /// <summary>
        /// Setting the current value again does nothing, so no second undoable command is issued.
        /// </summary>
        public ManagedCore.PvModule.PvModuleOrientation SelectedModulesOrientation
        {
            get => moduleOrientation;
            set
            {
                if (value == moduleOrientation) return;

                moduleOrientation = value;

                // Unset is only stored and notified; it never issues an orientation command.
                if (moduleOrientation != ManagedCore.PvModule.PvModuleOrientation.Unset)
                {
                    var pvModules = new List<ManagedCore.PvModule>();
                    foreach (var moduleVm in selectedPvModuleViewModels)
                    {
                        pvModules.Add(moduleVm.PvModule);
                        // Each selected module is marked as having an outdated texture, so the
                        // UpdateModuleTextures call below redraws the rotated modules.
                        modulesWithOutdatedTexture.Add(moduleVm);
                    }
                    // The change goes through DoCommand as one command for the whole selection, so
                    // it can be undone as a unit. The previews, the selection rect and the
                    // textures are refreshed only after it runs.
                    DoCommand.Invoke(new ChangePvModuleOrientationDoCommand(pvModules, moduleOrientation, MountingModelGuiArea.ScenarioController.Scenario));

                    RefreshPvModulePreviews();
                    RefreshModuleSelectionBoundingRect();

                    UpdateModuleTextures();
                }

                Notify(vm => vm.SelectedModulesOrientation);
            }
        }

        /// <summary>
        /// Sky shade selection excludes all other selections. Choosing a shade clears the selected
        /// modules, roof vertices and no-module zones, and raises the shade's visual to the top of
        /// the z-order.
        /// </summary>
        public PvSkylineShadingController SelectedSkyShade
        {
            get => selectedSkylineShadingController;
            internal set
            {
                var prevSkyShade = selectedSkylineShadingController;
                if (this.selectedSkylineShadingController == value) return;

                // The previously selected shade gets its z-order back and is deselected before the
                // new one is applied.
                if (this.selectedSkylineShadingController != null && skyLineShadingAndControlsDictionary.ContainsKey(this.selectedSkylineShadingController))
                {
                    var prevVisualElement = skyLineShadingAndControlsDictionary[this.selectedSkylineShadingController];
                    this.MountingModelGuiArea.PvLayoutPlaneEditor.RestorePvModuleZOrder(prevVisualElement);
                    this.selectedSkylineShadingController.IsSelected = false;
                }

                if (value == null)
                {
                    selectedSkylineShadingController = null;
                }
                else
                {
                    var selectSkyshade = value;
                    // The value may be a different controller object for the same sky shading
                    // model. In that case the registered dictionary key that wraps the same
                    // PvSkylineShading is used instead.
                    if (!skyLineShadingAndControlsDictionary.ContainsKey(selectSkyshade))
                    {
                        foreach (var key in skyLineShadingAndControlsDictionary.Keys)
                        {
                            if (key.PvSkylineShading == selectSkyshade.PvSkylineShading)
                            {
                                selectSkyshade = key;
                                break;
                            }
                        }
                    }

                    // The selections are cleared before the new shade is stored and flagged as
                    // selected.
                    ClearSelectedModules(true);
                    ClearSelectedRoofVertices();
                    ClearSelectedNoModuleZones();
                    selectedSkylineShadingController = selectSkyshade;
                    this.selectedSkylineShadingController.IsSelected = true;
                    // When no registered key was found, the dictionary lookup throws. The empty
                    // catch absorbs it: the shade stays selected but is not brought to the top.
                    try
                    {
                        var selectedSkyShadeVisualElement = this.skyLineShadingAndControlsDictionary[selectSkyshade];
                        this.MountingModelGuiArea.PvLayoutPlaneEditor.BringToTopOfZOrder(selectedSkyShadeVisualElement);

                    }
                    catch (Exception)
                    {

                    }
                    NotifySelectedSkyShadeViewModelsChanged();
                }
                Notify(vm => vm.SelectedSkyShade);
            }
        }
        #endregion


        #region Fields

        /// <summary>
        /// Hovering changes the look of both the module being left and the module being entered.
        /// Both are queued for a texture update, and one UpdateModuleTextures call redraws them
        /// together.
        /// </summary>
        private PvModuleViewModel ActivePvModuleMouseOver
        {
            get { return controllerUnderMouse; }
            set
            {
                if (controllerUnderMouse == value)
                {
                    return;
                }

                if (controllerUnderMouse != null)
                {
                    modulesWithOutdatedTexture.Add(controllerUnderMouse);
                }

                controllerUnderMouse = value;

                if (controllerUnderMouse != null)
                {
                    modulesWithOutdatedTexture.Add(controllerUnderMouse);
                }

                UpdateModuleTextures();
            }
        }

        public MountingModelArea MountingModelGuiArea
        {
            get
            {
                return this.solarFactsViewBeingHostedInLayoutPlane;
            }
        }

        /// <summary>
        /// The active zone is the first selected zone view model. When the selection is empty it
        /// falls back to noZone rather than null.
        /// </summary>
        private void ActiveNoModuleZoneViewModel_OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ActiveNoModuleZoneViewModel = selectedNoModuleZoneViewModels.Count > 0
                ? selectedNoModuleZoneViewModels[0]
                : noZone;
        }

        #endregion


        #region RoofVertices

        /// <summary>
        /// Keeps the roof's doubly linked vertex ring in step with the model collection and then
        /// defers the overlap checks. Only Add and Remove are handled; other collection actions are
        /// ignored.
        /// </summary>
        private void RoofVertices_OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // An added vertex already carries its PreviousVertex and NextVertex. Pointing
                    // both neighbours back at it splices it into the ring.
                    foreach (ManagedCore.RoofVertex roofVertexVm in e.NewItems)
                    {
                        roofVertexVm.PreviousVertex.NextVertex = roofVertexVm;
                        roofVertexVm.NextVertex.PreviousVertex = roofVertexVm;
                        InsertRoofVertexToUi(roofVertexVm);
                        roofVertexVm.PropertyChanged += OnRfcItemsPropChanged;
                    }

                    // The edge UI and the margin setback geometries are rebuilt once, after all
                    // vertices in the event are processed.
                    UpdateRoofEdgeUiInEditor();
                    GenerateAllMarginSetbackGeometries();

                    foreach (var module in PvModuleControllersInPlane)
                    {
                        {
                            // One timer per module, and each fires only once because its Tick
                            // stops the timer first. ContextIdle runs below render and layout
                            // priority, so the hit tests run against the updated canvas.
                            var timer = new DispatcherTimer(DispatcherPriority.ContextIdle) { Interval = TimeSpan.FromSeconds(0.02) };
                            {
                                timer.Tick += delegate
                                {

                                    timer.Stop();

                                    // By the time the timer fires, the controller may be disposed
                                    // or its scenario may no longer be the active one. In either
                                    // case the stale check is dropped.
                                    if (this.IsDisposed)
                                    {
                                        return;
                                    }
                                    if ((this.parentMountingModelController_ != this.ParentMountingModelController.ParentScenarioController.ParentScenarioManagerController.ActiveScenarioController.MountingModelController) || 
                                    (this.parentMountingModelController_ != module.ParentScenarioController.ParentScenarioManagerController.ActiveScenarioController.MountingModelController))
                                    {
                                        return;
                                    }

                                    if (this.ParentMountingModelController.ParentScenarioController.PvModuleViewModels.Count == 0)
                                    {
                                        return;
                                    }

                                    // Every link this module holds to zones and other modules is
                                    // removed, after the back-references are dropped. The former
                                    // neighbours are then re-evaluated against the new roof shape.
                                    // The module's own flag is recomputed last.
                                    foreach (var noModuleZone in module.OverlappedNoModuleZones)
                                    {
                                        noModuleZone.OverlappedModules.Remove(module);
                                    }

                                    module.OverlappedNoModuleZones.Clear();

                                    foreach (var otherModule in module.OverlappedModules)
                                    {
                                        otherModule.OverlappedModules.Remove(module);
                                    }

                                    foreach (var otherModule in module.OverlappedModules)
                                    {
                                        UpdateModuleOverlap(otherModule);
                                    }

                                    module.OverlappedModules.Clear();
                                    UpdateModuleOverlap(module);
                                };
                                timer.Start();
                            }
                        }
                    }

                    break;
                case NotifyCollectionChangedAction.Remove:
                    // Removal joins the two neighbours to each other, which takes the vertex out
                    // of the ring. Its property change handler is detached so the removed vertex
                    // no longer triggers updates.
                    foreach (ManagedCore.RoofVertex roofVertexVm in e.OldItems)
                    {
                        roofVertexVm.PreviousVertex.NextVertex = roofVertexVm.NextVertex;
                        roofVertexVm.NextVertex.PreviousVertex = roofVertexVm.PreviousVertex;
                        OnRoofVertexDeleted(roofVertexVm);
                        roofVertexVm.PropertyChanged -= OnRfcItemsPropChanged;
                    }

                    UpdateRoofEdgeUiInEditor();
                    GenerateAllMarginSetbackGeometries();

                    foreach (var module in PvModuleControllersInPlane)
                    {
                        {
                            // The removal branch uses the same one-shot deferred timer and the
                            // same guards as the add branch.
                            var timer = new DispatcherTimer(DispatcherPriority.ContextIdle) { Interval = TimeSpan.FromSeconds(0.02) };
                            {
                                timer.Tick += delegate
                                {
                                    timer.Stop();

                                    if (this.IsDisposed)
                                    {
                                        return;
                                    }
                                    if ((this.parentMountingModelController_ != this.ParentMountingModelController.ParentScenarioController.ParentScenarioManagerController.ActiveScenarioController.MountingModelController) ||
                                   (this.parentMountingModelController_ != module.ParentScenarioController.ParentScenarioManagerController.ActiveScenarioController.MountingModelController))
                                    {
                                        return;
                                    }

                                    if (this.ParentMountingModelController.ParentScenarioController.PvModuleViewModels.Count ==
                                        0)
                                    {
                                        return;
                                    }

                                    // On removal, this module's current neighbours are
                                    // re-evaluated, then the module itself. Its own links are not
                                    // cleared first, unlike the add branch.
                                    foreach (var otherModule in module.OverlappedModules)
                                    {
                                        UpdateModuleOverlap(otherModule);
                                    }
                                    UpdateModuleOverlap(module);
                                };
                                timer.Start();
                            }
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Returns a new list of the current keys. Later changes to the dictionary do not show up
        /// in it.
        /// </summary>
        public List<RoofVertexViewModel> GetRoofVertexViewModels()
        {
            return roofVertexViewModelsAndControlsDictionary.Keys.ToList();
        }

        #endregion

        #region NoModuleZones

        /// <summary>
        /// Mirrors the selected or active zone collection into the editor UI. Only Add and Remove
        /// are handled.
        /// </summary>
        private void ActiveNoModuleZoneViewModels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (NoModuleZoneViewModel noModuleZoneViewModel in e.NewItems)
                    {
                        AddNoModuleZoneToUi(noModuleZoneViewModel);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (NoModuleZoneViewModel noModuleZoneViewModel in e.OldItems)
                    {
                        RemoveNoModuleZoneFromUi(noModuleZoneViewModel);
                    }
                    break;
            }
        }

        /// <summary>
        /// Wraps each model zone added to the scenario in the view model that matches its Type. The
        /// new view models are appended to noModuleZoneViewModels.
        /// </summary>
        private void NoModuleZones_OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (ManagedCore.NoModuleZone noModuleZone in e.NewItems)
                    {
                        switch (noModuleZone.Type)
                        {
                            case ManagedCore.NoModuleZoneType.Path:
                                noModuleZoneViewModels.Add(new PathNoModuleZoneViewModel(noModuleZone as ManagedCore.PathNoModuleZone, solarFactsViewBeingHostedInLayoutPlane.ScenarioController.Scenario));
                                break;
                            case ManagedCore.NoModuleZoneType.Ellipse:
                                noModuleZoneViewModels.Add(new EllipseNoModuleZoneViewModel(noModuleZone as ManagedCore.EllipseNoModuleZone, solarFactsViewBeingHostedInLayoutPlane.ScenarioController.Scenario));
                                break;
                            case ManagedCore.NoModuleZoneType.Rectangle:
                                noModuleZoneViewModels.Add(new RectangleNoModuleZoneViewModel(noModuleZone as ManagedCore.RectangleNoModuleZone, solarFactsViewBeingHostedInLayoutPlane.ScenarioController.Scenario));
                                break;
                            default:
                                // A zone type without a matching view model is rejected with an
                                // exception rather than skipped.
                                throw new ArgumentOutOfRangeException();
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (ManagedCore.NoModuleZone noModuleZone in e.OldItems)
                    {
                        // Removal matches view models by the zone they wrap and is collected
                        // first, because removing while enumerating noModuleZoneViewModels
                        // would throw.
                        var toRemove = new List<NoModuleZoneViewModel>();
                        foreach (var noModuleZoneViewModel in noModuleZoneViewModels)
                        {
                            if (noModuleZoneViewModel.NoModuleZone == noModuleZone)
                            {
                                toRemove.Add(noModuleZoneViewModel);
                            }
                        }
                        foreach (var toBeRemoved in toRemove)
                        {
                            noModuleZoneViewModels.Remove(toBeRemoved); 
                        }
                    }
                    break;
            }
        }



        // init the overlap & overlapping when a new no-module zone is added
        private void RegisterNoModuleZoneOverlapUpdate(NoModuleZoneViewModel noModuleZoneViewModel)
        {
            {
                // Schedules one deferred overlap check for a newly added zone on a one-shot
                // ContextIdle timer, so the zone's path is on the canvas before it is hit-tested.
                // Every registration is logged.
                var timer = new DispatcherTimer(DispatcherPriority.ContextIdle) { Interval = TimeSpan.FromSeconds(0.02) };
                ManagedCore.Logger.WriteLine("timer registered");
                timer.Tick += delegate
                {
                    timer.Stop();

                    if (this.IsDisposed)
                    {
                        return;
                    }
                    // The check is skipped when this controller's mounting model is not the one of
                    // the active scenario.
                    if ((this.parentMountingModelController_ != this.ParentMountingModelController.ParentScenarioController.ParentScenarioManagerController.ActiveScenarioController.MountingModelController) ||
                        (this.parentMountingModelController_ != this.parentMountingModelController_.ParentScenarioController.ParentScenarioManagerController.ActiveScenarioController.MountingModelController))
                    {
                        return;
                    }

                    // Only geometry-based zones can be hit-tested, so any other zone view model
                    // gets no overlap update.
                    if (noModuleZoneViewModel is GeometryNoModuleZoneViewModel)
                    {
                        UpdateNoModuleZoneOverlap((GeometryNoModuleZoneViewModel)noModuleZoneViewModel);
                    }
                };
                timer.Start();
            }
        }

        // update the overlap duo to module - no-module zone overlaps
        private void UpdateNoModuleZoneOverlap(GeometryNoModuleZoneViewModel noModuleZoneViewModel)
        {
            {
                // Brings the links between one zone and the modules it covers up to date. Modules
                // found by the hit test are linked in both directions; modules linked before but
                // not found now are unlinked.
                if (this.IsDisposed)
                {
                    return;
                }
                var pvModuleViewModels = ParentMountingModelController.ParentScenarioController.PvModuleViewModels;
                if (pvModuleViewModels.Count == 0)
                {
                    return;
                }

                byLineGeometry = noModuleZoneViewModel.Geometry;
                previousSelectionForCache.Clear();

                // previousSelectionForCache is reused as the output of
                // ZoneContainsModuleHitTestResult, so it is cleared before the test. The zone
                // geometry is also stored in a field for that callback to read.
                VisualTreeHelper.HitTest(
                    MountingModelArea.Instance.PvLayoutPlaneEditor.mLayoutPlaneCanvas,
                    ZoneContainsModuleHitTestFilter,
                    ZoneContainsModuleHitTestResult,
                    new GeometryHitTestParameters(noModuleZoneViewModel.Geometry));

                // Each module found is flagged as overlapped and linked both ways, and the
                // Contains checks keep both lists free of duplicates.
                foreach (var pvModuleViewModel in previousSelectionForCache)
                {
                    pvModuleViewModel.IsModuleOverlapped = true;
                    if (!noModuleZoneViewModel.OverlappedModules.Contains(pvModuleViewModel))
                    {
                        noModuleZoneViewModel.OverlappedModules.Add(pvModuleViewModel);
                    }

                    if (!pvModuleViewModel.OverlappedNoModuleZones.Contains(noModuleZoneViewModel))
                    {
                        pvModuleViewModel.OverlappedNoModuleZones.Add(noModuleZoneViewModel);
                    }
                }

                {
                    // The ToList snapshot lets the loop remove items from the list the difference
                    // came from. For example, a zone linked to A and B whose hit test finds B and
                    // C links C and unlinks A.
                    var modulesToRemoveFromOverlapping = noModuleZoneViewModel.OverlappedModules.Except(previousSelectionForCache).ToList();
                    foreach (var pvModuleViewModel in modulesToRemoveFromOverlapping)
                    {
                        noModuleZoneViewModel.OverlappedModules.Remove(pvModuleViewModel);
                        pvModuleViewModel.OverlappedNoModuleZones.Remove(noModuleZoneViewModel);
                        // An unlinked module may still overlap something else or lie outside the
                        // roof, so its flag is recomputed from scratch instead of being cleared.
                        UpdateModuleOverlap(pvModuleViewModel);
                    }
                }
            }
        }

        // unregister all to-be-removed no-module zone module overlaps
        private void UnregisterNoModuleZoneOverlaps(NoModuleZoneViewModel noModuleZoneViewModel)
        {
            {
                if (this.IsDisposed)
                {
                    return;
                }
                // Used when a zone is being removed. Each covered module drops its link to the
                // zone and has its overlap flag recomputed without it.
                foreach (var overlappedModule in noModuleZoneViewModel.OverlappedModules)
                {
                    overlappedModule.OverlappedNoModuleZones.Remove(noModuleZoneViewModel);
                    UpdateModuleOverlap(overlappedModule);
                }

                // The zone's own list is emptied only after the loop, because removing items from
                // it while enumerating would throw.
                noModuleZoneViewModel.OverlappedModules.Clear();
            }
        }

        /// <summary>
        /// Removes every link a module holds to zones and other modules, and updates the
        /// back-references first. Former neighbours are re-evaluated, but the module's own
        /// IsModuleOverlapped flag is left unchanged.
        /// </summary>
        private void ClearModuleOverlaps(PvModuleViewModel module)
        {
            if (this.IsDisposed)
            {
                return;
            }

            // Nothing happens for a null module or when the scenario has no modules.
            if (this.ParentMountingModelController.ParentScenarioController.PvModuleViewModels.Count == 0 || module == null)
            {
                return;
            }

            foreach (var noModuleZone in module.OverlappedNoModuleZones)
            {
                noModuleZone.OverlappedModules.Remove(module);
            }

            module.OverlappedNoModuleZones.Clear();

            foreach (var otherModule in module.OverlappedModules)
            {
                otherModule.OverlappedModules.Remove(module);
            }

            foreach (var otherModule in module.OverlappedModules)
            {
                UpdateModuleOverlap(otherModule);
            }

            module.OverlappedModules.Clear();
        }


        /// <summary>
        /// Recomputes one module's overlapped flag and its links to other modules and zones. A
        /// module counts as overlapped when it is not fully inside the layout plane geometry, or
        /// when it touches another module or a zone. It only runs for the active scenario's
        /// controller.
        /// </summary>
        public void UpdateModuleOverlap(PvModuleViewModel currentModule)
        {
            {
                if (this.ParentMountingModelController == null)
                {
                    return;
                }
                var parentScenarioViewModel = this.ParentMountingModelController.ParentScenarioController;
                var currentScenarioViewModel =this.ParentMountingModelController.ParentScenarioController.ParentScenarioManagerController.ActiveScenarioController;

                // Overlaps are kept only for the active scenario. A null parent or active
                // scenario, or a mismatch between them, ends the call.
                if (parentScenarioViewModel == null || currentScenarioViewModel == null||(parentScenarioViewModel !=currentScenarioViewModel))
                {
                    return;
                }

                if (this.IsDisposed)
                {
                    return;
                }
                if (parentScenarioViewModel.PvModuleViewModels.Count == 0 || currentModule == null)
                {
                    return;
                }

                var bounds = currentModule.PvModule.GetBoundingRect();
                // The bounds are stored in a field because the hit-test filter has no other way to
                // reach the module being tested.
                currentModule_MainCanvasBoundingRect = bounds;
                var boundingGeometry = new RectangleGeometry(bounds);
                // The plane geometry must fully contain the module's rect, within an absolute
                // tolerance of 0.0001, for the module to count as inside. Partly outside, fully
                // outside, or any other result marks it overlapped.
                var containsWithDetail = LayoutPlaneGeometry.FillContainsWithDetail(boundingGeometry, 0.0001,ToleranceType.Absolute);
                switch (containsWithDetail)
                {
                    case IntersectionDetail.FullyContains:
                        currentModule.IsModuleOverlapped = false;
                        break;
                    case IntersectionDetail.NotCalculated:
                    case IntersectionDetail.Empty:
                    case IntersectionDetail.FullyInside:
                    case IntersectionDetail.Intersects:
                        currentModule.IsModuleOverlapped = true;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // Both caches are outputs of the hit-test filter, so they are emptied before each
                // test.
                previousSelectionForCache.Clear();
                noModuleZoneViewModelsCache.Clear();

                VisualTreeHelper.HitTest(
                    MountingModelArea.Instance.PvLayoutPlaneEditor.mLayoutPlaneCanvas,
                    ModuleOverlapsModuleHitTestFilter,
                    ModuleOverlapsModuleHitTestResult,
                    new GeometryHitTestParameters(boundingGeometry));

                // The module's own control is always inside its own rect. If the filter did not
                // collect it, the method stops here and keeps the old links; otherwise the module
                // is taken out so that only the other modules remain.
                if (previousSelectionForCache.Contains(currentModule))
                {
                    previousSelectionForCache.Remove(currentModule);
                }
                else
                {
                    return;
                }

                // Each remaining module overlaps this one, so both are flagged and linked both
                // ways. The Contains checks prevent duplicate entries.
                foreach (var otherModule in previousSelectionForCache)
                {
                    currentModule.IsModuleOverlapped = true;

                    otherModule.IsModuleOverlapped = true;

                    if (!currentModule.OverlappedModules.Contains(otherModule))
                    {
                        currentModule.OverlappedModules.Add(otherModule);
                    }

                    if (!otherModule.OverlappedModules.Contains(currentModule))
                    {
                        otherModule.OverlappedModules.Add(currentModule);
                    }
                }

                // Any zone the filter collected marks the module as overlapped and is linked in
                // both directions.
                foreach (var noModuleZone in noModuleZoneViewModelsCache)
                {
                    currentModule.IsModuleOverlapped = true;

                    if (!noModuleZone.OverlappedModules.Contains(currentModule))
                    {
                        noModuleZone.OverlappedModules.Add(currentModule);
                    }

                    if (!currentModule.OverlappedNoModuleZones.Contains(noModuleZone))
                    {
                        currentModule.OverlappedNoModuleZones.Add(noModuleZone);
                    }
                }

                {
                    // Zones linked before but not hit now are unlinked from both sides. The ToList
                    // copy allows removing items from the list the difference was taken from.
                    var noModuleZonesToRemoveFromOverlapping = currentModule.OverlappedNoModuleZones.Except(noModuleZoneViewModelsCache).ToList();

                    if (noModuleZonesToRemoveFromOverlapping.Any())
                    {
                        foreach (var noModuleZoneToRemoveFromOverlapping in noModuleZonesToRemoveFromOverlapping)
                        {
                            noModuleZoneToRemoveFromOverlapping.OverlappedModules.Remove(currentModule);
                            currentModule.OverlappedNoModuleZones.Remove(noModuleZoneToRemoveFromOverlapping);
                        }
                    }

                    // For example, if A was linked to B and C and the hit test now finds only C, B
                    // is unlinked from A in both directions.
                    var modulesToRemoveFromOverlapping = currentModule.OverlappedModules.Except(previousSelectionForCache).ToList();
                    if (modulesToRemoveFromOverlapping.Any())
                    {
                        foreach (var pvModuleToRemoveFromOverlapping in modulesToRemoveFromOverlapping)
                        {
                            currentModule.OverlappedModules.Remove(pvModuleToRemoveFromOverlapping);
                            pvModuleToRemoveFromOverlapping.OverlappedModules.Remove(currentModule);
                        }

                        // Each dropped module is recomputed on its own, so its flag can clear once
                        // nothing else touches it and it lies within the roof. The recursion stops
                        // because those links are already gone.
                        foreach (var modulesToRemoveFromOverlapping2 in modulesToRemoveFromOverlapping)
                        {
                            UpdateModuleOverlap(modulesToRemoveFromOverlapping2);
                        }
                    }
                }
            }
        }

        #endregion

        #region RoofEditor

        /// <summary>
        /// When roof vertices move, the path zone that each selected vertex refers to is hit-tested
        /// again.
        /// </summary>
        private void UpdateRoofVertexEditor()
        {
            foreach (var roofVertex in selectedRoofVertexViewModels)
            {
                UpdateNoModuleZoneOverlap(roofVertex.PathNoModuleZoneViewModel);
            }
        }


        #endregion

        #region VisualUpdate

        /// <summary>
        /// Does all of the collecting during the module hit test; the result callback only
        /// continues. Each visual is matched by its exact type, so subclasses of Canvas,
        /// ContentControl or Path fall through to Continue.
        /// </summary>
        private HitTestFilterBehavior ModuleOverlapsModuleHitTestFilter(DependencyObject depObj)
        {
            // The canvas itself is skipped, but its children are still visited.
            if (depObj.GetType() == typeof(Canvas))
            {
                return HitTestFilterBehavior.ContinueSkipSelf;
            }

            if (depObj.GetType() == typeof(ContentControl))
            {
                if (((ContentControl)depObj).DataContext is PvModuleViewModel)
                {
                    PvModuleViewModel pvModule = ((ContentControl)depObj).DataContext as PvModuleViewModel;
                    // Intersects the stored bounds of the module being tested with this module's
                    // bounds.
                    Rect intersectionRect = Rect.Intersect(this.currentModule_MainCanvasBoundingRect, pvModule.PvModule.GetBoundingRect());

                    // Both sides of the intersection are truncated to
                    // LAYOUT_PLANE_POSITION_PRECISION and must stay above 0. Modules that only
                    // share an edge, or overlap by less than that precision, are not collected.
                    if (Utility.Truncate(intersectionRect.Width, LAYOUT_PLANE_POSITION_PRECISION) > 0 &&
                        Utility.Truncate(intersectionRect.Height, LAYOUT_PLANE_POSITION_PRECISION) > 0)
                    {
                        previousSelectionForCache.Add(pvModule);
                    }
                }
                // A module control's children are never visited, whether or not it was collected.
                return HitTestFilterBehavior.ContinueSkipChildren;
            }

            // Zone paths are tested against the module rect with the same 0.0001 absolute
            // tolerance.
            if (depObj.GetType() == typeof(System.Windows.Shapes.Path))
            {
                if (((System.Windows.Shapes.Path)depObj).DataContext is GeometryNoModuleZoneViewModel)
                {
                    System.Windows.Shapes.Path tmp = depObj as System.Windows.Shapes.Path;
                    GeometryNoModuleZoneViewModel noModuleZone = tmp.DataContext as GeometryNoModuleZoneViewModel;
                    // Any overlap collects the zone: the module inside the zone, the zone inside
                    // the module, or a partial intersection. Empty and NotCalculated skip it.
                    IntersectionDetail containsWithDetail = noModuleZone.Geometry.FillContainsWithDetail(new RectangleGeometry(currentModule_MainCanvasBoundingRect), 0.0001,ToleranceType.Absolute);
                    switch (containsWithDetail)
                    {
                        case IntersectionDetail.FullyInside:
                        case IntersectionDetail.FullyContains:
                        case IntersectionDetail.Intersects:
                            noModuleZoneViewModelsCache.Add(noModuleZone);
                            return HitTestFilterBehavior.ContinueSkipChildren;

                        case IntersectionDetail.NotCalculated:
                        case IntersectionDetail.Empty:
                            return HitTestFilterBehavior.ContinueSkipChildren;

                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }

            // Paths whose DataContext is not a geometry zone, and all other visuals, are walked
            // normally.
            return HitTestFilterBehavior.Continue;
        }

        /// <summary>
        /// Always continues, so the test covers every visual the filter lets through and never
        /// stops at the first hit.
        /// </summary>
        private static HitTestResultBehavior ModuleOverlapsModuleHitTestResult(HitTestResult result)
        {
            return HitTestResultBehavior.Continue;
        }

        #endregion
    }
}

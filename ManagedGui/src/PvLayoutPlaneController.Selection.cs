/*
 * Tracks and edits the layout plane's selection state and keeps the editor view in step with it.
 * There are three kinds of selection: PV modules, roof vertices and no-module zones. Selecting any
 * one kind clears the other two and the selected sky shade, so the selection only ever holds one
 * kind. Selecting or clearing modules adds them to modulesWithOutdatedTexture, which
 * UpdateModuleTextures drains into control backgrounds. The bounding-rect setters publish each
 * selection's extent through Notify. During a drag, the Snap and Stick methods adjust a shared
 * offset and preview it on the view models. The Move methods then pack the final positions into
 * commands and pass them to DoCommand.Invoke.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

using System.Linq.Expressions;
using System.Windows.Threading;
using System.Windows.Media.Media3D;

using ManagedCore;
using ManagedGui.ViewModels.Inverters;
using ManagedGui.ViewModels;
using System.Data;
using System.Xml.Serialization;
using Reversible;
using System.ComponentModel.Composition;

namespace ManagedGui
{
    public partial class PvLayoutPlaneController : PropertyChangeNotifier<PvLayoutPlaneController>
    {
        
        /// <summary>
        /// Rebuilds every module control from the scenario's view models and keeps the current
        /// selection across the rebuild. It first unhooks the mouse handlers from the old controls
        /// so they stop raising events. It then empties the module dictionary and the
        /// pending-texture set and resets the bounding rects. It re-adds each scenario module to
        /// the UI, then reselects the ones that were selected before.
        /// </summary>
        public void UpdatePvModuleUiInEditor()
        {
            {
                this.solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.ClearPvModuleContents();

                foreach (PvModuleViewModel pvmc in this.pvModuleControllersAndPowerPositionControlsDictionary.Keys)
                {
                    ContentControl pvmcui = this.pvModuleControllersAndPowerPositionControlsDictionary[pvmc];
                    pvmcui.MouseLeftButtonDown -= OnModuleLeftButtonDown;
                    pvmcui.MouseLeftButtonUp -= OnModuleLeftButtonUp;
                    pvmcui.MouseEnter -= OnModuleMouseEnter;

                    pvmcui.MouseLeave -= OnModuleMouseLeave;
                    // The hovered view model's control has just been unhooked, so the hover
                    // reference is dropped. UpdateModuleTextures compares against it later.
                    if (this.controllerUnderMouse == pvmc)
                    {
                        this.controllerUnderMouse = null;
                    }
                }

                this.TotalNumModules = 0;
                this.pvModuleControllersAndPowerPositionControlsDictionary.Clear();
                this.modulesWithOutdatedTexture.Clear();
                this.RefreshModuleSelectionBoundingRect();
                this.RefreshAllItemsBoundingRect();
                this.SetModuleSelectionBoundingRect(new Rect());

                // Selection is matched on the underlying PvModule rather than on view-model
                // identity. This way a carried-over selection still applies when the scenario's
                // view-model objects differ from the stored selected ones.
                List<PvModuleViewModel> previouslySelectedPvModules = new List<PvModuleViewModel>();
                foreach (PvModuleViewModel pvmc in this.parentMountingModelController_.ParentScenarioController.PvModuleViewModels)
                {
                    foreach (PvModuleViewModel selectedPvmc in this.selectedPvModuleViewModels)
                    {
                        if (selectedPvmc.PvModule == pvmc.PvModule)
                        {
                            previouslySelectedPvModules.Add(pvmc);
                        }
                    }
                    // Each module is added to the UI before any reselection happens. SelectModule
                    // looks up the module's control in the dictionary, so it needs that entry to
                    // exist.
                    this.AddPvModuleModelToUi(pvmc);
                }
                this.selectedPvModuleViewModels.Clear(); // Since this is the only place that's guaranteed to catch all re-generation but only happens once, clear it
                foreach (PvModuleViewModel pvmc in previouslySelectedPvModules)
                {
                    // Append is true so each reselection keeps the ones before it. If two stored
                    // entries match the same PvModule, that module is listed twice, and
                    // SelectModule's Contains check ignores the second one.
                    this.SelectModule(pvmc, true);
                }
                this.UpdateModuleTextures();
            }
        }

        public void ClearPvModuleUisInPlane()
        {
        }

        // Used to select a new module. Clears any previously existing selection unless the "append" param is true
        public void SelectModule(PvModuleViewModel pvmc, bool append)
        {
            // The sky shade, roof vertices and no-module zones are always cleared, even when
            // append is true or the module is already selected. This keeps the selection to one
            // kind.
            this.SelectedSkyShade = null;
            this.ClearSelectedRoofVertices();
            this.ClearSelectedNoModuleZones();

            if (!append)
            {
                // Passing false skips the texture flush here. The deselected modules stay in the
                // pending set and are repainted together with the new one by the
                // UpdateModuleTextures call below.
                this.ClearSelectedModules(false);
            }

            // Reselecting a module that is already selected is a no-op. With append false it can't
            // happen, because the clear above has just removed it.
            if (this.selectedPvModuleViewModels.Contains(pvmc))
            {
                return;
            }

            this.selectedPvModuleViewModels.Add(pvmc);
            this.modulesWithOutdatedTexture.Add(pvmc);
            this.UpdateModuleTextures();

            // Bring selected items to front, visually
            ContentControl pvmcui = this.pvModuleControllersAndPowerPositionControlsDictionary.GetValueOfKey(pvmc);
            // Raising the control in Z order and raising the transform height are undone by
            // DeselectModule and ClearSelectedModules. These calls must stay paired with those.
            this.solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.BringToTopOfZOrder(pvmcui);
            pvmc.UiTransform.RaiseUpHeight();
            this.RefreshModuleSelectionBoundingRect();
            this.RefreshLayoutPlaneItemsSelectedStatus();
        }

        // Used to select a new roof vertex. Clears any previously selected vertices unless append is true
        public void SelectRoofVertex(RoofVertexViewModel vm, bool append)
        {
            // The other selection kinds are cleared even when append is true. So adding a vertex
            // to a multi-vertex selection still drops any modules, zones or sky shade.
            if (!append)
            {
                this.ClearSelectedRoofVertices();
            }
            this.SelectedSkyShade = null;
            // Passing true flushes module textures now, because nothing later in this method
            // repaints the deselected modules.
            this.ClearSelectedModules(true);
            this.ClearSelectedNoModuleZones();

            // Duplicates are ignored, so each vertex appears in the selection at most once.
            if (this.selectedRoofVertexViewModels.Contains(vm))
            {
                return;
            }

            this.selectedRoofVertexViewModels.Add(vm);
            vm.IsSelected = true;
            this.RefreshRoofVertexSelectionBoundingRect();
        }

        // Used to select a new "No Module Zone". Clears any previously selected zones unless append is true
        public void SelectNoModuleZone(NoModuleZoneViewModel vm, bool append)
        {
            // Follows the same pattern as SelectRoofVertex. It clears the other kinds, ignores
            // duplicates and updates the zone's flag and the zone bounding rect.
            if (!append)
            {
                this.ClearSelectedNoModuleZones();
            }
            this.SelectedSkyShade = null;
            this.ClearSelectedModules(true);
            this.ClearSelectedRoofVertices();

            if (this.selectedNoModuleZoneViewModels.Contains(vm))
            {
                return;
            }

            this.selectedNoModuleZoneViewModels.Add(vm);
            vm.IsSelected = true;
            this.RefreshNoModuleZoneSelectedBoundingRect();
        }

        /// <summary>
        /// Sets the highlight flag on every module in the plane whose PvString compares equal to
        /// pvs with ==. Modules in other strings keep their flag as it is, so highlights from
        /// earlier calls build up until ClearHighlightModules is called.
        /// </summary>
        public void HighlightModulesInString(PvString pvs)
        {
            foreach (PvModuleViewModel pvmc in this.pvModuleControllersAndPowerPositionControlsDictionary.Keys)
            {
                if (pvmc.PvModule.PvString == pvs)
                {
                    pvmc.IsModuleHighlighted = true;
                }
            }
        }

        /// <summary>
        /// Reverses HighlightModulesInString for a single string. It only clears modules whose
        /// PvString matches pvs.
        /// </summary>
        public void ClearHighlightModules(PvString pvs)
        {
            foreach (PvModuleViewModel pvmc in this.pvModuleControllersAndPowerPositionControlsDictionary.Keys)
            {
                if (pvmc.PvModule.PvString == pvs)
                {
                    pvmc.IsModuleHighlighted = false;
                }
            }
        }

        //
        // Used to select the modules of a particular PvString. Clears any previously selected modules.
        //
        public void SelectModulesInPvString(PvString pvs)
        {
            // The module clear passes false because each SelectModule call below repaints the
            // pending textures anyway. If pvs matches no module, the call just leaves the
            // selection empty.
            this.ClearSelectedModules(false);
            this.ClearSelectedRoofVertices();
            this.ClearSelectedNoModuleZones();
            foreach (PvModuleViewModel pvmc in this.pvModuleControllersAndPowerPositionControlsDictionary.Keys)
            {
                if (pvmc.PvModule.PvString == pvs)
                {
                    this.SelectModule(pvmc, true);
                }
            }
        }

        // Used to select the modules all PvStrings in given collection.
        // Clears any previously selected modules
        //
        public void SelectModulesInPvStrings(Collection<PvString> pvStrings)
        {
            // Each module is selected at most once. The inner loop stops at the first string that
            // matches, and SelectModule would ignore a repeat anyway. An empty collection leaves
            // the selection cleared.
            this.ClearSelectedModules(false);
            this.ClearSelectedRoofVertices();
            this.ClearSelectedNoModuleZones();
            foreach (PvModuleViewModel pvmc in this.pvModuleControllersAndPowerPositionControlsDictionary.Keys)
            {
                foreach (PvString pvs in pvStrings)
                {
                    if (pvmc.PvModule.PvString == pvs)
                    {
                        this.SelectModule(pvmc, true);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Handles a sky-shade drop from the list onto the editor. Drags that don't carry a string
        /// in SkyShadeDisplay.SourceFormat are ignored.
        /// </summary>
        public void OnPvLayoutPlaneEditorDrop(object sender, DragEventArgs e)
        {
            String skyShadeName = e.Data.GetData(SkyShadeDisplay.SourceFormat) as String;
            if (skyShadeName == null)
            {
                return;
            }
            Point pt = e.GetPosition(sender as PvLayoutPlaneEditor);
            // The drop point is converted from editor pixels into layout-plane coordinates before
            // it is stored as the new shade's location.
            Point dropLoc = this.solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.PointToLayoutPlane(pt);

            AddNewSkyShadeDoCommand.AddSkyShadeCommandArgs args = new AddNewSkyShadeDoCommand.AddSkyShadeCommandArgs();
            // The list shows the skyline files (".sky" included); a design stores the skyline's
            // name without the extension, as the plane's loader matches them on reopening.
            args.SkyShadeName = System.IO.Path.GetFileNameWithoutExtension(skyShadeName);
            args.SkyShadeLocation = dropLoc;
            args.PvLayoutPlane = this.pvLayoutPlane;

            // The shade is added through a command object rather than directly, with the name,
            // location and target plane packed into args.
            this.AddSkyShadeCommand.Execute(args);
        }



        void PvLayoutPlaneController_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            String propName = e.PropertyName;
            PropertyChangeNotifier<ScenarioController>.IsProperty(propName, j => j.PvInverterViewModels);
        }

        public void OnPvStringsViewModelsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Reduces the selected modules' orientations to one value for the
        /// SelectedModulesOrientation binding. For example, two selected modules sharing one
        /// orientation publish that orientation. One of each of two orientations, or no selection
        /// at all, publishes Unset.
        /// </summary>
        void RefreshLayoutPlaneItemsSelectedStatus()
        {
            List<PvModule.PvModuleOrientation> selectedOrientations = new List<PvModule.PvModuleOrientation>();
            foreach (PvModuleViewModel pvmc in this.selectedPvModuleViewModels)
            {
                if (!selectedOrientations.Contains(pvmc.PvModule.Orientation))
                {
                    selectedOrientations.Add(pvmc.PvModule.Orientation);
                }
            }
            if (selectedOrientations.Count == 1)
            {
                this.moduleOrientation = selectedOrientations[0];
            }
            else
            {
                this.moduleOrientation = PvModule.PvModuleOrientation.Unset;
            }
            {
                this.Notify(j9 => j9.SelectedModulesOrientation);
            }
        }

        /// <summary>
        /// The three setters store a rect and raise a change notification for the matching
        /// property, so bound views redraw the selection outline. Passing new Rect() gives a
        /// zero-size rect at the origin, which is used as the "nothing selected" value.
        /// </summary>
        void SetModuleSelectionBoundingRect(Rect selectionBoundingRect)
        {
            this.moduleSelectionBoundingRect = selectionBoundingRect;
            Notify(j9 => j9.ModuleSelectionBoundingRect);
        }

        void SetNoModuleZoneSelectionBoundingRect(Rect noModuleZoneSelectionBoundingRect)
        {
            this.noModuleZoneSelectionBoundingRect = noModuleZoneSelectionBoundingRect;
            Notify(j9 => j9.NoModuleZoneSelectionBoundingRect);
        }

        void SetRoofVertexSelectionBoundingRect(Rect roofVertexSelectionBoundingRect)
        {
            this.roofVertexSelectionBoundingRect = roofVertexSelectionBoundingRect;
            Notify(j9 => j9.RoofVertexSelectionBoundingRect);
        }

        public void RefreshModuleSelectionBoundingRect()
        {
            if (this.selectedPvModuleViewModels.Count == 0)
            {
                this.SetModuleSelectionBoundingRect(new Rect());
                return;
            }
            // The loop starts from the first module's rect instead of unioning into the default
            // rect. The default rect sits at the origin, so unioning into it would stretch the
            // outline to (0,0). For example, modules at (5,5,2×1) and (10,3,2×1) give (5,3,7×3).
            Rect tempRect = new Rect();
            for (int i = 0; i < this.selectedPvModuleViewModels.Count; ++i)
            {
                PvModuleViewModel pvmc = this.selectedPvModuleViewModels[i];
                Rect moduleRect = pvmc.PvModule.GetBoundingRect();
                if (i == 0)
                {
                    tempRect = moduleRect;
                }
                else
                {
                    tempRect.Union(moduleRect);
                }
            }

            this.SetModuleSelectionBoundingRect(tempRect);
        }

        public void RefreshNoModuleZoneSelectedBoundingRect()
        {
            if (this.selectedNoModuleZoneViewModels.Count == 0)
            {
                this.SetNoModuleZoneSelectionBoundingRect(new Rect());
                return;
            }
            // Uses the same first-item seeding as the module rect, here with each zone's bounding
            // rect.
            Rect tempRect = new Rect();
            for (int i = 0; i < this.selectedNoModuleZoneViewModels.Count; ++i)
            {
                NoModuleZoneViewModel vm = this.selectedNoModuleZoneViewModels[i];

                if (i == 0)
                {
                    tempRect = vm.NoModuleZone.GetBoundingRect();
                }
                else
                {
                    tempRect.Union(vm.NoModuleZone.GetBoundingRect());
                }
            }

            this.SetNoModuleZoneSelectionBoundingRect(tempRect);
        }

        public void RefreshRoofVertexSelectionBoundingRect()
        {
            if (this.selectedRoofVertexViewModels.Count == 0)
            {
                this.SetRoofVertexSelectionBoundingRect(new Rect());
                return;
            }
            Rect tempRect = new Rect();
            for (int i = 0; i < this.selectedRoofVertexViewModels.Count; ++i)
            {
                RoofVertexViewModel vm = this.selectedRoofVertexViewModels[i];
                if (i == 0)
                {
                    // Each vertex is treated as a zero-size rect, so the union is the tight box
                    // around the points. For example, vertices (1,2) and (4,6) give (1,2,3×4), and
                    // a single vertex gives a zero-size rect at that point.
                    tempRect = new Rect(vm.Vertex, new Size(0, 0));
                }
                else
                {
                    tempRect.Union(new Rect(vm.Vertex, new Size(0, 0)));
                }
            }

            this.SetRoofVertexSelectionBoundingRect(tempRect);
        }

        /// <summary>
        /// Commits a module drag. It reads each selected module's previewed UI position and takes X
        /// and Z into a 2D point. It then passes the modules and their locations, in matching
        /// order, to DoCommand.Invoke as one move command.
        /// </summary>
        void MoveModules()
        {
            List<PvModule> pvmList = new List<PvModule>();
            List<Point> pvmLocations = new List<Point>();
            foreach (PvModuleViewModel pvmc in this.selectedPvModuleViewModels)
            {
                Point3D pos = pvmc.UiTransform.PosRelativeToOrigin;
                pvmList.Add(pvmc.PvModule);
                pvmLocations.Add(new Point(pos.X, pos.Z));
            }
            DoCommand.Invoke(new MovePvModulesCommand(pvmList, pvmLocations, this.parentMountingModelController_.ParentScenarioController.Scenario, MovePvModulesCommand.MovePvModuleCommandType.Move));
        }

        /// <summary>
        /// Clamps a shared drag offset so that every selected vertex stays inside the plane, from 0
        /// to Size.X and 0 to Size.Z. Vertex.Y holds the Z coordinate here. The narrowed offset is
        /// written back through ref so the caller sees the shift that was actually applied.
        /// </summary>
        void StickRoofVertices(ref double xshift, ref double zshift)
        {
            testIcaEnergy = true;
            foreach (RoofVertexViewModel vvm in this.selectedRoofVertexViewModels)
            {
                // Each vertex can only narrow the allowed range, so the vertex nearest an edge
                // sets the limit. For example, with the vertex at X=2, Size.X=10 and xshift=-5,
                // Max gives -2 and Min(8,-2) keeps -2, so the vertex lands on 0.
                xshift = Math.Max(-vvm.Vertex.X, xshift);
                xshift = Math.Min(this.Size.X - vvm.Vertex.X, xshift);
                zshift = Math.Max(-vvm.Vertex.Y, zshift);
                zshift = Math.Min(this.Size.Z - vvm.Vertex.Y, zshift);
            }

            foreach (RoofVertexViewModel vvm in this.selectedRoofVertexViewModels)
            {
                // The preview position is measured from the stored Vertex, not from the last
                // PosRelOrigin. Repeated calls with a growing total offset therefore don't add up
                // twice.
                vvm.PosRelOrigin = new Point(vvm.Vertex.X + xshift, vvm.Vertex.Y + zshift);
            }
        }

        /// <summary>
        /// Works like StickRoofVertices but keeps each zone's whole bounding box inside the plane.
        /// It does this by clamping the zone's center to half the box size in from each edge.
        /// </summary>
        void StickNoModuleZone(ref double xshift, ref double zshift)
        {
            surfaceWallControllerLatch = true;

            foreach (NoModuleZoneViewModel nmzvm in this.selectedNoModuleZoneViewModels)
            {
                Rect boundRect = nmzvm.NoModuleZone.GetBoundingRect();
                double width = boundRect.Width/2, height = boundRect.Height/2;

                // For example, a zone 4 wide with its center at X=3 and xshift=-3 gives
                // Max(2-3,-3) = -1. The center moves to 2, which puts the zone's left edge on 0.
                xshift = Math.Max(width - nmzvm.Center.X, xshift);
                xshift = Math.Min(this.Size.X - width - nmzvm.Center.X, xshift);
                zshift = Math.Max(height - nmzvm.Center.Y, zshift);
                zshift = Math.Min(this.Size.Z - height - nmzvm.Center.Y, zshift);
            }

            foreach (NoModuleZoneViewModel vvm in this.selectedNoModuleZoneViewModels)
            {
                vvm.PosRelOrigin = new Point(vvm.Center.X + xshift, vvm.Center.Y + zshift);
            }
        }


        /// <summary>
        /// Commits a vertex drag. It packs each selected vertex and its previewed PosRelOrigin, in
        /// matching order, into one MoveRoofVerticesCommand.
        /// </summary>
        void MoveRoofVertices()
        {
            List<RoofVertex> vList = new List<RoofVertex>();
            List<Point> vLocations = new List<Point>();
            foreach (RoofVertexViewModel vvm in this.selectedRoofVertexViewModels)
            {
                Point pos = vvm.PosRelOrigin;
                vList.Add(vvm.RoofVertex);
                vLocations.Add(new Point(pos.X, pos.Y));
            }
            DoCommand.Invoke(new MoveRoofVerticesCommand(vList, vLocations, this.parentMountingModelController_.ParentScenarioController.Scenario));
        }

        void MoveNoModuleZones()
        {
            List<NoModuleZone> vList = new List<NoModuleZone>();
            List<Point> vLocations = new List<Point>();
            
            foreach (NoModuleZoneViewModel m in this.selectedNoModuleZoneViewModels)
            {
                Point pos = m.PosRelOrigin;
                vList.Add(m.NoModuleZone);
                vLocations.Add(new Point(pos.X, pos.Y));
                // The position is read before ShiftAmount is reset, so the committed location
                // includes the drag. The reset then leaves each zone with no pending shift.
                m.ShiftAmount = new Point(0.0f, 0.0f);
            }
            DoCommand.Invoke(new MoveNoModuleZoneCommand(vList, vLocations, this.parentMountingModelController_.ParentScenarioController.Scenario));


        }

        /// <summary>
        /// Adjusts the proposed drag offset (x, z) for the selected modules and previews it. With
        /// snap on, the module under the mouse is the reference. Its edges, moved by the offset,
        /// are pulled onto the edges of unselected modules that lie within 0.1. SnapVertical and
        /// SnapHorizontal record the guide line, or -1 when there is none.
        /// </summary>
        void SnapSelection(ref double x, ref double z, bool snap)
        {
            isDragging = true;
            if(snap == true)
            {
                SnapVertical = -1;
                SnapHorizontal = -1;

                PvModuleViewModel activePvmc = this.controllerUnderMouse;
                double left = activePvmc.Left + x;
                double right = activePvmc.Right + x;
                double top = activePvmc.Top + z;
                double bottom = activePvmc.Bottom + z;

                // Only unselected modules are snap targets, because the selected ones move
                // together with the reference module.
                List<PvModuleViewModel> otherPvModules = this.PvModuleControllersInPlane.Except(this.selectedPvModuleViewModels).ToList();

                double xtemp = x, ztemp = z;
                if (otherPvModules.Any())
                {
                    PvModuleViewModel involvedLeft = null;
                    PvModuleViewModel involvedRight = null;
                    PvModuleViewModel involvedDown = null;
                    PvModuleViewModel involvedUp = null;
                    PvModuleViewModel involvedLeftRight = null;
                    PvModuleViewModel involvedRightRight = null;
                    PvModuleViewModel involvedDownTop = null;
                    PvModuleViewModel involvedUpBottom = null;

                    // Eight nearest-edge candidates are tracked: the reference's left, right, top
                    // and bottom edges, each against another module's matching or opposite edge. A
                    // candidate is first accepted within 0.1. After that it is only replaced by a
                    // closer edge, so the result is the nearest edge within tolerance.
                    foreach(PvModuleViewModel pvmc in otherPvModules)
                    {
                        if((involvedLeft == null && Math.Abs(pvmc.Left - left) < 0.1) ||
                            (involvedLeft != null && Math.Abs(pvmc.Left - left) < Math.Abs(involvedLeft.Left - left)))
                        {
                            involvedLeft = pvmc;
                        }
                        if((involvedRight == null && Math.Abs(pvmc.Right - left) < 0.1) ||
                            (involvedRight != null && Math.Abs(pvmc.Right - left) < Math.Abs(involvedRight.Right - left)))
                        {
                            involvedRight = pvmc;
                        }
                        if((involvedLeftRight == null && Math.Abs(pvmc.Left - right) < 0.1) ||
                            (involvedLeftRight != null && Math.Abs(pvmc.Left - right) < Math.Abs(involvedLeftRight.Left - right)))
                        {
                            involvedLeftRight = pvmc;
                        }
                        if((involvedRightRight == null && Math.Abs(pvmc.Right - right) < 0.1) ||
                            (involvedRightRight != null && Math.Abs(pvmc.Right - right) < Math.Abs(involvedRightRight.Right - right)))
                        {
                            involvedRightRight = pvmc;
                        }
                        if((involvedDown == null && Math.Abs(pvmc.Top - top) < 0.1) ||
                            (involvedDown != null && Math.Abs(pvmc.Top - top) < Math.Abs(involvedDown.Top - top)))
                        {
                            involvedDown = pvmc;
                        }
                        if((involvedUp == null && Math.Abs(pvmc.Bottom - top) < 0.1) ||
                            (involvedUp != null && Math.Abs(pvmc.Bottom - top) < Math.Abs(involvedUp.Bottom - top)))
                        {
                            involvedUp = pvmc;
                        }
                        if((involvedDownTop == null && Math.Abs(pvmc.Top - bottom) < 0.1) ||
                            (involvedDownTop != null && Math.Abs(pvmc.Top - bottom) < Math.Abs(involvedDownTop.Top - bottom)))
                        {
                            involvedDownTop = pvmc;
                        }
                        if((involvedUpBottom == null && Math.Abs(pvmc.Bottom - bottom) < 0.1) ||
                            (involvedUpBottom != null && Math.Abs(pvmc.Bottom - bottom) < Math.Abs(involvedUpBottom.Bottom - bottom)))
                        {
                            involvedUpBottom = pvmc;
                        }
                    }
                    // Snapping the left edge takes precedence over the right edge. If both an
                    // aligned and an abutting target exist, the closer one wins, and a tie goes to
                    // the other module's right edge. For example, with Left=5 and x=1.03, another
                    // module's Left=6.0 is 0.03 away, so x becomes 1.0 and the guide sits at 6.0.
                    if (involvedLeft != null || involvedRight != null)
                    {
                        if (involvedRight == null)
                        {
                            x = involvedLeft.Left - activePvmc.Left;
                            SnapVertical = involvedLeft.Left;
                        }
                        else if (involvedLeft == null)
                        {
                            x = involvedRight.Right - activePvmc.Left;
                            SnapVertical = involvedRight.Right;
                        }
                        else if (Math.Abs(involvedLeft.Left - left) < Math.Abs(involvedRight.Right - left))
                        {
                            x = involvedLeft.Left - activePvmc.Left;
                            SnapVertical = involvedLeft.Left;
                        }
                        else
                        {
                            x = involvedRight.Right - activePvmc.Left;
                            SnapVertical = involvedRight.Right;
                        }
                    }
                    else if (involvedLeftRight != null || involvedRightRight != null)
                    {
                        if (involvedRightRight == null)
                        {
                            x = involvedLeftRight.Left - activePvmc.Right;
                            SnapVertical = involvedLeftRight.Left;
                        }
                        else if (involvedLeftRight == null)
                        {
                            x = involvedRightRight.Right - activePvmc.Right;
                            SnapVertical = involvedRightRight.Right;
                        }
                        else if (Math.Abs(involvedLeftRight.Left - right) < Math.Abs(involvedRightRight.Right - right))
                        {
                            x = involvedLeftRight.Left - activePvmc.Right;
                            SnapVertical = involvedLeftRight.Left;
                        }
                        else
                        {
                            x = involvedRightRight.Right - activePvmc.Right;
                            SnapVertical = involvedRightRight.Right;
                        }
                    }
                    // Snaps to lines only, no dot snapping, corner is not adjusted accordingly
                    if (involvedUp != null || involvedDown != null)
                    {
                        if (involvedDown == null)
                        {
                            z = involvedUp.Bottom - activePvmc.Top;
                            SnapHorizontal = involvedUp.Bottom;
                        }
                        else if (involvedUp == null)
                        {
                            z = involvedDown.Top - activePvmc.Top;
                            SnapHorizontal = involvedDown.Top;
                        }
                        else if (Math.Abs(involvedUp.Bottom - top) < Math.Abs(involvedDown.Top - top))
                        {
                            z = involvedUp.Bottom - activePvmc.Top;
                            SnapHorizontal = involvedUp.Bottom;
                        }
                        else
                        {
                            z = involvedDown.Top - activePvmc.Top;
                            SnapHorizontal = involvedDown.Top;
                        }
                    } 
                    else if (involvedDownTop != null || involvedUpBottom != null)
                    {
                        if (involvedUpBottom == null)
                        {
                            z = involvedDownTop.Top - activePvmc.Bottom;
                            SnapHorizontal = involvedDownTop.Top;
                        }
                        else if (involvedDownTop == null)
                        {
                            z = involvedUpBottom.Bottom - activePvmc.Bottom;
                            SnapHorizontal = involvedUpBottom.Bottom;
                        }
                        else if (Math.Abs(involvedDownTop.Top - bottom) < Math.Abs(involvedUpBottom.Bottom - bottom))
                        {
                            z = involvedDownTop.Top - activePvmc.Bottom;
                            SnapHorizontal = involvedDownTop.Top;
                        }
                        else
                        {
                            z = involvedUpBottom.Bottom - activePvmc.Bottom;
                            SnapHorizontal = involvedUpBottom.Bottom;
                        }
                    }
                }

                // If snapping left an offset effectively unchanged (under 0.001), no guide is
                // shown for that axis. This covers a match so close that it moved nothing.
                if (Math.Abs(xtemp - x) < 0.001)
                {
                    SnapVertical = -1;
                }
                if (Math.Abs(ztemp - z) < 0.001)
                {
                    SnapHorizontal = -1;
                }
                this.solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.RefreshSnapGuideAdnorners();
            }
            // Bounds clamping runs after snapping, whether snap is on or off, so the plane edge
            // wins over a snap target. Each selected module narrows x and z so its half-size box,
            // taken from its current orientation, stays inside the plane. CenterPosition.Y is the
            // Z coordinate.
            foreach (PvModuleViewModel vm in selectedPvModuleViewModels)
            {
                PvModule pvm = vm.PvModule;
                PvLayoutPlane plane = pvm.PvLayoutPlane;
                Size size = pvm.GetOrientationSizeXZ();
                double halfWidth = size.Width / 2.0;
                double halfLength = size.Height / 2.0;
                x = Math.Max(halfWidth - pvm.CenterPosition.X, x);
                x = Math.Min(plane.Size.X - halfWidth - pvm.CenterPosition.X, x);
                z = Math.Max(halfLength - pvm.CenterPosition.Y, z);
                z = Math.Min(plane.Size.Z - halfLength - pvm.CenterPosition.Y, z);
            }

            // The preview is placed at the stored center plus the offset, so the offset is
            // measured from the position before the drag rather than added on each call.
            foreach (PvModuleViewModel vm in selectedPvModuleViewModels)
            {
                
                PvModule pvm = vm.PvModule;
                vm.UiTransform.TranslateXZRelativeToOrigin(pvm.CenterPosition.X + x, pvm.CenterPosition.Y + z);
            }
        }
        /// <summary>
        /// Selects modules for a rubber-band selection. Any module whose rect touches the area is
        /// added, not only modules fully inside it. Selection appends to the existing one.
        /// </summary>
        void SelectModulesInside(Rect selectionArea)
        {
            foreach (PvModuleViewModel vm in this.pvModuleControllersAndPowerPositionControlsDictionary.Keys)
            {
                Rect moduleRect = vm.PvModule.GetBoundingRect();
                if (moduleRect.IntersectsWith(selectionArea))
                {
                    this.SelectModule(vm, true);
                }
            }
        }

        /// <summary>
        /// Vertices have no extent, so they must lie inside the area to be selected. Each
        /// SelectRoofVertex call clears any selected modules and zones.
        /// </summary>
        void SelectRoofVerticesInside(Rect selectionArea)
        {
            foreach (RoofVertexViewModel vm in this.roofVertexViewModelsCache)
            {
                if (selectionArea.Contains(vm.Vertex))
                {
                    this.SelectRoofVertex(vm, true);
                }
            }
        }

        /// <summary>
        /// Zones are selected if they overlap the area, like modules. Each SelectNoModuleZone call
        /// clears any selected modules and vertices.
        /// </summary>
        void SelectNoModuleZonesInside(Rect selectionArea)
        {
            foreach(NoModuleZoneViewModel vm in this.noModuleZoneViewModels)
            {
                Rect zoneRect = vm.NoModuleZone.GetBoundingRect();
                if (zoneRect.IntersectsWith(selectionArea))
                {
                    this.SelectNoModuleZone(vm, true);
                }
            }
        }

        void DeselectModule(PvModuleViewModel pvmc)
        {
            // Remove reports whether the module was selected. The visual reset below runs only in
            // that case, so deselecting an unselected module changes nothing.
            bool wasSelected = this.selectedPvModuleViewModels.Remove(pvmc);

            if (wasSelected)
            {
                this.modulesWithOutdatedTexture.Add(pvmc);
                this.UpdateModuleTextures();
                ContentControl pvmcui = this.pvModuleControllersAndPowerPositionControlsDictionary.GetValueOfKey(pvmc);
                this.solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.RestorePvModuleZOrder(pvmcui);
                // Undoes the Z-order and height raise applied in SelectModule. The texture is
                // repainted right away so the control's selected look goes too.
                pvmc.UiTransform.PushDownHeight();
            }
        }

        void DeselectRoofVertex(RoofVertexViewModel vm)
        {
            this.selectedRoofVertexViewModels.Remove(vm);
            vm.IsSelected = false;
        }

        void DeselectNoModuleZone(NoModuleZoneViewModel vm)
        {
            this.selectedNoModuleZoneViewModels.Remove(vm);
            vm.IsSelected = false;
        }

        /// <summary>
        /// Resets every selected module's height and Z order and queues it for repainting. It
        /// always publishes an empty module bounding rect. With update false the queued textures
        /// stay pending until the next UpdateModuleTextures call.
        /// </summary>
        public void ClearSelectedModules(bool update)
        {
            foreach (PvModuleViewModel pvmc in this.selectedPvModuleViewModels)
            {
                this.modulesWithOutdatedTexture.Add(pvmc);
                pvmc.UiTransform.PushDownHeight();
                ContentControl pvmcui = this.pvModuleControllersAndPowerPositionControlsDictionary.GetValueOfKey(pvmc);
                this.solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.RestorePvModuleZOrder(pvmcui);
            }
            this.selectedPvModuleViewModels.Clear();
            if (update)
            {
                this.UpdateModuleTextures();
            }
            this.SetModuleSelectionBoundingRect(new Rect());
        }

        /// <summary>
        /// Clears each vertex's IsSelected flag before emptying the list, so no vertex is left
        /// showing as selected.
        /// </summary>
        public void ClearSelectedRoofVertices()
        {
            foreach (RoofVertexViewModel vm in this.selectedRoofVertexViewModels)
            {
                vm.IsSelected = false;
            }
            this.selectedRoofVertexViewModels.Clear();
            this.SetRoofVertexSelectionBoundingRect(new Rect());
        }

        public void ClearSelectedNoModuleZones()
        {
            foreach (NoModuleZoneViewModel vm in this.selectedNoModuleZoneViewModels)
            {
                vm.IsSelected = false;
            }
            this.selectedNoModuleZoneViewModels.Clear();
            this.SetNoModuleZoneSelectionBoundingRect(new Rect());
        }

        // refreshAll refreshes the texture of *all* modules, not just the selected ones and the ones that need refreshing.
        public void UpdateModuleTextures()
        {
            // Repaints only the modules queued in modulesWithOutdatedTexture.
            this.UpdateModuleTextures(false);
        }

        public void UpdateModuleTextures(bool refreshAll)
        {
            // With no module controls the method returns before touching the pending set, so any
            // queued modules stay queued.
            if (this.pvModuleControllersAndPowerPositionControlsDictionary.Count == 0)
            {
                return;
            }
            // Modules already queued are skipped, so a full refresh repaints each module once on
            // top of whatever was pending.
            if (refreshAll)
            {
                foreach (PvModuleViewModel pvmc in this.pvModuleControllersAndPowerPositionControlsDictionary.Keys)
                {
                    if (!this.modulesWithOutdatedTexture.Contains(pvmc))
                    {
                        this.modulesWithOutdatedTexture.Add(pvmc);
                    }
                }
            }
            foreach (PvModuleViewModel pvmc in this.modulesWithOutdatedTexture)
            {
                // The background brush only reflects hover. Selection is passed to the view model
                // as IsModuleSelected instead of being encoded in the brush key.
                VisualState visualState = VisualState.Default;
                if (pvmc == this.controllerUnderMouse)
                {
                    visualState |= VisualState.Highlighted;
                }

                pvmc.IsModuleSelected = selectedPvModuleViewModels.Contains(pvmc);
                ContentControl pvmcui = this.pvModuleControllersAndPowerPositionControlsDictionary[pvmc];
                pvmcui.Background = this.moduleBackgroundBrushes[visualState];
            }
            // The pending set is emptied after painting, so the next call only handles modules
            // queued after this one.
            this.modulesWithOutdatedTexture.Clear();
        }

        /// <summary>
        /// Moves the selected sky shade to pos, treating pos as the next drag point. The shift is
        /// measured from the previous mouseDownPosition, which is then replaced by pos, so each
        /// call applies only the change since the last point.
        /// </summary>
        void MoveSkyShade(Point pos)
        {
            Point oldSkyShadingLoc = this.mouseDownPosition;
            this.mouseDownPosition = pos;

            Double diffx = mouseDownPosition.X - oldSkyShadingLoc.X;
            Double diffz = mouseDownPosition.Y - oldSkyShadingLoc.Y;

            this.smallShotAvailable = true;

            PvLayoutPlane pvLayout = this.selectedSkylineShadingController.PvSkylineShading.PvLayoutPlane;

            // Clamps the shift so the shade stays within 0 to Size on each axis. For example, with
            // old X=9, Size.X=10 and pos X=12, the shift of 3 is cut to 1, so the shade ends at
            // 10.
            diffx = Math.Max(-oldSkyShadingLoc.X, diffx);
            diffx = Math.Min(pvLayout.Size.X - oldSkyShadingLoc.X, diffx);
            diffz = Math.Max(-oldSkyShadingLoc.Y, diffz);
            diffz = Math.Min(pvLayout.Size.Z - oldSkyShadingLoc.Y, diffz);

            this.selectedSkylineShadingController.UiTransform.
                                  TranslateXZRelativeToOrigin(oldSkyShadingLoc.X + diffx,
                                                               oldSkyShadingLoc.Y + diffz);

            this.RefreshAllItemsBoundingRect();

            Notify(j8 => j8.SkyShadeSelectedLocation);
        }

        /// <summary>
        /// With no shade selected, the drag origin is reset to (0,0). Otherwise MoveSkyShade moves
        /// the shade to its stored Location, clamped to the plane, and makes that Location the new
        /// drag origin.
        /// </summary>
        void ApplySavedSkyShadeSelectedLoc()
        {
            if (this.selectedSkylineShadingController == null)
            {
                this.mouseDownPosition = new Point(0, 0);
                return;
            }

            this.MoveSkyShade(this.selectedSkylineShadingController.UiTransform.Shading3dModel.AssociatedPvShading.Location);
        }
    }
}

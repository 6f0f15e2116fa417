/*
 * Moves selections in the layout plane editor while the mouse is dragged, and runs the sky shade
 * drag from press to release. The move handler checks its mode flags in a fixed order: no-module
 * zones, then roof vertices, then modules, then the sky shade. Only the first active mode runs,
 * and if none is active it updates the rubber-band adorner with preview module placements. Each
 * drag reads the press position stored in lastMousePowerPositionDelektedFromControllerClass and
 * creates testSuspender on its first real move, and the sky shade press and release handlers set
 * and clear that state. Two property-change handlers pass scenario changes on to this controller's
 * notifications, margin setback geometry and module textures.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;

using ManagedCore;
using ManagedGui.ViewModels.Inverters;


namespace ManagedGui
{
    public partial class PvLayoutPlaneController : ManagedCore.PropertyChangeNotifier<PvLayoutPlaneController>
    {

        #region



        #region private concept ' LayoutPlaneEditor_PreviewMouseMove'

        /// <summary>
        /// Each drag branch ends with a return, so one event serves at most one mode even when
        /// several flags are set. Of these flags, only doingRealignBackgroundImage is set and
        /// cleared by the handlers below.
        /// </summary>
        private void LayoutPlaneEditor_PreviewMouseMove(Object sender, MouseEventArgs e)
        {
            // Moves the selected no-module zones by the offset of the mouse from where the press
            // was recorded.
            if (this.surfaceWallControllerIsCurrentlyFired)
            {
                // With no zone selected there is nothing to move, so the event ends here.
                if (this.selectedNoModuleZoneViewModels.Count == 0)
                {
                    return;
                }
                // While Ctrl is held, the starting zone is passed to SelectNoModuleZone again with
                // true on every move event.
                if ((this.keyboardModifierKeys & ModifierKeys.Control) == ModifierKeys.Control && this.startingNoModuleZoneViewModel != null)
                {
                    this.SelectNoModuleZone(this.startingNoModuleZoneViewModel, true);
                }
                // The mouse position is taken relative to the editor and then converted into
                // layout plane coordinates.
                Point mousePosition = e.GetPosition(this.solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor);
                Point planePosition = this.solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.PointToLayoutPlane(mousePosition);
                // The code treats (-1, -1) as "no plane position" and ignores such events, so
                // nothing moves.
                if (planePosition != new Point(-1, -1))
                {
                    // The distance is measured in editor pixels from the recorded press point. If
                    // the latch flag is not set, both axes must have moved less than 1 pixel for
                    // the event to be ignored: a 0.5 px jitter moves nothing, but 1 px in either
                    // axis starts the move.
                    double distanceX = Math.Abs(mousePosition.X - this.lastMousePowerPositionDelektedFromControllerClass.PointOnGui.X);
                    double distanceY = Math.Abs(mousePosition.Y - this.lastMousePowerPositionDelektedFromControllerClass.PointOnGui.Y);
                    if (this.surfaceWallControllerLatch || distanceX >= 1 || distanceY >= 1)
                    {
                        // The suspender is created only while the field is null and is then reused
                        // for the rest of the drag. PreviewTextBlock_PreviewMouseUp disposes it
                        // and sets the field back to null.
                        if (this.testSuspender == null)
                        {
                            this.testSuspender = new ManagedCore.ScenarioSimulator.Suspender(this.parentMountingModelController_.ParentScenarioController.Scenario.Simulator);
                        }
                        // The offset runs from the press point, not from the previous event, so
                        // each rectangle is the start bounds plus the total offset. Example: press
                        // at plane (2, 3), mouse now at (5, 4), start bounds at (10, 20): the
                        // offset is (3, 1) and the zone goes to (13, 21) before sticking.
                        double deltaX = planePosition.X - this.lastMousePowerPositionDelektedFromControllerClass.PointOnLayoutPlane.X;
                        double deltaY = planePosition.Y - this.lastMousePowerPositionDelektedFromControllerClass.PointOnLayoutPlane.Y;
                        // StickNoModuleZone receives the offsets by ref and may change them, so
                        // the rectangle below uses the adjusted values.
                        this.StickNoModuleZone(ref deltaX, ref deltaY);
                        // Only the position changes; the size of the starting bounds is kept.
                        Rect zoneRectangle = new Rect(new Point(this.zoomToStartViewBounds.Left + deltaX, this.zoomToStartViewBounds.Top + deltaY), this.zoomToStartViewBounds.Size);
                        this.SetNoModuleZoneSelectionBoundingRect(zoneRectangle);
                    }

                }
                return;
            }
            // Roof vertex drag, built like the zone branch, with zoomToTargetViewBounds as its
            // starting bounds and testIcaEnergy as its latch flag.
            if (this.surfaceWallPairIsCurrentlyFired)
            {
                if (this.selectedRoofVertexViewModels.Count == 0)
                {
                    return;
                }
                // While Ctrl is held, the starting vertex is passed to SelectRoofVertex again with
                // true on every move event.
                if ((this.keyboardModifierKeys & ModifierKeys.Control) == ModifierKeys.Control && this.startingRoofVertexViewModel != null)
                {
                    this.SelectRoofVertex(this.startingRoofVertexViewModel, true);
                }
                Point mousePosition = e.GetPosition(this.solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor);
                Point planePosition = this.solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.PointToLayoutPlane(mousePosition);
                if (planePosition != new Point(-1, -1))
                {
                    double distanceX = Math.Abs(mousePosition.X - this.lastMousePowerPositionDelektedFromControllerClass.PointOnGui.X);
                    double distanceY = Math.Abs(mousePosition.Y - this.lastMousePowerPositionDelektedFromControllerClass.PointOnGui.Y);
                    if (this.testIcaEnergy || distanceX >= 1 || distanceY >= 1)
                    {
                        if (this.testSuspender == null)
                        {
                            this.testSuspender = new ManagedCore.ScenarioSimulator.Suspender(this.parentMountingModelController_.ParentScenarioController.Scenario.Simulator);
                        }
                        double deltaX = planePosition.X - this.lastMousePowerPositionDelektedFromControllerClass.PointOnLayoutPlane.X;
                        double deltaY = planePosition.Y - this.lastMousePowerPositionDelektedFromControllerClass.PointOnLayoutPlane.Y;
                        // StickRoofVertices may change the offsets by ref before the rectangle is
                        // built.
                        this.StickRoofVertices(ref deltaX, ref deltaY);
                        Rect vertexRectangle = new Rect(new Point(this.zoomToTargetViewBounds.Left + deltaX, this.zoomToTargetViewBounds.Top + deltaY),
                            this.zoomToTargetViewBounds.Size);
                        this.SetRoofVertexSelectionBoundingRect(vertexRectangle);
                    }
                }
                return;
            }
            // Module drag, built like the branches above, with dragStartBounds and the isDragging
            // flag.
            if (this.isMouseDown)
            {
                if (this.selectedPvModuleViewModels.Count == 0)
                {
                    return;
                }
                // While Ctrl is held, the starting controller is passed to SelectModule again with
                // true on every move event.
                if ((this.keyboardModifierKeys & ModifierKeys.Control) == ModifierKeys.Control && this.startingController != null)
                {
                    this.SelectModule(this.startingController, true);
                }
                Point mousePosition = e.GetPosition(this.solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor);
                Point planePosition = this.solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.PointToLayoutPlane(mousePosition);
                if (planePosition != new Point(-1, -1))
                {
                    double distanceX = Math.Abs(mousePosition.X - this.lastMousePowerPositionDelektedFromControllerClass.PointOnGui.X);
                    double distanceY = Math.Abs(mousePosition.Y - this.lastMousePowerPositionDelektedFromControllerClass.PointOnGui.Y);
                    if (this.isDragging || distanceX >= 1 || distanceY >= 1)
                    {
                        if (this.testSuspender == null)
                        {
                            this.testSuspender = new ManagedCore.ScenarioSimulator.Suspender(this.parentMountingModelController_.ParentScenarioController.Scenario.Simulator);
                        }
                        double deltaX = planePosition.X - this.lastMousePowerPositionDelektedFromControllerClass.PointOnLayoutPlane.X;
                        double deltaY = planePosition.Y - this.lastMousePowerPositionDelektedFromControllerClass.PointOnLayoutPlane.Y;
                        // SnapSelection gets the offsets by ref together with the SnapEnabled
                        // setting, and the rectangle uses whatever offsets it leaves.
                        this.SnapSelection(ref deltaX, ref deltaY, this.SnapEnabled);
                        Rect moduleRectangle = new Rect(new Point(this.dragStartBounds.Left + deltaX, this.dragStartBounds.Top + deltaY),
                            this.dragStartBounds.Size);
                        this.SetModuleSelectionBoundingRect(moduleRectangle);
                    }
                }
                return;
            }
            // Sky shade drag, switched on by PreviewTextBlock_PreviewMouseDown. It has no
            // empty-selection check because SelectedSkyShade is set at the press.
            if (this.doingRealignBackgroundImage)
            {
                Point mousePosition = e.GetPosition(this.solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor);
                Point planePosition = this.solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.PointToLayoutPlane(mousePosition);
                if (planePosition != new Point(-1, -1))
                {
                    double distanceX = Math.Abs(mousePosition.X - this.lastMousePowerPositionDelektedFromControllerClass.PointOnGui.X);
                    double distanceY = Math.Abs(mousePosition.Y - this.lastMousePowerPositionDelektedFromControllerClass.PointOnGui.Y);
                    // smallShotAvailable is cleared at each press, so the first move past the
                    // 1-pixel threshold is what starts the shade moving.
                    if (this.smallShotAvailable || distanceX >= 1 || distanceY >= 1)
                    {
                        if (this.testSuspender == null)
                        {
                            this.testSuspender = new ManagedCore.ScenarioSimulator.Suspender(this.parentMountingModelController_.ParentScenarioController.Scenario.Simulator);
                        }
                        double deltaX = planePosition.X - this.lastMousePowerPositionDelektedFromControllerClass.PointOnLayoutPlane.X;
                        double deltaY = planePosition.Y - this.lastMousePowerPositionDelektedFromControllerClass.PointOnLayoutPlane.Y;
                        // LimitDeltaValues may clamp the offsets relative to mouseDownPosition.
                        // The new location is always the press location plus the clamped offset,
                        // never the live location plus the offset.
                        this.SelectedSkyShade.LimitDeltaValues(ref deltaX, ref deltaY, this.mouseDownPosition);
                        this.SkyShadeSelectedLocation = new Point(this.mouseDownPosition.X + deltaX, this.mouseDownPosition.Y + deltaY);
                    }
                }
                return;
            }
            // When no mode is active and there is no selection adorner, mouse movement has no
            // effect.
            if (this.makeSelectionAdorner == null)
            {
                return;
            }
            {
                // The sender is cast directly, so this path expects the event to come from a
                // PvLayoutPlaneEditor.
                PvLayoutPlaneEditor editor = (PvLayoutPlaneEditor)sender;
                // Preview rectangles are rebuilt from nothing on every move, so none survive from
                // an earlier position.
                this.makeSelectionAdorner.PreviewModules.Clear();
                // Building the rectangle from two corners makes it correct whichever way the mouse
                // was dragged from StartPt.
                Rect selectionRectangle = new Rect(
                    editor.PointToLayoutPlane(this.makeSelectionAdorner.StartPt),
                    editor.PointToLayoutPlane(e.GetPosition(editor)));
                // The plane's extent is taken from the X and Z of LayoutPlaneSize. After
                // Intersect, a selection entirely outside the plane becomes Rect.Empty.
                Rect planeRectangle = new Rect(0, 0, this.parentMountingModelController_.LayoutPlaneSize.X, this.parentMountingModelController_.LayoutPlaneSize.Z);
                selectionRectangle.Intersect(planeRectangle);
                // Previews are computed only when the add-module tool is active and the clipped
                // selection is not empty. EndPt is updated at the end either way.
                if (this.addModuleToolBtnActive && !selectionRectangle.IsEmpty)
                {
                    ModuleDefinition module = this.parentMountingModelController_.ParentScenarioController.Module;
                    // Portrait uses width × length and landscape swaps them, so moduleSize is the
                    // footprint as it is laid on the plane.
                    Size moduleSize = this.parentMountingModelController_.ParentScenarioController.PvModuleOrientation == PvModule.PvModuleOrientation.Portrait
                        ? new Size(module.ModuleWidth, module.ModuleLength)
                        : new Size(module.ModuleLength, module.ModuleWidth);
                    // A selection no more than 0.4 larger than one module footprint in each axis
                    // places a single module centred on the selection. Example: with a 1.0 × 1.7
                    // portrait footprint, a 1.3 × 2.0 selection gives one module, while 1.5 × 2.0
                    // goes to the grid branch.
                    if (selectionRectangle.Size.Width <= moduleSize.Width + 0.4 && selectionRectangle.Size.Height <= moduleSize.Height + 0.4)
                    {
                        Point center = new Point(selectionRectangle.X + selectionRectangle.Width / 2, selectionRectangle.Y + selectionRectangle.Height / 2);
                        double left;
                        double top;
                        double right;
                        double bottom;
                        if (this.parentMountingModelController_.ParentScenarioController.PvModuleOrientation == PvModule.PvModuleOrientation.Portrait)
                        {
                            // The module's plane rectangle is centred on the selection centre,
                            // using the same orientation rule as moduleSize.
                            left = center.X - module.ModuleWidth / 2d;
                            top = center.Y - module.ModuleLength / 2d;
                            right = left + module.ModuleWidth;
                            bottom = top + module.ModuleLength;
                        }
                        else
                        {
                            left = center.X - module.ModuleLength / 2d;
                            top = center.Y - module.ModuleWidth / 2d;
                            right = left + module.ModuleLength;
                            bottom = top + module.ModuleWidth;
                        }
                        RectangleGeometry moduleGeometry = new RectangleGeometry(new Rect(new Point(left, top), new Point(right, bottom)));
                        // The candidate goes on only when the plane's fill fully contains the
                        // module rectangle, within an absolute tolerance of 0.0001. Every other
                        // result ends the switch without a preview, and an unknown value throws.
                        IntersectionDetail layoutDetail = this.LayoutPlaneGeometry.FillContainsWithDetail(moduleGeometry, 0.0001, ToleranceType.Absolute);
                        switch (layoutDetail)
                        {
                            case IntersectionDetail.NotCalculated:
                                break;
                            case IntersectionDetail.Empty:
                                break;
                            case IntersectionDetail.FullyInside:
                                break;
                            case IntersectionDetail.Intersects:
                                break;
                            case IntersectionDetail.FullyContains:
                                bool blocked = false;
                                // Only geometry-based no-module zones are checked. Any overlap,
                                // whether inside, containing or intersecting, blocks the module,
                                // and the loop stops at the first block.
                                foreach (NoModuleZoneViewModel zone in this.noModuleZoneViewModels)
                                {
                                    if (zone is GeometryNoModuleZoneViewModel)
                                    {
                                        IntersectionDetail zoneDetail = ((GeometryNoModuleZoneViewModel)zone).Geometry.FillContainsWithDetail(moduleGeometry, 0.0001, ToleranceType.Absolute);
                                        switch (zoneDetail)
                                        {
                                            case IntersectionDetail.NotCalculated:
                                                break;
                                            case IntersectionDetail.Empty:
                                                break;
                                            case IntersectionDetail.FullyInside:
                                            case IntersectionDetail.FullyContains:
                                            case IntersectionDetail.Intersects:
                                                blocked = true;
                                                break;
                                            default:
                                                throw new ArgumentOutOfRangeException();
                                        }
                                    }
                                    if (blocked)
                                    {
                                        break;
                                    }
                                }
                                if (!blocked)
                                {
                                    // Roof vertex margin setback geometries are checked only if no
                                    // zone blocked. Any overlap with one of them also blocks the
                                    // module.
                                    foreach (RoofVertexViewModel vertex in this.roofVertexViewModelsCache)
                                    {
                                        IntersectionDetail vertexDetail = vertex.MarginSetbackGeometry.FillContainsWithDetail(moduleGeometry, 0.0001, ToleranceType.Absolute);
                                        switch (vertexDetail)
                                        {
                                            case IntersectionDetail.FullyInside:
                                            case IntersectionDetail.FullyContains:
                                            case IntersectionDetail.Intersects:
                                                blocked = true;
                                                break;
                                            default: throw new ArgumentOutOfRangeException();
                                            case IntersectionDetail.NotCalculated:
                                                break;
                                            case IntersectionDetail.Empty:
                                                break;
                                        }
                                        if (blocked)
                                        {
                                            break;
                                        }
                                    }
                                }
                                // This break leaves the switch, so a blocked module gets no
                                // preview and the adorner counts are left unchanged.
                                if (blocked)
                                {
                                    break;
                                }
                                // The plane corners are converted back into editor coordinates
                                // because the adorner draws in editor space.
                                Rect previewRectangle = new Rect(
                                    editor.PointFromLayoutPlane(new Point(left, top)),
                                    editor.PointFromLayoutPlane(new Point(right, bottom)));
                                this.makeSelectionAdorner.PreviewModules.Add(previewRectangle);
                                // A single placement reports a 1 × 1 grid, and Kwp is the module's
                                // watt-peak rating divided by 1000, so a 400 W module shows 0.4.
                                this.makeSelectionAdorner.MaxColsPssible = this.makeSelectionAdorner.MaxRowsPossible = 1;
                                this.makeSelectionAdorner.Kwp = module.ModulePowerWattPeak / 1000d;
                                break;
                            default: throw new ArgumentOutOfRangeException();
                        }
                    }
                    else
                    {
                        // The grid counts how many whole cells, each a module footprint plus
                        // spacing, fit into the selection. Example: width 5.3, footprint 1.0,
                        // horizontal spacing 0.02 gives 5.3 / 1.02 ≈ 5.196, truncated to 5
                        // columns.
                        double selectionWidth = selectionRectangle.Width;
                        double selectionHeight = selectionRectangle.Height;
                        int columns = (int)(selectionWidth / (moduleSize.Width + this.parentMountingModelController_.ParentScenarioController.HorizontalSpacing));
                        int rows = (int)(selectionHeight / (moduleSize.Height + this.parentMountingModelController_.ParentScenarioController.VerticalSpacing));
                        // Both counts are raised to at least 1, so a selection thinner than one
                        // cell still gets one row or column.
                        rows = Math.Max(1, rows);
                        columns = Math.Max(1, columns);
                        Size cellSize = new Size(moduleSize.Width + this.parentMountingModelController_.ParentScenarioController.HorizontalSpacing,
                            moduleSize.Height + this.parentMountingModelController_.ParentScenarioController.VerticalSpacing);
                        // The counts are for the whole grid, even if checks below block some
                        // cells. Kwp is set to one module's rating here as well.
                        this.makeSelectionAdorner.MaxColsPssible = columns;
                        this.makeSelectionAdorner.MaxRowsPossible = rows;
                        this.makeSelectionAdorner.Kwp = module.ModulePowerWattPeak / 1000d;
                        for (int column = 0; column < columns; column++)
                        {
                            for (int row = 0; row < rows; row++)
                            {
                                // Cells are laid out from the selection's top-left corner, with
                                // spacing after each module. Example: X = 10, column 2, cell width
                                // 1.02, footprint width 1.0 gives a centre X of 10 + 2.04 + 0.5 =
                                // 12.54.
                                Point center = new Point(selectionRectangle.X + column * cellSize.Width + 0.5*moduleSize.Width,
                                    selectionRectangle.Y + row * cellSize.Height + 0.5*moduleSize.Height);
                                double left;
                                double top;
                                double right;
                                double bottom;
                                // The module rectangle is rebuilt around the cell centre with the
                                // same orientation rule as the single placement.
                                if (this.parentMountingModelController_.ParentScenarioController.PvModuleOrientation == PvModule.PvModuleOrientation.Portrait)
                                {
                                    left = center.X - module.ModuleWidth / 2d;
                                    top = center.Y - module.ModuleLength / 2d;
                                    right = left + module.ModuleWidth;
                                    bottom = top + module.ModuleLength;
                                }
                                else
                                {
                                    left = center.X - module.ModuleLength / 2d;
                                    top = center.Y - module.ModuleWidth / 2d;
                                    right = left + module.ModuleLength;
                                    bottom = top + module.ModuleWidth;
                                }
                                RectangleGeometry moduleGeometry = new RectangleGeometry(new Rect(new Point(left, top), new Point(right, bottom)));
                                // Each cell gets the same plane, zone and setback checks as the
                                // single placement. A blocked cell is left out but the remaining
                                // cells still get previews.
                                IntersectionDetail layoutDetail = this.LayoutPlaneGeometry.FillContainsWithDetail(moduleGeometry, 0.0001, ToleranceType.Absolute);
                                switch (layoutDetail)
                                {
                                    case IntersectionDetail.NotCalculated:
                                        break;
                                    case IntersectionDetail.Empty:
                                        break;
                                    case IntersectionDetail.FullyInside:
                                        break;
                                    case IntersectionDetail.Intersects:
                                        break;
                                    case IntersectionDetail.FullyContains:
                                        bool blocked = false;
                                        foreach (NoModuleZoneViewModel zone in this.noModuleZoneViewModels)
                                        {
                                            if (zone is GeometryNoModuleZoneViewModel)
                                            {
                                                IntersectionDetail zoneDetail = ((GeometryNoModuleZoneViewModel)zone).Geometry.FillContainsWithDetail(moduleGeometry, 0.0001, ToleranceType.Absolute);
                                                switch (zoneDetail)
                                                {
                                                    case IntersectionDetail.NotCalculated:
                                                        break;
                                                    case IntersectionDetail.Empty:
                                                        break;
                                                    case IntersectionDetail.FullyInside:
                                                    case IntersectionDetail.FullyContains:
                                                    case IntersectionDetail.Intersects:
                                                        blocked = true;
                                                        break;
                                                    default:
                                                        throw new ArgumentOutOfRangeException();
                                                }
                                            }
                                            if (blocked)
                                            {
                                                break;
                                            }
                                        }
                                        if (!blocked)
                                        {
                                            foreach (RoofVertexViewModel vertex in this.roofVertexViewModelsCache)
                                            {
                                                IntersectionDetail vertexDetail = vertex.MarginSetbackGeometry.FillContainsWithDetail(moduleGeometry, 0.0001, ToleranceType.Absolute);
                                                switch (vertexDetail)
                                                {
                                                    case IntersectionDetail.FullyInside:
                                                    case IntersectionDetail.FullyContains:
                                                    case IntersectionDetail.Intersects:
                                                        blocked = true;
                                                        break;
                                                    default: throw new ArgumentOutOfRangeException();
                                                    case IntersectionDetail.NotCalculated:
                                                        break;
                                                    case IntersectionDetail.Empty:
                                                        break;
                                                }
                                                if (blocked)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        // This break leaves only this cell's switch; the loops go
                                        // on to the next cell.
                                        if (blocked)
                                        {
                                            break;
                                        }
                                        Rect previewRectangle = new Rect(
                                            editor.PointFromLayoutPlane(new Point(left, top)),
                                            editor.PointFromLayoutPlane(new Point(right, bottom)));
                                        this.makeSelectionAdorner.PreviewModules.Add(previewRectangle);
                                        break;
                                    default: throw new ArgumentOutOfRangeException();
                                }
                            }
                        }
                    }
                }
                // EndPt is kept in editor coordinates and is updated on every move, whatever
                // happened to the previews.
                this.makeSelectionAdorner.EndPt = e.GetPosition(editor);
            }
        }




        #endregion



        #region private concept ' PreviewTextBlock_PreviewMouseDown/Up'

        /// <summary>
        /// Starts a sky shade drag when the shade's control is pressed. It hides the editor's chip
        /// position and captures the mouse to the pressed control until release.
        /// </summary>
        private void PreviewTextBlock_PreviewMouseDown(Object sender, MouseButtonEventArgs e)
        {
            this.solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.DrawChipPosition = false;
            ContentControl control = (ContentControl)sender;
            Mouse.Capture(control);
            // Marking the press handled keeps it from being processed further as an ordinary
            // press.
            e.Handled = true;
            // Setting this flag sends later move events to the sky shade branch of
            // LayoutPlaneEditor_PreviewMouseMove.
            this.doingRealignBackgroundImage = true;
            // The press point is stored in both editor and plane coordinates, so the first move
            // measures its pixel threshold and offset from here.
            this.lastMousePowerPositionDelektedFromControllerClass.PointOnGui = e.GetPosition(this.solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor);
            this.lastMousePowerPositionDelektedFromControllerClass.PointOnLayoutPlane = this.solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.PointToLayoutPlane(this.lastMousePowerPositionDelektedFromControllerClass.PointOnGui);
            // The pressed control is looked up in the dictionary by value to find which sky shade
            // it belongs to.
            this.SelectedSkyShade = this.skyLineShadingAndControlsDictionary.GetKeyOfValue(control);
            // The current location is saved as the drag origin (and as the place the drag's
            // offsets start from). Offsets are added to it, never to the live location.
            this.mouseDownPosition = this.skyShadingTopLeftLocation = this.SkyShadeSelectedLocation;
            // Clearing this makes a press without a qualifying move skip EndDragSkyShade at
            // release.
            this.smallShotAvailable = false;
        }

        /// <summary>
        /// Ends a sky shade drag: it restores the chip position, leaves drag mode, commits if the
        /// shade moved, and releases capture.
        /// </summary>
        private void PreviewTextBlock_PreviewMouseUp(Object sender, MouseButtonEventArgs e)
        {
            this.solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.DrawChipPosition = true;
            e.Handled = true;
            this.doingRealignBackgroundImage = false;
            // A drag is committed as one move of the shade when the button is released.
            if (this.smallShotAvailable)
            {
                this.EndDragSkyShade();
            }
            // Capture is released after the commit step, whether or not the shade moved.
            Mouse.Capture(null);
            // The suspender created during the move is disposed once and the field is cleared, so
            // the next drag creates a fresh one.
            if (this.testSuspender != null)
            {
                this.testSuspender.Dispose();
                this.testSuspender = null;
            }
        }


        #endregion




        #region private concept ' ScenarioController_PropertyChanged'

        /// <summary>
        /// Passes property changes of the layout plane on as notifications of this controller's
        /// properties with the same names. Each test runs separately on every event.
        /// </summary>
        private void ScenarioController_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            if (PropertyChangeNotifier<ManagedCore.PvLayoutPlane>.IsProperty(e.PropertyName, plane => plane.ProcessInsolMap))
            {
                this.Notify(controller => controller.ProcessInsolMap);
            }
            if (PropertyChangeNotifier<ManagedCore.PvLayoutPlane>.IsProperty(e.PropertyName, plane => plane.MarginSetbackDistance))
            {
                // A change in margin setback distance is also followed by regenerating all setback
                // geometries and then updating the setback geometry, in that order.
                this.Notify(controller => controller.MarginSetbackDistance);
                this.GenerateAllMarginSetbackGeometries();
                this.UpdateMarginSetbackGeometry();
            }
            if (PropertyChangeNotifier<ManagedCore.PvLayoutPlane>.IsProperty(e.PropertyName, plane => plane.Size))
            {
                this.Notify(controller => controller.Size);
            }
            if (PropertyChangeNotifier<ManagedCore.PvLayoutPlane>.IsProperty(e.PropertyName, plane => plane.ModuleTrackingMode))
            {
                this.Notify(controller => controller.ModuleTrackingMode);
            }
            if (PropertyChangeNotifier<ManagedCore.PvLayoutPlane>.IsProperty(e.PropertyName, plane => plane.ModuleTrackingRange))
            {
                this.Notify(controller => controller.ModuleTrackingRange);
            }
        }


        #endregion




        #region private concept ' ScenarioControllerOther_PropertyChanged'

        /// <summary>
        /// Only a change of SelectedTreeNode is acted on. When the new node is a PvStringViewModel,
        /// module textures are refreshed with true; other nodes change nothing here.
        /// </summary>
        private void ScenarioControllerOther_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            if (PropertyChangeNotifier<ScenarioController>.IsProperty(e.PropertyName, scenarioController => scenarioController.SelectedTreeNode))
            {
                if ((sender as ScenarioController).SelectedTreeNode is PvStringViewModel)
                {
                    this.UpdateModuleTextures(true);
                    return;
                }
            }
        }


        #endregion




        #endregion



    }
}

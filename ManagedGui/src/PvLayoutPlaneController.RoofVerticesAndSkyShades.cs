/*
 * Keeps the layout-plane editor's visuals in step with the plane model: roof vertices that trace
 * the skyline path, skyline shading markers and no-module zones. It also handles mouse presses on
 * modules and on the empty editor. Roof vertices are mirrored in roofVertexViewModelsCache in path
 * order. Each entry owns one LineSegment in skyLinePathFigure and one ContentControl in
 * roofVertexViewModelsAndControlsDictionary, and only the first segment's Changed event drives the
 * figure's StartPoint. Module button-down records the click point and the modifier keys, which
 * button-up then reads to settle the selection and to commit any drag through MoveModules.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Input;
using System.Windows.Threading;
using ManagedCore;
using ManagedLocale;
using ManagedGui.ViewModels.Inverters;

namespace ManagedGui
{
    public partial class PvLayoutPlaneController : PropertyChangeNotifier<PvLayoutPlaneController>
    {
        #region private functions

        /// <summary>
        /// Resets all the skyshaded items in the designer.
        /// </summary>
        private void ResetSkyShades() {
            // The selection is remembered by its model shading, because the controllers are
            // rebuilt below; the new controller that wraps the same PvSkylineShading is selected
            // again.
            PvSkylineShading selectedSkylineShadingController = null;
            if (this.SelectedSkyShade != null)
                selectedSkylineShadingController = this.SelectedSkyShade.PvSkylineShading;

            // Clearing the editor and the dictionary together keeps them matched before every
            // shading is added back.
            solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.ClearSkyShadeContents();
            skyLineShadingAndControlsDictionary.Clear();
            foreach (PvSkylineShading i in pvLayoutPlane.PvSkylineShadings) {
                PvSkylineShadingController psc = AddSkyshadeToUi(i);
                if (i == selectedSkylineShadingController)
                    SelectedSkyShade = psc;
            } // foreach
        }

        /// <summary>
        /// A path figure begins at StartPoint, not at its first segment, so moving the first
        /// vertex's segment must also move StartPoint or the outline would keep its old start.
        /// </summary>
        private void OnFirstSegmentChanged(object sender, EventArgs e) {
            this.skyLineGeometry.Figures[0].StartPoint = (sender as LineSegment).Point;
        }

        private void AddRoofVertexToUi(RoofVertex vertex, int index) {
            // Each vertex becomes a segment ending at its point; the false argument makes the
            // segment unstroked.
            LineSegment newSegment = new LineSegment(vertex.Vertex, false);
            // The first vertex also sets StartPoint and listens for changes. For vertices A, B and
            // C the figure starts at A and runs through segments to A, B and C.
            if (index == 0) {
                newSegment.Changed += OnFirstSegmentChanged;
                skyLineGeometry.Figures[0].StartPoint = vertex.Vertex;
            }
            skyLinePathFigure.Segments.Add(newSegment);
            RoofVertexViewModel rvm = new RoofVertexViewModel(vertex, newSegment, index, this);
            rvm.PropertyChanged += OnRfcItemsPropChanged;
            ContentControl c = solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.AddRoofVertex(rvm, this);
            // The cache stays in path order, which InsertRoofVertexToUi and UpdateVertexNumbers
            // rely on; the dictionary maps each view model to its control for removal.
            roofVertexViewModelsAndControlsDictionary.Add(rvm, c);
            roofVertexViewModelsCache.Add(rvm);
            c.MouseLeftButtonDown += OnRoofVertexPreviewMouseLeftButtonDownMoveRoofVertex;
            c.MouseLeftButtonUp += OnRoofVertexPreviewMouseLeftButtonUp;
            UpdateBoundingRect(rvm.Vertex);
        }

        /// <summary>
        /// Only a change to Vertex moves an item, so only that property refreshes the selection and
        /// all-items bounding rects.
        /// </summary>
        private void OnRfcItemsPropChanged(object sender, PropertyChangedEventArgs e) {
            string propertyName = e.PropertyName;
            if (PropertyChangeNotifier<RoofVertexViewModel>.IsProperty(propertyName, x => x.Vertex)) {
                RefreshRoofVertexSelectionBoundingRect();
                RefreshAllItemsBoundingRect();
            }
        }

        /// <summary>
        /// Walks the cache as a ring, pairing each entry with its predecessor, and looks for the
        /// pair whose RoofVertex values equal the new vertex's PreviousVertex and NextVertex.
        /// </summary>
        private void InsertRoofVertexToUi(RoofVertex vertex) {
            List<RoofVertexViewModel> llist = this.roofVertexViewModelsCache;
            // Starting with the last entry means i == 0 tests the wrap-around pair (last, first);
            // at i == Count the loop wraps back to llist[0].
            RoofVertexViewModel lastVertex = llist[llist.Count - 1];
            for (int i = 0; i <= llist.Count; i++) {
                RoofVertexViewModel thisVertex;
                if (i == llist.Count) thisVertex = llist[0]; else thisVertex = llist[i];

                if (vertex.PreviousVertex == lastVertex.RoofVertex &&
                    vertex.NextVertex == thisVertex.RoofVertex) {
                    LineSegment newSegment = new LineSegment(vertex.Vertex, false);
                    int newIdx = i;
                    // A match at i == 0 means the slot is between the last and first vertices. The
                    // model's first vertex goes to index 0 and the model's last vertex is
                    // appended. Example: cache A, B, C and new D with previous C and next A; if
                    // the model lists D last, newIdx is 3, giving A, B, C, D.
                    if (i == 0 && vertex != pvLayoutPlane.RoofVertices[0]) {
                        if (vertex == pvLayoutPlane.RoofVertices[pvLayoutPlane.RoofVertices.Count - 1])
                            newIdx = skyLinePathFigure.Segments.Count;
                        else {
                            // Any other vertex in that slot means the model's order and the cache
                            // disagree.
                            Logger.WriteLine("Logic error: No segment before index zero, but not index zero vertex!!");
                            throw new ApplicationException("Logic error: No segment before index zero, but not index zero vertex!!");
                        }
                    }
                    // Inserting into the segments and the cache at the same index keeps the two
                    // lists parallel.
                    skyLinePathFigure.Segments.Insert(newIdx, newSegment);
                    RoofVertexViewModel tmp = new RoofVertexViewModel(vertex, newSegment, i, this);
                    tmp.PropertyChanged += OnRfcItemsPropChanged;
                    roofVertexViewModelsCache.Insert(newIdx, tmp);

                    ContentControl c = solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.AddRoofVertex(tmp, this);
                    roofVertexViewModelsAndControlsDictionary.Add(tmp, c);
                    c.MouseLeftButtonDown += OnRoofVertexPreviewMouseLeftButtonDownMoveRoofVertex;
                    c.MouseLeftButtonUp += OnRoofVertexPreviewMouseLeftButtonUp;
                    UpdateBoundingRect(tmp.Vertex);

                    // Every entry after newIdx has shifted, so all numbers are reassigned. A new
                    // index-0 vertex also takes over the StartPoint handler here.
                    UpdateVertexNumbers();

                    return;
                }
                lastVertex = thisVertex;
            } // for
            // something's wrong!
            Logger.WriteLine("Logic error: Was told to add a roof vertex after a specified point, but that point never appears in the list of vertices.");
            // Reached only when no neighbouring pair matched the vertex's previous and next links.
            throw new ApplicationException("Logic error: Was told to add a roof vertex after a specified point, but that point never appears in the list of vertices.");
        }
        /// <summary>
        /// Triggered when a vertex is deleted.
        /// </summary>
        private void OnRoofVertexDeleted(RoofVertex vertex) {
            // Matches are gathered first and removed afterwards, because removing from roofVertexViewModelsCache
            // while enumerating it would throw.
            List<RoofVertexViewModel> rm = new List<RoofVertexViewModel>(1);
            foreach (RoofVertexViewModel i in roofVertexViewModelsCache)
                if (i.RoofVertex == vertex)
                    rm.Add(i);

            foreach (RoofVertexViewModel rvm in rm) {
                ContentControl c = roofVertexViewModelsAndControlsDictionary[rvm];
                // The model vertex drops its link to the view model being discarded.
                rvm.RoofVertex.ViewModel = null;
                solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.RemoveRoofVertex(c);
                roofVertexViewModelsCache.Remove(rvm);
                roofVertexViewModelsAndControlsDictionary.Remove(rvm);
                selectedRoofVertexViewModels.Remove(rvm); // this won't do anything if not present
                // Removing the segment lets the path join the neighbours on either side directly.
                skyLinePathFigure.Segments.Remove(rvm.LineSegment);
                rvm.PropertyChanged -= OnRfcItemsPropChanged;
                (rvm.RoofVertex.PreviousVertex.ViewModel as RoofVertexViewModel).UpdateAnnotations();
            }
            // If the first vertex was deleted, renumbering moves the StartPoint handler and
            // position to the new first vertex.
            UpdateVertexNumbers();
            RefreshRoofVertexSelectionBoundingRect();
            RefreshAllItemsBoundingRect();
        }

        /// <summary>
        /// VertexNumber is taken from cache position. The handler is detached from every segment
        /// and attached again only at index 0, so only one segment drives StartPoint. Example:
        /// after deleting A from A, B, C, vertex B becomes 0 and the figure starts at B.
        /// </summary>
        private void UpdateVertexNumbers() {
            List<RoofVertexViewModel> rvmcll = roofVertexViewModelsCache;
            for (int i = 0; i < rvmcll.Count; i++) {
                RoofVertexViewModel rvm = rvmcll[i];
                try {
                    rvm.LineSegment.Changed -= OnFirstSegmentChanged;
                } catch { /* do nothing */ }
                if (i == 0) {
                    rvm.LineSegment.Changed += OnFirstSegmentChanged;
                    skyLineGeometry.Figures[0].StartPoint = rvm.Vertex;
                }
                rvm.VertexNumber = i;
            }
        }

        /// <summary>
        /// Rebuilds the zone visuals from noModuleZoneViewModels after emptying both the editor
        /// content and the geometry dictionary.
        /// </summary>
        private void ResetNoModuleZones() {
            solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.ClearNoModuleZoneContents();
            noModuleZoneViewModelsGeometryDictionary.Clear();
            foreach (NoModuleZoneViewModel i in noModuleZoneViewModels)
                AddNoModuleZoneToUi(i);
        }

        /// <summary>
        /// A newly added shade is selected at once.
        /// </summary>
        private void OnSkyShadeAdded(PvSkylineShading shading) {
            PvSkylineShadingController psc = AddSkyshadeToUi(shading);
            this.SelectedSkyShade = psc;
        }

        /// <summary>
        /// Wraps the shading in a new controller, registers its control, hooks the press and
        /// release handlers and widens the bounding rect to include its location.
        /// </summary>
        private PvSkylineShadingController AddSkyshadeToUi(PvSkylineShading shading) {
            PvSkylineShadingController psc = new PvSkylineShadingController(shading);
            ContentControl c = solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.AddSkylineShade(psc);
            skyLineShadingAndControlsDictionary.Add(psc, c);
            c.MouseLeftButtonDown += PreviewTextBlock_PreviewMouseDown;
            c.MouseLeftButtonUp += PreviewTextBlock_PreviewMouseUp;
            UpdateBoundingRect(psc.Location);
            return psc;
        }

        private void OnSkyShadeRemoved(PvSkylineShading shading) {
            RemoveSkyshadeUi(shading);
        }

        /// <summary>
        /// The selection is cleared first when it points at the shading being removed.
        /// </summary>
        private void RemoveSkyshadeUi(PvSkylineShading shading) {
            if (this.SelectedSkyShade != null && this.SelectedSkyShade.PvSkylineShading == shading)
                this.SelectedSkyShade = null;

            // Matches are gathered first, because removing keys while enumerating the dictionary
            // would throw.
            List<PvSkylineShadingController> rm = new List<PvSkylineShadingController>(1);
            foreach (PvSkylineShadingController i in skyLineShadingAndControlsDictionary.Keys)
                if (i.PvSkylineShading == shading)
                    rm.Add(i);

            foreach (PvSkylineShadingController i in rm) {
                ContentControl c = skyLineShadingAndControlsDictionary[i];
                solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.RemoveSkyShade(c);
                skyLineShadingAndControlsDictionary.Remove(i);
            } // foreach PvSkylineShading
            RefreshAllItemsBoundingRect();
        }


        /// <summary>
        /// Clamps the delta so the shade stays within 0 to Size.X horizontally and 0 to Size.Z
        /// vertically; Location.Y runs along the plane's Z. Example: Location.X 2, Size.X 10, dx −5
        /// gives max(−2, −5) = −2 and then min(8, −2) = −2, so it lands at X 0. The clamped values
        /// return through ref.
        /// </summary>
        private void DragSkyShade(ref double dx, ref double dy) {
            smallShotAvailable = true;
            PvLayoutPlane ml = selectedSkylineShadingController.PvSkylineShading.PvLayoutPlane;
            dx = Math.Max(-selectedSkylineShadingController.PvSkylineShading.Location.X, dx);
            dx = Math.Min(ml.Size.X - selectedSkylineShadingController.PvSkylineShading.Location.X, dx);
            dy = Math.Max(-selectedSkylineShadingController.PvSkylineShading.Location.Y, dy);
            dy = Math.Min(ml.Size.Z - selectedSkylineShadingController.PvSkylineShading.Location.Y, dy);
            // Only the UI transform moves during the drag; the model location is unchanged until
            // EndDragSkyShade.
            selectedSkylineShadingController.UiTransform.TranslateXZRelativeToOrigin(selectedSkylineShadingController.PvSkylineShading.Location.X + dx, selectedSkylineShadingController.PvSkylineShading.Location.Y + dy);
        }

        /// <summary>
        /// Commits the dragged position by reading it back from the transform and passing X and Z
        /// to MoveSkyShadeCommand as a 2D point.
        /// </summary>
        private void EndDragSkyShade() {
            Point3D l = selectedSkylineShadingController.UiTransform.PosRelativeToOrigin;
            MoveSkyShadeCommand.Execute(new Point(l.X, l.Z));
        }

        /// <summary>
        /// Starts a possible module drag. It records the click point in both GUI and layout-plane
        /// coordinates, plus the modifier keys, for the matching button-up.
        /// </summary>
        private void OnModuleLeftButtonDown(object source, MouseButtonEventArgs e) {
            solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.DrawChipPosition = false;
            ContentControl c = (ContentControl)source;
            // Capture keeps the button-up on this control even if the pointer leaves it.
            Mouse.Capture(c);

            e.Handled = true;
            isMouseDown = true;
            isDragging = false;

            lastMousePowerPositionDelektedFromControllerClass.PointOnGui = e.GetPosition(solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor);
            lastMousePowerPositionDelektedFromControllerClass.PointOnLayoutPlane = solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.PointToLayoutPlane(lastMousePowerPositionDelektedFromControllerClass.PointOnGui);

            keyboardModifierKeys = Keyboard.Modifiers;
            PvModuleViewModel sender = PvModuleFromElement(c);
            moduleUnderMouse = sender;
            // With Ctrl, all selection work waits for button-up, and the early return skips
            // setting dragStartBounds.
            if ((keyboardModifierKeys & ModifierKeys.Control) == ModifierKeys.Control) {
                startingController = sender;
                lastMousePowerPosition1 = lastMousePowerPositionDelektedFromControllerClass.Clone();
                return;
            } else if (sender != null && selectedPvModuleViewModels.Contains(sender)) {
                previousController = sender;
                lastMousePowerPosition1 = lastMousePowerPositionDelektedFromControllerClass.Clone();
            } else if (lastMousePowerPosition1 != null && (keyboardModifierKeys & ModifierKeys.Shift) == ModifierKeys.Shift) {
                Rect rfm = new Rect(lastMousePowerPosition1.PointOnLayoutPlane, lastMousePowerPositionDelektedFromControllerClass.PointOnLayoutPlane);
                SelectModulesInside(rfm);
                lastMousePowerPosition1 = lastMousePowerPositionDelektedFromControllerClass.Clone();
            } else { // simple click on this!
                    SelectModule(sender, false);
                    lastMousePowerPosition1 = lastMousePowerPositionDelektedFromControllerClass.Clone();
            }
            // The selection bounds at the start of the drag are kept for later use.
            dragStartBounds = ModuleSelectionBoundingRect;
        }

        /// <summary>
        /// Restores chip drawing, releases capture and clears snap guides, then settles the
        /// selection according to which branch the press took.
        /// </summary>
        private void OnModuleLeftButtonUp(object source, MouseButtonEventArgs e) {
            solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.DrawChipPosition = true;
            e.Handled = true;
            isMouseDown = false;
            Mouse.Capture(null);

            SnapHorizontal = -1;
            SnapVertical = -1;
            solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.RefreshSnapGuideAdnorners();

            ContentControl c = (ContentControl)source;
            PvModuleViewModel sender = PvModuleFromElement(c);

            // For a press on a selected module, the anchor is kept only if that module is still
            // selected, and SelectModule then receives whether a drag happened.
            if (previousController != null) {
                if (selectedPvModuleViewModels.Contains(previousController))
                    lastMousePowerPosition1 = lastMousePowerPositionDelektedFromControllerClass.Clone();
                else
                    lastMousePowerPosition1 = null;
                SelectModule(sender, isDragging);
                previousController = null;
            } else if ((keyboardModifierKeys & ModifierKeys.Control) == ModifierKeys.Control) {
                if (selectedPvModuleViewModels.Contains(sender)) {
                    if (!isDragging)
                        DeselectModule(sender);
                }
                else {
                    SelectModule(sender, true);
                    lastMousePowerPosition1.PointOnGui = e.GetPosition(solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor);
                    lastMousePowerPosition1.PointOnLayoutPlane = solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.PointToLayoutPlane(lastMousePowerPosition1.PointOnGui);
                }
            } else if ((keyboardModifierKeys & ModifierKeys.Shift) == ModifierKeys.Shift) {
                lastMousePowerPosition1.PointOnGui = e.GetPosition(solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor);
                lastMousePowerPosition1.PointOnLayoutPlane = solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.PointToLayoutPlane(lastMousePowerPosition1.PointOnGui);
            }

            // Clearing the saved modifiers keeps them from affecting the next press.
            keyboardModifierKeys = ModifierKeys.None;

            // A drag is committed only on release.
            if (isDragging)
                MoveModules();
            // Clearing the reference after Dispose means it is disposed once.
            if (this.testSuspender != null) {
                testSuspender.Dispose();
                testSuspender = null;
            }
        }

        private void OnModuleMouseEnter(object source, MouseEventArgs e) {
            ContentControl c = (ContentControl)source;
            PvModuleViewModel sender = PvModuleFromElement(c);
            ActivePvModuleMouseOver = sender;
        }

        private void OnModuleMouseLeave(object source, MouseEventArgs e) {
            ContentControl c = (ContentControl)source;
            PvModuleViewModel sender = PvModuleFromElement(c);
            // Cleared only if this module is still the active one, so an enter event on a
            // neighbour that arrived first is not erased.
            if (ActivePvModuleMouseOver == sender)
                ActivePvModuleMouseOver = null;
        }

        

        /// <summary>
        /// A press on empty editor space clears every kind of selection and the snap guides, then
        /// starts a rubber-band adorner at the click point.
        /// </summary>
        private void OnEditorLeftButtonDown(object source, MouseButtonEventArgs e) {
            this.SnapHorizontal = -1;
            this.SnapVertical = -1;
            ClearSelectedModules(true);
            ClearSelectedRoofVertices();
            ClearSelectedNoModuleZones();
            SelectedSkyShade = null;
            PvLayoutPlaneEditor le = (PvLayoutPlaneEditor)source;
            le.RefreshSnapGuideAdnorners();

            Mouse.Capture(le);
            AdornerLayer l = AdornerLayer.GetAdornerLayer(le);
            // Any previous adorner is removed first, so only one stays on the layer.
            if (makeSelectionAdorner != null)
                l.Remove(makeSelectionAdorner);
            makeSelectionAdorner = new MakeSelectionAdorner(le, e.GetPosition(le));
            l.Add(makeSelectionAdorner);
        }

        /// <summary>
        /// Unions the bounding rects of every module across all inverters, with the first module
        /// seeding the box.
        /// </summary>
        private void CheckModulesInsideLayoutPlane() {
            Rect box = new Rect();

            for (int ii = 0; ii < parentMountingModelController_.ParentScenarioController.Scenario.PvInverters.Count; ii++) {
                List<PvModule> mods = parentMountingModelController_.ParentScenarioController.Scenario.PvInverters[ii].GetPvModules();

                for (int jj = 0; jj < mods.Count; jj++) {
                    Rect mod = mods[jj].GetBoundingRect();

                    if (ii == 0 && jj == 0)
                        box = mod;
                    else
                        box.Union(mod);
                }
            }

            // If the union goes outside 0 to LayoutPlaneLength.X or 0 to LayoutPlaneLength.Z, for
            // example with box X at −0.5, the last command is undone.
            if (box.X < 0 || box.Y < 0 || box.X + box.Width > parentMountingModelController_.ParentScenarioController.MountingModelController.LayoutPlaneLength.X || box.Y + box.Height > parentMountingModelController_.ParentScenarioController.MountingModelController.LayoutPlaneLength.Z) {

                MessageBox.Show(Locale.LoadString("PvLayoutPlaneController_PerformMove_Outside"), Locale.LoadString("PvLayoutPlaneController_PerformMove_Outside_Title"), MessageBox.MessageBoxIcon.Error);
                DoCommand.UndoLastCommand();
                // Clearing the redo stack keeps the undone move from being redone.
                DoCommand.ClearRedoStack();
            }
        }

        #endregion
    }
}

/*
 * Finishes a drag or click on the layout plane editor that began with a selection adorner, then
 * acts according to the active tool. With the no-module-zone tool it adds an ellipse or rectangle
 * zone centred on the pointer. With the module tool it adds one module or a grid of modules to the
 * selected string. Otherwise it selects the modules whose bounds meet the drag box. Every module
 * position must lie fully inside LayoutPlaneGeometry and stay clear of no-module zones and roof
 * margin setbacks. All model changes go through DoCommand as command objects.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using ManagedCore;
using ManagedGui.ViewModels.Inverters;
using MessageBox = System.Windows.MessageBox;

namespace ManagedGui
{
    public partial class PvLayoutPlaneController : PropertyChangeNotifier<PvLayoutPlaneController>
    {
        private void PvLayoutPlaneEditorOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Both snap values are reset to -1 before the adorner check, so the snap state is
            // cleared even when no drag is in progress.
            SnapHorizontal = -1;
            SnapVertical = -1;
            // makeSelectionAdorner is the shared drag state set outside this method; without it
            // there is no start or end point, so nothing else runs.
            if (makeSelectionAdorner == null) return;
            makeSelectionAdorner.PreviewModules.Clear();

            var editor = (PvLayoutPlaneEditor)sender;
            // The guides are redrawn after the reset above and the preview modules are cleared, so
            // stale guides and previews disappear before the adorner is removed.
            editor.RefreshSnapGuideAdnorners();
            // Passing null to Mouse.Capture releases any capture held during the drag.
            Mouse.Capture(null);

            var layer = AdornerLayer.GetAdornerLayer(editor);
            layer.Remove(makeSelectionAdorner);

            if (addNoModuleZoneToolBtnActive)
            {
                e.Handled = true;
                // The pointer position is converted from editor coordinates into layout plane
                // coordinates, so the zone is placed in the same space the model uses.
                var pt = solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.PointToLayoutPlane(e.GetPosition(solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor));
                switch (parentMountingModelController_.ParentScenarioController.NoModuleZoneType)
                {
                    // For Path no zone is created here, but the button toggle and early return
                    // below still run.
                    case NoModuleZoneType.Path:
                        break;
                    case NoModuleZoneType.Ellipse:
                        {
                            var w = parentMountingModelController_.ParentScenarioController.NoModuleZoneWidth;
                            var h = parentMountingModelController_.ParentScenarioController.NoModuleZoneHeight;
                            // The ellipse is centred on the pointer with radii of half the
                            // configured width and height, so its bounding box is exactly w by h.
                            var geometry = new EllipseGeometry(pt, w / 2, h / 2);
                            var newNoModuleZone = new EllipseNoModuleZone(geometry);
                            DoCommand.Invoke(new AddNoModuleZoneCommand(new List<NoModuleZone> { newNoModuleZone }, parentMountingModelController_.ParentScenarioController.Scenario));
                            break;
                        }
                    case NoModuleZoneType.Rectangle:
                        {
                            var w = parentMountingModelController_.ParentScenarioController.NoModuleZoneWidth;
                            var h = parentMountingModelController_.ParentScenarioController.NoModuleZoneHeight;
                            // The rectangle is centred on the pointer; for example, pt (5, 3) with
                            // w 2 and h 1 gives a rect from (4, 2.5) of size 2 by 1.
                            var geometry = new RectangleGeometry(new Rect(new Point(pt.X - w / 2, pt.Y - h / 2), new Size(w, h)));
                            var newNoModuleZone = new RectangleNoModuleZone(geometry);
                            DoCommand.Invoke(new AddNoModuleZoneCommand(new List<NoModuleZone> { newNoModuleZone }, parentMountingModelController_.ParentScenarioController.Scenario));
                            break;
                        }
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                ToggleNoModuleZonesBtn();
                // Returning here keeps a zone placement from also being treated as a drag
                // selection.
                return;
            }

            // Clip the visible part of the drag selection to be only in the layout area.
            var bounds = new Rect(editor.PointToLayoutPlane(makeSelectionAdorner.StartPt), editor.PointToLayoutPlane(makeSelectionAdorner.EndPt));
            // The layout plane size uses X as the horizontal extent and Z as the vertical extent,
            // with the origin at (0, 0).
            var modulearea = new Rect(0, 0, parentMountingModelController_.LayoutPlaneSize.X, parentMountingModelController_.LayoutPlaneSize.Z);
            // Intersect changes bounds in place; with a 10 by 5 plane, a drag from (-2, 1) to (3,
            // 4) becomes (0, 1) to (3, 4). If there is no overlap at all, bounds becomes
            // Rect.Empty, which sends control to the selection branch.
            bounds.Intersect(modulearea);

            if (addModuleToolBtnActive && !bounds.IsEmpty)
            {
                var module = parentMountingModelController_.ParentScenarioController.Module;
                // Portrait places ModuleWidth horizontally and ModuleLength vertically; landscape
                // swaps them. The left/top/right/bottom calculations below follow the same rule.
                var modulesize = parentMountingModelController_.ParentScenarioController.PvModuleOrientation == PvModule.PvModuleOrientation.Portrait ?
                    new Size(module.ModuleWidth, module.ModuleLength) : new Size(module.ModuleLength, module.ModuleWidth);

                var viewmodel = parentMountingModelController_.ParentScenarioController.SelectedTreeNode as PvStringViewModel;
                // Modules can only be added to a string, so if the selected tree node is not a
                // PvStringViewModel, nothing is placed.
                if (viewmodel == null) return;
                var pvstring = viewmodel.PvString;
                var scenario = parentMountingModelController_.ParentScenarioController.Scenario;

                // A box no larger than one module plus 0.4 in each direction counts as a click.
                // For example, a 1 by 1.7 portrait module accepts a box up to 1.4 by 2.1, and that
                // adds one module centred in the box.
                if (bounds.Size.Width <= modulesize.Width+0.4 && bounds.Size.Height <= modulesize.Height+0.4)
                {
                    // User clicked just this editor? Add a pv module where they clicked.

                    var newmodpt = new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
                    // The candidate footprint is a module-sized rectangle centred on newmodpt,
                    // used only for the containment tests below.
                    double left, top, right, bottom;
                    if (parentMountingModelController_.ParentScenarioController.PvModuleOrientation == PvModule.PvModuleOrientation.Portrait)
                    {
                        left = newmodpt.X - module.ModuleWidth / 2;
                        top = newmodpt.Y - module.ModuleLength / 2;
                        right = left + module.ModuleWidth;
                        bottom = top + module.ModuleLength;
                    }
                    else
                    {
                        left = newmodpt.X - module.ModuleLength / 2;
                        top = newmodpt.Y - module.ModuleWidth / 2;
                        right = left + module.ModuleLength;
                        bottom = top + module.ModuleWidth;
                    }
                    var testGeometry = new RectangleGeometry(new Rect(new Point(left, top), new Point(right, bottom)));
                    // FillContainsWithDetail describes how the layout plane relates to the
                    // candidate. Only FullyContains, where the candidate lies wholly inside the
                    // plane within a 0.0001 absolute tolerance, allows placement; partial overlap
                    // or lying outside does nothing.
                    switch (LayoutPlaneGeometry.FillContainsWithDetail(testGeometry, 0.0001, ToleranceType.Absolute))
                    {
                        case IntersectionDetail.NotCalculated:
                        case IntersectionDetail.Empty:
                        case IntersectionDetail.FullyInside:
                        case IntersectionDetail.Intersects:
                            break;
                        case IntersectionDetail.FullyContains:
                            {
                                var isNoModuleZone = false;
                                // Only geometry-based zones are tested. FullyInside, FullyContains
                                // and Intersects all mean the zone and the module footprint share
                                // area, so any of them blocks the module.
                                foreach (var nmz in noModuleZoneViewModels.Where(nmz => nmz is GeometryNoModuleZoneViewModel))
                                {
                                    switch ((nmz as GeometryNoModuleZoneViewModel)?.Geometry.FillContainsWithDetail(testGeometry, 0.0001, ToleranceType.Absolute))
                                    {
                                        case IntersectionDetail.NotCalculated:
                                        case IntersectionDetail.Empty:
                                            break;
                                        case IntersectionDetail.FullyInside:
                                        case IntersectionDetail.FullyContains:
                                        case IntersectionDetail.Intersects:
                                            isNoModuleZone = true;
                                            break;
                                        default:
                                            throw new ArgumentOutOfRangeException();
                                    }

                                    // Stops scanning zones at the first conflict.
                                    if (isNoModuleZone) break;
                                }

                                if (!isNoModuleZone)
                                {
                                    // Roof margin setback areas are only checked when no zone has
                                    // already blocked the module. Any overlap with one is treated
                                    // the same as a no-module zone.
                                    foreach (RoofVertexViewModel roofVertexViewModel in roofVertexViewModelsCache)
                                    {
                                        PathGeometry geometry = roofVertexViewModel.MarginSetbackGeometry;
                                        switch (geometry.FillContainsWithDetail(testGeometry, 0.0001, ToleranceType.Absolute))
                                        {
                                            case IntersectionDetail.FullyInside:
                                            case IntersectionDetail.FullyContains:
                                            case IntersectionDetail.Intersects:
                                                isNoModuleZone = true;
                                                break;
                                            case IntersectionDetail.NotCalculated:
                                            case IntersectionDetail.Empty:
                                                break;
                                            default:
                                                throw new ArgumentOutOfRangeException();
                                        }


                                        if (isNoModuleZone)
                                        {
                                            break;
                                        }
                                    }
                                }

                                // This break leaves the switch, so a blocked click adds no module
                                // and raises no notification.
                                if (isNoModuleZone) break;
                                var pvmodulenew = new PvModule(scenario, pvstring, scenario.ModuleDefinition, newmodpt, parentMountingModelController_.ParentScenarioController.PvModuleOrientation, parentMountingModelController_.SelectedLayoutPlane);
                                // The single module goes into a one-element list, so it is added
                                // through the same command used for grid placement.
                                DoCommand.Invoke(new AddPvModuleToModelCommand(new List<PvModule> { pvmodulenew }, scenario));
                                OnModulesAdded();
                                break;
                            }
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
                else
                {
                    // This is the case where the user selected a multi-module area. We try to create modules
                    // the whole way across in this area. 
                    // Note, this case can add extra modules to the selection box and thus differ from the highlighted area.

                    var width = bounds.Width;
                    var height = bounds.Height;

                    // The count is how many module-plus-spacing steps fit, truncated. For example,
                    // width 5 with module width 1 and spacing 0.02 gives (int)(5 / 1.02) = 4
                    // columns; height 2 with 1.7 plus 0.02 gives 1 row.
                    var fit = (int)(width / (modulesize.Width + parentMountingModelController_.ParentScenarioController.HorizontalSpacing));
                    var ch = (int)(height / (modulesize.Height + parentMountingModelController_.ParentScenarioController.VerticalSpacing));

                    // At least one row and one column are always tried, even when the box is
                    // narrower than a module plus spacing in one direction. This is why the grid
                    // can extend past the highlighted area.
                    ch = Math.Max(1, ch);
                    fit = Math.Max(1, fit);
                    var deltasize = new Size(modulesize.Width + parentMountingModelController_.ParentScenarioController.HorizontalSpacing,
                        modulesize.Height + parentMountingModelController_.ParentScenarioController.VerticalSpacing);
                    var pvmodulenews = new List<PvModule>();
                    for (int i = 0; i < fit; i++)
                    {
                        for (int j = 0; j < ch; j++)
                        {
                            // The centres start half a module in from the box's top-left corner
                            // and advance one module plus spacing per step. For example, with
                            // bounds.X 0 and step 1.02, column centres fall at 0.5, 1.52, 2.54 and
                            // 3.56.
                            var newmodpt = new Point(bounds.X + i * deltasize.Width + 0.5 * modulesize.Width,
                                bounds.Y + j * deltasize.Height + 0.5 * modulesize.Height);
                            double left, top, right, bottom;
                            if (parentMountingModelController_.ParentScenarioController.PvModuleOrientation == PvModule.PvModuleOrientation.Portrait)
                            {
                                left = newmodpt.X - module.ModuleWidth / 2;
                                top = newmodpt.Y - module.ModuleLength / 2;
                                right = left + module.ModuleWidth;
                                bottom = top + module.ModuleLength;
                            }
                            else
                            {
                                left = newmodpt.X - module.ModuleLength / 2;
                                top = newmodpt.Y - module.ModuleWidth / 2;
                                right = left + module.ModuleLength;
                                bottom = top + module.ModuleWidth;
                            }
                            var testGeometry = new RectangleGeometry(new Rect(new Point(left, top), new Point(right, bottom)));
                            // Each grid cell passes the same three tests as a single click. A
                            // rejected cell is skipped silently, and the rest of the grid is still
                            // filled.
                            switch (LayoutPlaneGeometry.FillContainsWithDetail(testGeometry, 0.0001, ToleranceType.Absolute))
                            {
                                case IntersectionDetail.NotCalculated:
                                case IntersectionDetail.Empty:
                                case IntersectionDetail.FullyInside:
                                case IntersectionDetail.Intersects:
                                    break;
                                case IntersectionDetail.FullyContains:
                                    var isNoModuleZone = false;
                                    foreach (var nmz in noModuleZoneViewModels.Where(nmz => nmz is GeometryNoModuleZoneViewModel))
                                    {
                                        switch ((nmz as GeometryNoModuleZoneViewModel)?.Geometry.FillContainsWithDetail(testGeometry, 0.0001, ToleranceType.Absolute))
                                        {
                                            case IntersectionDetail.NotCalculated:
                                            case IntersectionDetail.Empty:
                                                break;
                                            case IntersectionDetail.FullyInside:
                                            case IntersectionDetail.FullyContains:
                                            case IntersectionDetail.Intersects:
                                                isNoModuleZone = true;
                                                break;
                                            default:
                                                throw new ArgumentOutOfRangeException();
                                        }

                                        if (isNoModuleZone) break;
                                    }

                                    if (!isNoModuleZone)
                                    {
                                        foreach (RoofVertexViewModel roofVertexViewModel in roofVertexViewModelsCache)
                                        {
                                            PathGeometry geometry = roofVertexViewModel.MarginSetbackGeometry;
                                            switch (geometry.FillContainsWithDetail(testGeometry, 0.0001, ToleranceType.Absolute))
                                            {
                                                case IntersectionDetail.FullyInside:
                                                case IntersectionDetail.FullyContains:
                                                case IntersectionDetail.Intersects:
                                                    isNoModuleZone = true;
                                                    break;
                                                case IntersectionDetail.NotCalculated:
                                                case IntersectionDetail.Empty:
                                                    break;
                                                default:
                                                    throw new ArgumentOutOfRangeException();
                                            }

                                            if (isNoModuleZone)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    // Accepted modules are only collected here; none enter the
                                    // model until the loops finish.
                                    if (!isNoModuleZone)
                                    {
                                        var pvmodulenew = new PvModule(scenario, pvstring, scenario.ModuleDefinition, newmodpt, parentMountingModelController_.ParentScenarioController.PvModuleOrientation, parentMountingModelController_.SelectedLayoutPlane);
                                        pvmodulenews.Add(pvmodulenew);
                                    }

                                    break;
                                default:
                                    throw new ArgumentOutOfRangeException();
                            }

                        }
                    }
                    // All grid modules are added as one command, so they go in together. The list
                    // may be empty if every cell was rejected.
                    DoCommand.Invoke(new AddPvModuleToModelCommand(pvmodulenews, scenario));
                    OnModulesAdded();
                }

                // The module tool button is toggled after any click or grid attempt with a string
                // selected, whether or not a module was actually added.
                ToggleModuleToolBtn();

            }
            else
            {
                // We're just selecting things in the drag box.
                foreach (var model in pvModuleControllersAndPowerPositionControlsDictionary.Keys)
                {
                    // This branch runs when the module tool is off or the clipped box is empty. An
                    // empty Rect intersects nothing, so a drag entirely outside the plane selects
                    // no modules.
                    if (bounds.IntersectsWith(model.PvModule.GetBoundingRect()))
                    {
                        SelectModule(model, true);
                    }
                }
            }

            // Clearing the adorner makes a later call return early until a new drag creates
            // another one.
            makeSelectionAdorner = null;
        }
    }
}

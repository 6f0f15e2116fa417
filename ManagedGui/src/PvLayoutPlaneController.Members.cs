using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using ManagedCore;
using ManagedGui.ViewModels.Inverters;

namespace ManagedGui
{
    /// <summary>
    /// Members the other pieces of the layout-plane controller call but none of them defines,
    /// worked out from their callers.
    /// </summary>
    public partial class PvLayoutPlaneController
    {
        /// <summary>
        /// Moves the selected modules by the offset as one undoable command (the selection's
        /// bounding rect was set to a new place).
        /// </summary>
        void OffsetSelectedModules(double offsetX, double offsetY, bool snap)
        {
            if ((offsetX == 0 && offsetY == 0) || selectedPvModuleViewModels.Count == 0)
                return;
            if (snap)
                SnapSelection(ref offsetX, ref offsetY, true);
            List<PvModule> modules = selectedPvModuleViewModels.Select(vm => vm.PvModule).ToList();
            List<Point> locations = modules.Select(m => new Point(m.CenterPosition.X + offsetX, m.CenterPosition.Y + offsetY)).ToList();
            DoCommand.Invoke(new MovePvModulesCommand(modules, locations, parentMountingModelController_.ParentScenarioController.Scenario,
                MovePvModulesCommand.MovePvModuleCommandType.Move));
        }

        /// <summary>
        /// Puts the 3D models of the selected modules back at the modules' positions (after a drag
        /// preview or a move).
        /// </summary>
        void UpdatePvModulePreviewLocations()
        {
            foreach (PvModuleViewModel vm in selectedPvModuleViewModels)
                vm.UiTransform.TranslateXZRelativeToOrigin(vm.CenterPosition.X, vm.CenterPosition.Y);
        }

        /// <summary>
        /// Brings the 3D models of all modules on the plane in line with their orientation and
        /// position.
        /// </summary>
        void RefreshPvModulePreviews()
        {
            foreach (PvModuleViewModel vm in PvModuleControllersInPlane)
            {
                vm.UiTransform.SetOrientation(vm.Orientation);
                vm.UiTransform.TranslateXZRelativeToOrigin(vm.CenterPosition.X, vm.CenterPosition.Y);
            }
        }

        /// <summary>
        /// After a placement the modules added to the string being filled (the selected tree node)
        /// are highlighted like the ones it had, as selecting the string does.
        /// </summary>
        void OnModulesAdded()
        {
            HighlightModulesInString(((PvStringViewModel)parentMountingModelController_.ParentScenarioController.SelectedTreeNode).PvString);
        }

        /// <summary>
        /// Moves the selected roof corners by the offset as one undoable command.
        /// </summary>
        void OffsetSelectedRoofVertices(double offsetX, double offsetY)
        {
            if ((offsetX == 0 && offsetY == 0) || selectedRoofVertexViewModels.Count == 0)
                return;
            List<RoofVertex> vertices = selectedRoofVertexViewModels.Select(vm => vm.RoofVertex).ToList();
            List<Point> locations = vertices.Select(v => new Point(v.Vertex.X + offsetX, v.Vertex.Y + offsetY)).ToList();
            DoCommand.Invoke(new MoveRoofVerticesCommand(vertices, locations, parentMountingModelController_.ParentScenarioController.Scenario));
        }

        /// <summary>
        /// Moves the selected no-module zones by the offset as one undoable command.
        /// </summary>
        void OffsetSelectedNoModuleZones(double offsetX, double offsetY)
        {
            if ((offsetX == 0 && offsetY == 0) || selectedNoModuleZoneViewModels.Count == 0)
                return;
            List<NoModuleZone> zones = selectedNoModuleZoneViewModels.Select(vm => vm.NoModuleZone).ToList();
            List<Point> locations = zones.Select(z => new Point(z.Center.X + offsetX, z.Center.Y + offsetY)).ToList();
            DoCommand.Invoke(new MoveNoModuleZoneCommand(zones, locations, parentMountingModelController_.ParentScenarioController.Scenario));
        }

        /// <summary>
        /// Drops the drag preview shift of the selected zones, so they are drawn where they are.
        /// </summary>
        void UpdateNoModuleZoneSelectedPath()
        {
            foreach (NoModuleZoneViewModel vm in selectedNoModuleZoneViewModels)
                vm.ShiftAmount = new Point(0, 0);
        }

        /// <summary>
        /// Moves the 3D model of the selected sky shade by the offset (the drag preview, which
        /// EndDragSkyShade commits when the drag ends).
        /// </summary>
        void OffsetAllSkyShade(double offsetX, double offsetY)
        {
            if (selectedSkylineShadingController == null)
                return;
            smallShotAvailable = true;
            var pos = selectedSkylineShadingController.UiTransform.PosRelativeToOrigin;
            selectedSkylineShadingController.UiTransform.TranslateXZRelativeToOrigin(pos.X + offsetX, pos.Z + offsetY);
        }

        /// <summary>
        /// Brings the sky shade controls to the front in the editor, the selected one on top.
        /// </summary>
        void UpdateSkyShadeEditor()
        {
            if (solarFactsViewBeingHostedInLayoutPlane == null || selectedSkylineShadingController == null
                || !skyLineShadingAndControlsDictionary.ContainsKey(selectedSkylineShadingController))
                return;
            solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.BringToTopOfZOrder(
                skyLineShadingAndControlsDictionary[selectedSkylineShadingController]);
        }

        void NotifySelectedSkyShadeViewModelsChanged()
        {
            Notify(vm => vm.SkyShadeSelectedLocation);
        }

        /// <summary>
        /// Hit-test filter of UpdateNoModuleZoneOverlap: collects into previousSelectionForCache the
        /// modules whose rect the zone geometry (byLineGeometry) touches.
        /// </summary>
        private HitTestFilterBehavior ZoneContainsModuleHitTestFilter(DependencyObject depObj)
        {
            var control = depObj as System.Windows.Controls.ContentControl;
            if (control == null)
                return HitTestFilterBehavior.Continue;
            var module = control.DataContext as PvModuleViewModel;
            if (module != null && byLineGeometry != null)
            {
                switch (byLineGeometry.FillContainsWithDetail(new RectangleGeometry(module.PvModule.GetBoundingRect()), 0.0001, ToleranceType.Absolute))
                {
                    case IntersectionDetail.FullyInside:
                    case IntersectionDetail.FullyContains:
                    case IntersectionDetail.Intersects:
                        if (!previousSelectionForCache.Contains(module))
                            previousSelectionForCache.Add(module);
                        break;
                }
            }
            return HitTestFilterBehavior.ContinueSkipChildren;
        }

        private static HitTestResultBehavior ZoneContainsModuleHitTestResult(HitTestResult result)
        {
            return HitTestResultBehavior.Continue;
        }

        /// <summary>
        /// The roof outline changed: the path figure is redrawn and the plane's bounds join the
        /// overall bounding rect.
        /// </summary>
        void RecalculateHitTestCompositeGeometry()
        {
            skyLinePathFigure.InvalidateProperty(PathFigure.SegmentsProperty);
            UpdateBoundingRect(skyLineGeometry.Bounds);
        }

        /// <summary>
        /// The setback strips along the roof edges changed: every module's overlap with them is
        /// evaluated again.
        /// </summary>
        void UpdateMarginSetbackGeometry()
        {
            foreach (PvModuleViewModel module in PvModuleControllersInPlane.ToList())
                UpdateModuleOverlap(module);
        }
    }
}

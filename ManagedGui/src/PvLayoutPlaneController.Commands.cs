/*
 * Keeps one layout plane's view state in step with the scenario simulator and routes its edit
 * actions through undoable command objects. When the simulator reports new results, the handler
 * turns the plane's insolation bitmap into a stretched image brush and builds a TSRF-to-color
 * legend from the same bitmap data. A bounding rectangle covering modules, skyline shadings,
 * no-module zones and the plane outline is kept in AllItemsBoundingRect, either grown piece by
 * piece or rebuilt in full. Sky-shade moves, adds and deletes, and deletion of the current
 * selection, are each passed to DoCommand.Invoke together with the parent scenario.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ManagedCore;
using ManagedGui.MvvmFoundation;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace ManagedGui
{
    public partial class PvLayoutPlaneController : PropertyChangeNotifier<PvLayoutPlaneController>
    {
        [Flags]
        private enum LayoutActions
        {
            Default = 0
        }

        void ScenarioSimulator_ResultsStateChange(ManagedCore.ScenarioSimulator.ResultsStateChangeEventArgs e)
        {
            // If the plane does not process an insolation map, the brush, the busy flag and the
            // legend are all cleared, so the view shows no map at all.
            if (!this.pvLayoutPlane.ProcessInsolMap)
            {
                InsolationColorMapBrush = null;
                CurrentlyProcessingInsolationColorMap = false;
                TsrfColorLegend = null;
                return;
            }

            // While the map is still processing, the old brush and legend are dropped and the busy
            // flag is raised; any other status falls through to building the finished map.
            if (e.InsolationColorMapStatus == ManagedCore.ScenarioSimulator.Status.Processing)
            {
                InsolationColorMapBrush = null;
                CurrentlyProcessingInsolationColorMap = true;
                TsrfColorLegend = null;
                return;
            }
            else
            {
                CurrentlyProcessingInsolationColorMap = false;

                // The event args hold a bitmap entry for each plane, and this plane is used as the
                // lookup key.
                ManagedCore.PvLayoutPlane.InsolMapBmpInfo insolBmp = e.LayoutPlaneInsolMap[this.pvLayoutPlane];

                ImageBrush newInsolBrush = new ImageBrush();
                // The bitmap is built at 96 DPI with no palette, from the raw pixel bytes and the
                // stride stored with them.
                BitmapSource bmpSource = BitmapSource.Create(insolBmp.mSize.Width, insolBmp.mSize.Height, 96, 96, insolBmp.mPixelFormat, null, insolBmp.mBits, insolBmp.mRawStride);
                newInsolBrush.ImageSource = bmpSource;
                // Fill stretches the image to the painted area and ignores its aspect ratio.
                newInsolBrush.Stretch = Stretch.Fill;
                InsolationColorMapBrush = newInsolBrush;

                //// Generate the color legend
                Dictionary<float, Color> tmpColorLegend = new Dictionary<float, Color>();
                float tsrfStart, tsrfEnd;
                // The range comes back in percent of the unshaded insolation, which is why both
                // ends are later multiplied by x / 100.
                this.pvLayoutPlane.ComputeMinMaxTsrf(insolBmp, out tsrfStart, out tsrfEnd);

                double minColorInsol_Wh_m2, maxColorInsol_Wh_m2;
                // A zero-width TSRF range gives a zero color range as well.
                if (tsrfStart == tsrfEnd)
                {
                    minColorInsol_Wh_m2 = 0;
                    maxColorInsol_Wh_m2 = 0;
                }
                else
                {
                    // For example, with tsrfStart 60 and mTotalUnshadedInsol 1000, the low end is
                    // the smaller of mMinInsol and 600.
                    minColorInsol_Wh_m2 = Math.Min(insolBmp.mMinInsol, tsrfStart / 100.0f * insolBmp.mTotalUnshadedInsol);
                    maxColorInsol_Wh_m2 = insolBmp.mMaxInsol;
                }

                double hue = 0, saturation = 0, lightness = 0;
                double r = 0, g = 0, b = 0;
                // The loop steps down by 5 from the top of the range. With an end of 100 and a
                // start of 82 the keys are 100, 95, 90 and 85, so the start is only reached when
                // the span is a multiple of 5. A start above the end leaves the legend empty.
                for (float x = tsrfEnd; x >= tsrfStart; x -= 5)
                {
                    // Converts the percent key into Wh/m² so it can be colored on the same scale
                    // as the map.
                    float insol_Wh_m2 = x / 100.0f * insolBmp.mTotalUnshadedInsol;
                    this.pvLayoutPlane.InsolToHsl(insol_Wh_m2, minColorInsol_Wh_m2, maxColorInsol_Wh_m2, out hue, out saturation, out lightness);

                    Utility.HslToRgb(hue, saturation, lightness, out r, out g, out b);

                    // The byte casts drop the fractional part of each channel.
                    tmpColorLegend.Add(x, Color.FromRgb((byte)r, (byte)g, (byte)b));
                }
                TsrfColorLegend = tmpColorLegend;
            }
        }

        /// <summary>
        /// Returns null when the control is not a value in the dictionary; otherwise it maps the
        /// control back to its module view model.
        /// </summary>
        private ManagedGui.ViewModels.Inverters.PvModuleViewModel PvModuleFromElement(ContentControl element)
        {
            if (!pvModuleControllersAndPowerPositionControlsDictionary.ContainsValue(element))
                return null;
            else
                return pvModuleControllersAndPowerPositionControlsDictionary.GetKeyOfValue(element);
        }

        private void UpdateBoundingRect(Rect rect)
        {
            // A default Rect has zero size at the origin and is taken here to mean "not set yet",
            // so the first rect replaces it instead of being merged with the origin.
            if (AllItemsBoundingRect == default(Rect))
                AllItemsBoundingRect = rect;
            else
            {
                Rect newRect = (Rect)AllItemsBoundingRect;
                newRect.Union(rect);
                AllItemsBoundingRect = newRect;
            }
        }

        /// <summary>
        /// Unlike the Rect overload, this one does no default check, so a still-default rect grows
        /// to include the origin.
        /// </summary>
        private void UpdateBoundingRect(Point point)
        {
            Rect newRect = (Rect)AllItemsBoundingRect;
            newRect.Union(point);
            AllItemsBoundingRect = newRect;
        }

        public void RefreshAllItemsBoundingRect()
        {
            /*
             * Calculate the bounding rect of all items
             */
            Rect boundingRect = default(Rect);
            // The counter lets the first module's rect seed the bounds. With no modules the bounds
            // start as a zero rect at the origin, and the later unions keep the origin inside.
            int i = 0;
            foreach (ManagedGui.ViewModels.Inverters.PvModuleViewModel pvModuleVM in pvModuleControllersAndPowerPositionControlsDictionary.Keys)
            {
                if (i == 0)
                    boundingRect = pvModuleVM.PvModule.GetBoundingRect();
                else
                    boundingRect.Union(pvModuleVM.PvModule.GetBoundingRect());
                ++i;
            }

            // The shadings come from the parent's selected layout plane.
            foreach (ManagedCore.PvSkylineShading sky in parentMountingModelController_.SelectedLayoutPlane.PvSkylineShadings)
            {
                boundingRect.Union(sky.Location);
            }

            foreach (NoModuleZoneViewModel noModuleZoneVM in noModuleZoneViewModels)
            {
                boundingRect.Union(noModuleZoneVM.NoModuleZone.GetBoundingRect());
            }

            // The plane outline is always included, so the result is never smaller than the plane.
            boundingRect.Union(this.LayoutPlaneGeometry.Bounds);

            AllItemsBoundingRect = boundingRect;
        }

        public ICommand MoveSkyShadeCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned from
                // then on.
                if (this.zoomToCommand == null)
                    this.zoomToCommand = new RelayCommand<Point>(InvokeMoveSkyShadeCommand);
                return this.zoomToCommand;
            }
        }

        public ICommand DeleteSkyShadeCommand
        {
            get
            {
                if (this.delectPlaneSelectionCommand == null)
                    this.delectPlaneSelectionCommand = new RelayCommand(DeleteSkyShade);
                return this.delectPlaneSelectionCommand;
            }
        }

        public ICommand AddSkyShadeCommand
        {
            get
            {
                if (this.addSkyShadeCommand == null)
                    this.addSkyShadeCommand = new RelayCommand<AddNewSkyShadeDoCommand.AddSkyShadeCommandArgs>(AddSkyShade);
                return this.addSkyShadeCommand;
            }
        }

        public int NumberOfRoofVertices
        {
            get
            {
                // Counts cached roof vertex view models, not the vertices on the plane itself.
                return roofVertexViewModelsCache.Count;
            }
        }

        public void DeleteSelectedItems()
        {
            #region NoModuleZone ViewModels
            // Only one group is deleted per call, checked in order: no-module zones, modules, roof
            // vertices, then the sky shade.
            if (selectedNoModuleZoneViewModels.Count > 0)
            {
                List<ManagedCore.NoModuleZone> noModuleZonePopList = selectedNoModuleZoneViewModels.Select(a => a.NoModuleZone).ToList();
                DoCommand.Invoke(new DeleteNoModuleZoneCommand(noModuleZonePopList, parentMountingModelController_.ParentScenarioController.Scenario));
                return;
            }
            #endregion

            #region PvModuleViewModels
            if (selectedPvModuleViewModels.Count > 0)
            {
                List<ManagedCore.PvModule> popModuleList = selectedPvModuleViewModels.Select(a => a.PvModule).ToList();
                DoCommand.Invoke(new DeletePvModulesCommand(popModuleList, parentMountingModelController_.ParentScenarioController.Scenario));
                return;
            }
            #endregion
            #region RoofVertexViewModels
            if (selectedRoofVertexViewModels.Count > 0)
            {
                List<ManagedCore.RoofVertex> popVertices = selectedRoofVertexViewModels.Select(a => a.RoofVertex).ToList();
                DoCommand.Invoke(new DeleteRoofVerticesCommand(popVertices, this.pvLayoutPlane, parentMountingModelController_.ParentScenarioController.Scenario));
                return;
            }
            #endregion
            #region SkyShadeViewModel
            if (this.SelectedSkyShade != null)
            {
                DeleteSkyShadeCommand.Execute(null);
                return;
            }
            #endregion
        }

        #region DoCommands

        /// <summary>
        /// Holds a start point and an end point. Point is a value type, so CloneArgs returns an
        /// independent copy.
        /// </summary>
        private class MoveSkyShadeCommandArgs
        {
            public Point origPt;
            public Point newPt;

            public MoveSkyShadeCommandArgs() { }
            public MoveSkyShadeCommandArgs(Point origPt,Point newPt)
            {
                this.newPt = newPt;
                this.origPt = origPt;
            }
            public MoveSkyShadeCommandArgs CloneArgs()
            {
                return new MoveSkyShadeCommandArgs(origPt, newPt);
            }
        }

        void InvokeMoveSkyShadeCommand(Point delta)
        {
            // The delegate handed to the command marks the small shot as available, rebuilds the
            // bounds and raises a change for SkyShadeSelectedLocation.
            DoCommand.Invoke(new MoveSkyShadeCommand(this,
                this.SelectedSkyShade, delta,
                parentMountingModelController_.ParentScenarioController.Scenario,delegate(){
                    smallShotAvailable = true;
                    this.RefreshAllItemsBoundingRect();
                    Notify(_ => _.SkyShadeSelectedLocation);
                }));
        }

        void DeleteSkyShade()
        {
            // Deletes the shading held by the selected skyline shading controller from this plane.
            DoCommand.Invoke(new DeleteSkyShadeDoCommand(selectedSkylineShadingController.PvSkylineShading, 
                this.pvLayoutPlane, parentMountingModelController_.ParentScenarioController.Scenario));
        }

        void AddSkyShade(AddNewSkyShadeDoCommand.AddSkyShadeCommandArgs skyshadeArgs)
        {
            // The args are passed through unchanged; only the scenario is added.
            DoCommand.Invoke(new AddNewSkyShadeDoCommand(skyshadeArgs, 
                parentMountingModelController_.ParentScenarioController.Scenario));
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Windows;
using Reversible;
using BelroVel;
using System.Linq.Expressions;
using PvEngineInterface;
using System.Windows.Media.Media3D;

namespace ManagedCore
{
    #region Disposable PvModule class
    [Serializable]
    public class PvModule : PropertyChangeNotifier<PvModule>
    {
        /// <summary>
        /// Unset is neither Portrait nor Landscape, so size and shading code treats it as Landscape
        /// for sizing and Portrait for sample rotation.
        /// </summary>
        public enum PvModuleOrientation
        {
            Portrait,
            Landscape,
            Unset
        }

        #region IDisposable Pattern Members
        /// <summary>
        /// Lets go of the scenario, string and layout plane without disposing them, as other
        /// modules share them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Guards against a second Dispose call.
            if (_disposed) return;
            _disposed = true;
            if (disposing) // if called manually, release all those references...
            {
                _scenario = null;
                _pvString = null;
                _layoutPlane = null;
            }

            // Call this at the end, not at the beginning, so that nothing more can change
            // after you're already marked as disposed.
            base.Dispose(disposing);
        }
        #endregion

        private bool _disposed = false;

       
        /// <summary>
        /// Clamps the position into the layout plane by default.
        /// </summary>
        public PvModule(Scenario scenario, PvString pvs, ModuleDefinition definition, Point pos, PvModuleOrientation orientation, PvLayoutPlane layoutPlane)
            : this(scenario, pvs, definition, pos, orientation, layoutPlane, true)
        {

        }
        /// <param name="pos">This position is the center relative to the entire layout (meters).  The top
        /// left corner has coordinates of (0 width,0 depth).</param>
        public PvModule(Scenario scenario, PvString pvs, ModuleDefinition definition, Point pos, PvModuleOrientation orientation, PvLayoutPlane layoutPlane, bool performSizeCheck)
        {
            _scenario = scenario;
            _pvString = pvs;
            _moduleDefinition = definition;
            _orientation = orientation;
            _layoutPlane = layoutPlane;
            // Skipping the size check keeps a position as given, e.g. when restoring a layout that
            // must not be moved.
            if (performSizeCheck)
            {
                _centerPosition = LimitCenter(pos);
            }
            else
            {
                _centerPosition = pos;
            }
            // The 3D model is built from this module, so every field it may read is assigned
            // first.
            _PvModule3dModel = new PvModule3dModel(this);
            // Without a plane no shade events are wired, so shading is never invalidated by sky
            // shade changes.
            if (this.PvLayoutPlane != null)
            {
                this.PvLayoutPlane.PvSkyShadeLocationChanged += new PvLayoutPlane.PvSkyShadeChangedHandler(onShadeLocationChanged);
                this.PvLayoutPlane.PvSkyShadeAdded += new PvLayoutPlane.PvSkyShadeChangedHandler(PvLayoutPlane_PvSkyShadeAdded);
                this.PvLayoutPlane.PvSkyShadeDeleted += new PvLayoutPlane.PvSkyShadeChangedHandler(PvLayoutPlane_PvSkyShadeDeleted);
            }
        }

        [XmlIgnore]
        public PvModule3dModel PvModule3dModel 
        {
            get { return _PvModule3dModel; }
        }
        PvModule3dModel _PvModule3dModel;

        [XmlIgnore]
        public int RowIndex
        {
            get { return _rowIndex; }
            set { _rowIndex = value; }
        } int _rowIndex;

        [XmlIgnore]
        public int ColumnIndex
        {
            get { return _columnIndex; }
            set { _columnIndex = value; }
        }
        int _columnIndex;


        [XmlIgnore]
        public PvString PvString
        {
            get
            {
                return _pvString;
            }

            set
            {
                // Suspends simulation while the change is recorded so the dirty mark and notify
                // happen as one step.
                using (new ScenarioSimulator.Suspender(_scenario.Simulator))
                {
                    // Records old and new values so undo calls ChangePvString, which goes back
                    // through this setter and is recorded again.
                    Transaction.AddPropertyChange(new ReversibleInstancePropertySetter<PvString>(ChangePvString), _pvString, value);

                    _pvString = value;

                    _scenario.Simulator.SetSystemDirty();

                    Notify(s => s.PvString);
                }
            }
        }

        private void ChangePvString(PvString pvString)
        {
            PvString = pvString;
        }
        /// <summary>
        /// Parameterless constructor for XML deserialization; the scenario, plane, definition and
        /// string stay null until UpdateMissingDeserializeParams runs.
        /// </summary>
        public PvModule()
        {
            _centerPosition = new Point(0, 0);
        }

        /// <summary>
        /// Must be called after deserialization before any setter or shading call, since those
        /// dereference the scenario, plane and definition.
        /// </summary>
        public void UpdateMissingDeserializeParams(Scenario s, PvLayoutPlane layoutPlane, ModuleDefinition moduleDef, PvString pvString)
        {
            _scenario = s;
            _layoutPlane = layoutPlane;
            _moduleDefinition = moduleDef;
            _pvString = pvString;
            _PvModule3dModel = new PvModule3dModel(this);
            // Subscribes without a null check, so a null layoutPlane throws here.
            _layoutPlane.PvSkyShadeLocationChanged += new PvLayoutPlane.PvSkyShadeChangedHandler(onShadeLocationChanged);
            _layoutPlane.PvSkyShadeAdded += new PvLayoutPlane.PvSkyShadeChangedHandler(PvLayoutPlane_PvSkyShadeAdded);
            _layoutPlane.PvSkyShadeDeleted += new PvLayoutPlane.PvSkyShadeChangedHandler(PvLayoutPlane_PvSkyShadeDeleted);
        }
        [XmlIgnore]
        public ModuleDefinition ModuleDefinition
        {
            get
            {
                return _moduleDefinition;
            }
            set
            {
                // Unlike PvString and Orientation, the definition change is not recorded for undo.
                using (new ScenarioSimulator.Suspender(_scenario.Simulator))
                {
                    _moduleDefinition = value;
                    _hourlyShadingInvalidated = true;
                    // A new module size can push the module past the plane edge, so the center is
                    // clamped again.
                    CenterPosition = LimitCenter(CenterPosition);

                    _scenario.Simulator.SetSystemDirty();

                    Notify(i => i.ModuleDefinition);
                }
            }
        }     

        public Size PortraitSize
        {
            get
            {
                return GetPortraitSizeXZ();
            }
        }

        /// <summary>
        /// CenterPosition is the center in terms of a pvlayoutpane's coordinate system.
        /// </summary>
        public Point CenterPosition
        {
            get
            {
                return _centerPosition;
            }
            set
            {
                // Equal values return early so no dirty mark, shading invalidation or notification
                // fires.
                if (value == _centerPosition)
                {
                    return;
                }
                // Without a scenario there is no simulator to suspend, so the value is stored
                // unclamped.
                if (_scenario == null)
                {
                    _centerPosition = value;
                    return;
                }
                using (new ScenarioSimulator.Suspender(_scenario.Simulator))
                {
                    // Moving the module changes where its shade samples fall, so cached hourly
                    // shading is invalidated.
                    _centerPosition = LimitCenter(value);
                    _hourlyShadingInvalidated = true; 

                    _scenario.Simulator.SetSystemDirty();

                    Notify(p => p.CenterPosition);
                }
                
            }
        }       
        public PvModuleOrientation Orientation
        {
            get
            {
                return _orientation;
            }
            set
            {                
                if (_scenario == null)
                {
                    _orientation = value;
                    return;
                }           
                using (new ScenarioSimulator.Suspender(_scenario.Simulator))
                {                   
                    // Recorded for undo before the field changes so the stored old value is the
                    // current one.
                    Transaction.AddPropertyChange(new ReversibleInstancePropertySetter<PvModuleOrientation>(ChangeOrientation), _orientation, value);

                    _orientation = value;
                    _hourlyShadingInvalidated = true;

                    // Swapping width and length changes the half-size, so the center is re-clamped
                    // after the orientation is set.
                    CenterPosition = LimitCenter(CenterPosition);

                    _scenario.Simulator.SetSystemDirty();

                    Notify(o => o.Orientation);
                }               
            }
        }

        private void ChangeOrientation(PvModuleOrientation orientation)
        {
            this.Orientation = orientation;
        }

        /// <summary>
        /// Given the orientation, find the bounding size where the 
        /// width maps to the 
        /// x-direction and the length maps to the z-direction.
        /// </summary>
        /// <returns></returns>
        public Size GetOrientationSizeXZ()
        {
            // Anything other than Portrait, including Unset, is sized as Landscape.
            Size size = Orientation == PvModuleOrientation.Portrait ? new Size((double)_moduleDefinition.ModuleWidth,
                                                              (double)_moduleDefinition.ModuleLength)
                                            : new Size((double)_moduleDefinition.ModuleLength,
                                                        (double)_moduleDefinition.ModuleWidth);
            return size;
        }

        /// <summary>
        /// Location of bounding rectangle's top in terms of location relative to the 
        /// entire PvLayoutPlane.
        /// </summary>
        public double Top
        {
            get
            {
                return GetBoundingRect().Top;
            }
        }

        /// <summary>
        /// Location of the bounding rectangle's bottom in terms of a location relative to the
        /// entire PvLayoutPlane.
        /// </summary>
        public double Bottom
        {
            get
            {
                return GetBoundingRect().Bottom;
            }
        }

        /// <summary>
        /// Location of bounding rectangle's left in terms of a location relative to the
        /// entire PvLayoutPlane.
        /// </summary>
        public double Left
        {
            get
            {
                return GetBoundingRect().Left;
            }
        }

        /// <summary>
        /// Location of the bounding rectangle's right in terms of a location relative to the
        /// entire PvLayoutPlane.
        /// </summary>
        public double Right
        {
            get
            {
                return GetBoundingRect().Right;
            }
        }

        /// <summary>
        /// Given the location of the module (assumed to be a rectangle), give the size
        /// of the bounding rectangle if the width maps to the x-direction and the length
        /// maps to a z-position.
        /// </summary>
        /// <returns></returns>
        public Size GetPortraitSizeXZ()
        {
            Size size = new Size((double)_moduleDefinition.ModuleWidth, (double)_moduleDefinition.ModuleLength);
            return size;
        }

        /// <summary>
        /// Get bounding rect of module using position, size, and orientation.
        /// </summary>
        /// <returns></returns>
        public Rect GetBoundingRect()
        {
            Size size = GetOrientationSizeXZ();

            // Corners are truncated to 10 decimal places, presumably to stop floating-point noise
            // from making adjacent modules appear to overlap.
            Rect rect = new Rect(
                new Point(Utility.Truncate(_centerPosition.X - size.Width / 2d, 10), Utility.Truncate(
                              _centerPosition.Y - size.Height / 2d, 10)),
                                                              size);
            return rect;
        }

        /// <summary>
        /// Once a scenario is set, this setter moves shade event subscriptions from the old plane
        /// to the new one.
        /// </summary>
        [XmlIgnore]
        public PvLayoutPlane PvLayoutPlane
        {
            get
            {
                return _layoutPlane;
            }
            set
            {
                if (_scenario == null)
                {
                    _layoutPlane = value;
                    return;
                }

                using (new ScenarioSimulator.Suspender(_scenario.Simulator))
                {                   
                    if (_layoutPlane != null)
                    {
                        _layoutPlane.PvSkyShadeLocationChanged -= new PvLayoutPlane.PvSkyShadeChangedHandler(onShadeLocationChanged);
                        _layoutPlane.PvSkyShadeAdded -= new PvLayoutPlane.PvSkyShadeChangedHandler(PvLayoutPlane_PvSkyShadeAdded);
                        _layoutPlane.PvSkyShadeDeleted -= new PvLayoutPlane.PvSkyShadeChangedHandler(PvLayoutPlane_PvSkyShadeDeleted);
                    }
                    _layoutPlane = value;
                    if (_layoutPlane != null)
                    {
                        _layoutPlane.PvSkyShadeLocationChanged += new PvLayoutPlane.PvSkyShadeChangedHandler(onShadeLocationChanged);
                        _layoutPlane.PvSkyShadeAdded += new PvLayoutPlane.PvSkyShadeChangedHandler(PvLayoutPlane_PvSkyShadeAdded);
                        _layoutPlane.PvSkyShadeDeleted += new PvLayoutPlane.PvSkyShadeChangedHandler(PvLayoutPlane_PvSkyShadeDeleted);
                    }

                    _hourlyShadingInvalidated = true;

                    _scenario.Simulator.SetSystemDirty();

                    Notify(p => p.PvLayoutPlane);

                }
            }
        }

        MgSunYear<Dictionary<Point, float>> _interpolatedShading;
        public MgSunYear<Dictionary<Point, float>> GetHourlyShading()
        {
            // Overload that never cancels the calculation.
            return GetHourlyShading(delegate { return false; });
        }
        /// <summary>
        /// Returns null when SuspendCheck asks to stop; the cache stays invalid so a later call
        /// recomputes it.
        /// </summary>
        public MgSunYear<Dictionary<Point, float>> GetHourlyShading(SuspendCheckAction SuspendCheck)
        {
            if (_hourlyShadingInvalidated)
            {
                // Cleared first so a cancelled run never leaves stale results behind.
                _interpolatedShading = null;
                if (SuspendCheck())
                {
                    return null;
                }
                int rows = _scenario.RowsPerModule;
                int cols = _scenario.ColsPerModule;
                List<PvLayoutPlane.ShadingSample> samples = _layoutPlane.HourlyShadingSamples;

                // With no samples the cache becomes valid but holds null, so callers get null
                // until shading is invalidated again.
                if (samples.Count > 0)
                {
                    if (SuspendCheck())
                    {
                        return null;
                    }
                    // Sample grid is laid out in portrait module dimensions and rotated afterwards
                    // for landscape.
                    double width = (double)(double)_moduleDefinition.ModuleWidth;
                    double depth = (double)(double)_moduleDefinition.ModuleLength;
                    double rw = width / cols;
                    double rd = depth / rows;
                    List<Point> interpPoints = new List<Point>();
                    for (int r = 0; r < rows; r++)
                    {
                        if (SuspendCheck())
                        {
                            return null;
                        }
                        for (int c = 0; c < cols; c++)
                        {
                            if (SuspendCheck())
                            {
                                return null;
                            }
                            // Cell centers are measured from the module center; for example width
                            // 1.0 with 2 columns gives x = -0.25 and 0.25.
                            double x = rw * c + rw / 2.0 - width / 2.0;
                            double z = rd * r + rd / 2.0 - depth / 2.0;
                            // Rotates the offset by 90 degrees so the portrait grid matches the
                            // landscape footprint, e.g. (0.25, 0.5) becomes (0.5, -0.25).
                            if (Orientation == PvModuleOrientation.Landscape)
                            {
                                double temp = x;
                                x = z;
                                z = -temp;
                            }
                            if (SuspendCheck())
                            {
                                return null;
                            }
                            x += this._centerPosition.X;
                            z += this._centerPosition.Y;//using y because center position and PvLayoutPlane coordinates use x and y
                            interpPoints.Add(new Point(x, z));
                        }
                    }
                    if (SuspendCheck())
                    {
                        return null;
                    }
                    _interpolatedShading = _layoutPlane.GetInterpolatedShading(interpPoints, SuspendCheck);
                    // A null result means the interpolation was cancelled, so the invalid flag
                    // stays set.
                    if (_interpolatedShading == null)
                    {
                        return null;
                    }
                }
                _hourlyShadingInvalidated = false;
            }
            return _interpolatedShading;
        }

        /// <summary>
        /// Any shade move, add or delete may change this module's shading, so the cache is dropped
        /// and the system marked dirty.
        /// </summary>
        void onShadeLocationChanged(PvSkylineShading s)
        {
            using (new ScenarioSimulator.Suspender(_scenario.Simulator))            
            {                
                _hourlyShadingInvalidated = true;
                _scenario.Simulator.SetSystemDirty();
            }
        }

        void PvLayoutPlane_PvSkyShadeDeleted(PvSkylineShading s)
        {
            using (new ScenarioSimulator.Suspender(_scenario.Simulator))            
            { 
            _hourlyShadingInvalidated = true;
            _scenario.Simulator.SetSystemDirty();
            }
        }

        void PvLayoutPlane_PvSkyShadeAdded(PvSkylineShading s)
        {
            using (new ScenarioSimulator.Suspender(_scenario.Simulator))            
            {
                _hourlyShadingInvalidated = true;
                _scenario.Simulator.SetSystemDirty();
            }
        }

        /// <summary>
        /// Keeps the whole bounding rectangle inside the plane; plane X is width and plane Z maps
        /// to the layout Y.
        /// </summary>
        Point LimitCenter(Point requestedPosition) 
        {
            if (PvLayoutPlane == null)
            {
                return requestedPosition;
            }

            Size size = GetOrientationSizeXZ();

            double halfWidth = size.Width / 2d;
            double halfHeight = size.Height / 2d;
            //limit to the size of the layout plane- too close to the left
            requestedPosition.X = Math.Max(halfWidth, requestedPosition.X);

            //too close to the right
            Size3D layoutSize = _layoutPlane.Size;
            // Example: plane width 10 and module width 2 keep X between 1 and 9.
            requestedPosition.X = Math.Min(layoutSize.X - halfWidth, requestedPosition.X);//depth is z, width is (x)

            //too close to the top
            requestedPosition.Y = Math.Max(halfHeight, requestedPosition.Y);
            //too close to the bottom
            requestedPosition.Y = Math.Min(_layoutPlane.Size.Z - halfHeight, requestedPosition.Y);

            return requestedPosition; // passed
        } 

      
       
        private ModuleDefinition _moduleDefinition;
        private Scenario _scenario; // the simulator's current scenario.
        private PvString _pvString; // This is being referenced by a different structure that won't increase the reference count.
        Point _centerPosition;
        PvModuleOrientation _orientation;
        PvLayoutPlane _layoutPlane; // This is being referenced by a different structure that won't increase the reference count.
        bool _hourlyShadingInvalidated = true;
    }
    #endregion
}

/*
 * Models one rectangular PV layout plane: its size, position, azimuth, slope and tracking
 * settings, the skyline shading points placed on it, and a coloured insolation map built from
 * those points. Most setters that change the geometry or tracking do their work inside a simulator
 * Suspender. They mark local caches dirty and call SetEverythingDirty on the owning scenario's
 * simulator, so later reads recompute. Hourly insolation and hourly shading samples are cached and
 * rebuilt on demand from the session. CreateInsolationMapBmp lays a grid over the plane and gets
 * shading for it from GetInterpolatedShading, which blends the skyline samples by inverse-square
 * distance. It weights that shading by unshaded insolation and turns the totals into pixels
 * through ComputeMinMaxTsrf and InsolToHsl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.IO;
using System.Drawing;
using System.Windows.Media;
using System.Windows;
using AnyJson = System.Collections.Generic.Dictionary<string, object>;

using Session = BelroVel.MgSession;
using Reversible.Extensions;

namespace ManagedCore
{
    /// <summary>
    /// Derived and cached data is marked XmlIgnore. After deserialization,
    /// UpdateMissingDeserializeParams must run to restore the parent model, the 3D model and the
    /// skyline event hooks.
    /// </summary>
    [Serializable]
    public class PvLayoutPlane : PropertyChangeNotifier<PvLayoutPlane>
    {
        /// <summary>
        /// Width, in TSRF percent, of the legend bands that ComputeMinMaxTsrf rounds its bounds to.
        /// </summary>
        public const float TSRF_LEGEND_BAND = 5f;
        public delegate void PvSkyShadeChangedHandler(PvSkylineShading pvSkyShade);
        /// <summary>
        /// One skyline sample: its position in plane coordinates (X along the plane's width, Y
        /// along its depth) and its shading values for the year.
        /// </summary>
        public struct ShadingSample
        {
            public System.Windows.Point position;
            public BelroVel.MgSunYear<float> shading;
        }
        /// <summary>
        /// In-memory Bgr32 pixel buffer for the insolation map, together with the insolation totals
        /// and extremes used to scale its colours.
        /// </summary>
        public class InsolMapBmpInfo
        {
            public System.Windows.Media.PixelFormat mPixelFormat;
            public int mRawStride;
            public System.Drawing.Size mSize;

            public float mTotalUnshadedInsol;
            public float mMinInsol, mMaxInsol;
            public byte[] mBits;
            public InsolMapBmpInfo(System.Drawing.Size sz)
            {
                mPixelFormat = PixelFormats.Bgr32;
                mSize = sz;
                // The stride is rounded up to whole bytes. For Bgr32 (32 bits per pixel) and width
                // 41, that gives (41*32+7)/8 = 164 bytes per row.
                mRawStride = (mSize.Width * mPixelFormat.BitsPerPixel + 7) / 8;
                mBits = new byte[mRawStride * mSize.Height];
            }
            /// <summary>
            /// Writes blue, green and red at the pixel's offset, which is the Bgr32 byte order. The
            /// fourth byte of each pixel is never written and keeps its zero from allocation.
            /// </summary>
            public void SetPixel(int col, int row, byte red, byte green, byte blue)
            {
                int offset = row * mRawStride + col * (mPixelFormat.BitsPerPixel / 8);
                mBits[offset] = blue;
                mBits[offset + 1] = green;
                mBits[offset + 2] = red;
            }
        }

        double mAzimuth;
        Point3D mCenterPt;
        bool mDisposed;
        /// <summary>
        /// Cached result of the session's hourly insolation query; only valid while
        /// mInsolationDirty is false.
        /// </summary>
        BelroVel.MgSunYear<PvEngineInterface.ISunDayInsolationIntervalItem> mHourlyInsolation;
        List<ShadingSample> mHourlyShadingSamples;
        /// <summary>
        /// Set whenever azimuth, slope or tracking changes; the HourlyInsolation getter queries
        /// again only when this is true.
        /// </summary>
        bool mInsolationDirty;
        PvLayoutPlane3dModel mLayoutPlane3dModel;
        Mounting3dModel mModelParent;
        bool mProcessInsolMap;
        ObservableCollection<PvSkylineShading> mSkyShadings;
        ObservableCollection<RoofVertex> mRoofVertices;
        /// <summary>
        /// Set when sky shadings are added, removed, moved, or the plane is resized;
        /// HourlyShadingSamples rebuilds its list when this is true.
        /// </summary>
        bool mHourlyShadingSamplesDirty;
        Size3D mSize;
        double mSlope;
        ModuleTrackingMode mModuleTrackingMode;
        double mModuleTrackingRange;
        double mMarginSetbackDistance;

        /// <summary>
        /// Parameterless form for serialization: parent and 3D model stay null until
        /// UpdateMissingDeserializeParams is called, so the setters take their no-parent branch
        /// until then.
        /// </summary>
        public PvLayoutPlane()
        {
            NoModuleZones = new ObservableCollection<NoModuleZone>();
            mInsolationDirty = true;
            mSkyShadings = new ObservableCollection<PvSkylineShading>();
            mRoofVertices = new ObservableCollection<RoofVertex>();
            mHourlyShadingSamplesDirty = true;
            mModuleTrackingRange = 45;
        }
        /// <summary>
        /// Each plane gets its own 3D model built from the shared, frozen template loaded by the
        /// static constructor.
        /// </summary>
        public PvLayoutPlane(Size3D sz, Point3D centerPt, Mounting3dModel modelParent)
        {
            NoModuleZones = new ObservableCollection<NoModuleZone>();
            mInsolationDirty = true;
            mSkyShadings = new ObservableCollection<PvSkylineShading>();
            mRoofVertices = new ObservableCollection<RoofVertex>();
            mHourlyShadingSamplesDirty = true;
            mModuleTrackingRange = 45;
            mSize = sz; mCenterPt = centerPt;
            mModelParent = modelParent;
            mLayoutPlane3dModel = new PvLayoutPlane3dModel(s_typicalLayoutPlane3dModel);
        }
        public void AddRoofVertex(RoofVertex roofVertex)
        {
            // Inserts right after the vertex's PreviousVertex. If that vertex is not in the list,
            // IndexOf gives -1 and the new vertex goes to index 0.
            var parentIdx = RoofVertices.IndexOf(roofVertex.PreviousVertex);
            RoofVertices.Insert_Reversible(parentIdx + 1, roofVertex);
        }
        public void DeleteRoofVertex(RoofVertex roofVertex)
        {
            RoofVertices.Remove_Reversible(roofVertex);
        }
        public ObservableCollection<NoModuleZone> NoModuleZones { get; }

        public ModuleTrackingMode ModuleTrackingMode
        {
            get { return mModuleTrackingMode; }
            // Without a parent there is no simulator to notify, so only the field is stored (as
            // during deserialization); no change notification is raised.
            set
            {
                if (mModelParent == null)
                {
                    mModuleTrackingMode = value;
                    return;
                }

                // The Suspender scope wraps the field change, the dirty marking and the
                // notification. The simulator is dirtied and listeners are told of the change
                // inside the same scope.
                using (new ScenarioSimulator.Suspender(mModelParent.ParentScenario.Simulator))
                {
                    mModuleTrackingMode = value;
                    mInsolationDirty = true;
                    mModelParent.ParentScenario.Simulator.SetEverythingDirty();
                    Notify(p => p.ModuleTrackingMode);
                }
            }
        }
        public double ModuleTrackingRange
        {
            get
            {
                return mModuleTrackingRange;
            }
            set
            {
                if (mModelParent == null)
                {
                    mModuleTrackingRange = value;
                    return;
                }

                using (new ScenarioSimulator.Suspender(mModelParent.ParentScenario.Simulator))
                {
                    mModuleTrackingRange = value;
                    mInsolationDirty = true;
                    mModelParent.ParentScenario.Simulator.SetEverythingDirty();
                    Notify(p => p.ModuleTrackingRange);
                }
            }
        }

        public double MarginSetbackDistance
        {
            get { return mMarginSetbackDistance; }
            // Unlike the other geometry setters, this one neither suspends the simulator nor marks
            // any cache dirty; it only notifies.
            set
            {
                if (mModelParent == null)
                {
                    mMarginSetbackDistance = value;
                    return;
                }
                mMarginSetbackDistance = value;
                Notify(p => p.MarginSetbackDistance);
            }
        }


        [XmlIgnore]
        public PvLayoutPlane3dModel LayoutPlane3dModel
        {
            get { return mLayoutPlane3dModel; }
        }
        [XmlIgnore]
        public Mounting3dModel ParentModel { get { return mModelParent; } }

        public bool ProcessInsolMap
        {
            get { return mProcessInsolMap; }
            set
            {
                // Setting the same value returns at once, so no recomputation is triggered.
                if (mProcessInsolMap == value) return;

                if (mModelParent == null)
                {
                    mProcessInsolMap = value;
                    return;
                }

                using (new ScenarioSimulator.Suspender(mModelParent.ParentScenario.Simulator))
                {
                    mProcessInsolMap = value;
                    mModelParent.ParentScenario.Simulator.SetEverythingDirty();
                    Notify(p => p.ProcessInsolMap);
                }
            }
        }

        public ObservableCollection<PvSkylineShading> PvSkylineShadings { get { return mSkyShadings; } }

        public ObservableCollection<RoofVertex> RoofVertices { get { return mRoofVertices; } }

        public Size3D Size
        {
            get { return mSize; }
            set
            {
                // Only a real change does anything. With a parent it also moves the plane
                // vertically and invalidates the shading samples.
                if (mSize != value)
                {
                    if (mModelParent == null)
                    {
                        mSize = value;
                        return;
                    }

                    using (new ScenarioSimulator.Suspender(mModelParent.ParentScenario.Simulator))
                    {
                        mSize = value;
                        // Keeps the plane's centre half its thickness plus one unit above ground:
                        // a Z size of 4 puts the centre at Y = 3.
                        DistanceAboveGround = mSize.Z / 2.0 + 1.0;
                        mHourlyShadingSamplesDirty = true;
                        mModelParent.ParentScenario.Simulator.SetEverythingDirty();
                        Notify(p => p.Size);
                    }
                }
            }
        }
        /// <summary>
        /// Assigning the centre directly raises no notification and dirties nothing.
        /// </summary>
        public Point3D CenterPt { get { return mCenterPt; } set { mCenterPt = value; } }

        public double Azimuth
        {
            get { return mAzimuth; }
            set
            {
                if (mModelParent == null)
                {
                    mAzimuth = value;
                    return;
                }

                using (new ScenarioSimulator.Suspender(mModelParent.ParentScenario.Simulator))
                {
                    mAzimuth = value;
                    mInsolationDirty = true;
                    mModelParent.ParentScenario.Simulator.SetEverythingDirty();

                    Notify(p => p.Azimuth);
                }

            }
        }
        public double Slope
        {
            get { return mSlope; }
            set
            {
                if (mModelParent == null)
                {
                    mSlope = value;
                    return;
                }

                using (new ScenarioSimulator.Suspender(mModelParent.ParentScenario.Simulator))
                {
                    mSlope = value;
                    mInsolationDirty = true;
                    mModelParent.ParentScenario.Simulator.SetEverythingDirty();
                    Notify(p => p.Slope);
                }
            }
        }

        // Lock object guarding the hourly shading samples
        static readonly object s_pvSkyShadingsLock = new object();
        /// <summary>
        /// Alias for the Y component of the centre point, so Size changes move the plane through
        /// this property.
        /// </summary>
        [XmlIgnore]
        public double DistanceAboveGround { get { return mCenterPt.Y; } set { mCenterPt.Y = value; } }

        [XmlIgnore]
        public BelroVel.MgSunYear<PvEngineInterface.ISunDayInsolationIntervalItem> HourlyInsolation
        {
            get
            {
                // Lazy cache: the session is queried with the current azimuth, slope and tracking
                // settings only after one of them changed. The query goes through mModelParent, so
                // a parent must be set by then.
                if (mInsolationDirty)
                {
                    mHourlyInsolation = mModelParent.ParentScenario.ParentScenarioManager.ParentSession.GetHourlyInsolation(this.Azimuth, this.Slope, this.ModuleTrackingMode, this.ModuleTrackingRange);
                    mInsolationDirty = false;
                }
                return mHourlyInsolation;
            }
        }

        [XmlIgnore]
        public List<ShadingSample> HourlyShadingSamples
        {
            get
            {
                // The lock object is static, so all planes share one lock and rebuilds on
                // different planes never run at the same time.
                lock (s_pvSkyShadingsLock)
                {
                    if (mHourlyShadingSamplesDirty)
                    {
                        // Rebuilds the list in the order of PvSkylineShadings, one sample per
                        // skyline. Each skyline is opened by its session name and disposed right
                        // after its shading is read.
                        mHourlyShadingSamples = new List<ShadingSample>();
                        foreach (PvSkylineShading pvSkyShade in this.PvSkylineShadings)
                        {
                            Session session = mModelParent.ParentScenario.ParentScenarioManager.ParentSession;
                            using (BelroVel.MgSkyline skyline = session.OpenSkyline(pvSkyShade.SessionSkylineName))
                            {
                                ShadingSample t;
                                t.shading = skyline.GetHourlyShading();
                                t.position = pvSkyShade.Location;
                                mHourlyShadingSamples.Add(t);
                            }
                        }

                        mHourlyShadingSamplesDirty = false;
                    }
                    return mHourlyShadingSamples;
                }
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (!mDisposed)
            {
                mDisposed = true;
                if (disposing)
                {
                    // Sky shadings are disposed and the collection dropped, so this plane cannot
                    // be used for shading after disposal.
                    foreach (var p in mSkyShadings)
                        p.Dispose();

                    mSkyShadings.Clear();
                    mSkyShadings = null;

                    if (PvSkyShadeAdded != null)
                    {
                        // Unsubscribes every handler on each of the three events before nulling
                        // it, so no subscriber stays referenced through this plane.
                        foreach (var d in PvSkyShadeAdded.GetInvocationList().Cast<PvSkyShadeChangedHandler>())
                            PvSkyShadeAdded -= d;
                        PvSkyShadeAdded = null;
                    }
                    if (PvSkyShadeDeleted != null)
                    {
                        foreach (var d in PvSkyShadeDeleted.GetInvocationList().Cast<PvSkyShadeChangedHandler>())
                            PvSkyShadeDeleted -= d;
                        PvSkyShadeDeleted = null;
                    }
                    if (PvSkyShadeLocationChanged != null)
                    {
                        foreach (var d in PvSkyShadeLocationChanged.GetInvocationList().Cast<PvSkyShadeChangedHandler>())
                            PvSkyShadeLocationChanged -= d;
                        PvSkyShadeLocationChanged = null;
                    }
                }
                base.Dispose(disposing);
            }
        }

        public event PvSkyShadeChangedHandler PvSkyShadeAdded;
        public event PvSkyShadeChangedHandler PvSkyShadeDeleted;
        public event PvSkyShadeChangedHandler PvSkyShadeLocationChanged;
        #region Class Implementation

        #region Properties

        
        /// <summary>
        /// Rebinds a deserialized plane to its parent model and gives it a fresh 3D model from the
        /// template. It also drops sky shadings whose skyline file no longer exists in the session.
        /// </summary>
        public void UpdateMissingDeserializeParams(Mounting3dModel modelParent)
        {
            mModelParent = modelParent;
            mLayoutPlane3dModel = new PvLayoutPlane3dModel(s_typicalLayoutPlane3dModel);

            // check to see if skyglow files still exist
            var fileNames = mModelParent.ParentScenario.ParentScenarioManager.ParentSession.GetSkylineFileNames();
            // Strips directory and extension so the names compare directly with each shading's
            // SessionSkylineName.
            for (int i = 0; i < fileNames.Count; i++)
                fileNames[i] = System.IO.Path.GetFileNameWithoutExtension(fileNames[i]);

            // If not, remove them from deserialized lists
            List<PvSkylineShading> removeItems = new List<PvSkylineShading>();
            foreach (var pvSkyShade in mSkyShadings)
            {
                // Kept shadings are rebound to this plane and rehooked for Location changes; the
                // others are gathered first and removed afterwards, since the collection cannot
                // change while it is enumerated.
                if (fileNames.Contains(pvSkyShade.SessionSkylineName))
                {
                    pvSkyShade.UpdateMissingDeserializeParams(this);
                    pvSkyShade.PropertyChanged += new PropertyChangedEventHandler(pvSkyShade_PropertyChanged);
                }
                else
                    removeItems.Add(pvSkyShade);
            }

            foreach (var pvSkyShade in removeItems)
                mSkyShadings.Remove(pvSkyShade);


            // Recomputes the order of the vertices within the deserialized roof vertex list.
            RoofVertex.UpdateVertexOrders(this.mRoofVertices);

            // Zones deserialized without a name get an empty string instead of null.
            foreach (var u in this.NoModuleZones.Where(a => a.Name == null))
                u.Name = string.Empty;
        }

        /// <summary>
        /// TSRF is insolation as a percent of total unshaded insolation. Both bounds are snapped to
        /// multiples of TSRF_LEGEND_BAND so the legend shows whole bands.
        /// </summary>
        public void ComputeMinMaxTsrf(InsolMapBmpInfo bmpInfo, out float minTsrf, out float maxTsrf)
        {
            minTsrf = bmpInfo.mMinInsol / bmpInfo.mTotalUnshadedInsol * 100.0f;
            maxTsrf = bmpInfo.mMaxInsol / bmpInfo.mTotalUnshadedInsol * 100.0f;

            if (minTsrf == maxTsrf)
            {
                // Equal bounds snap to the nearest band edge: 72% becomes 70 for both, 73% becomes
                // 75 for both.
                float remainder = maxTsrf % 5f;
                if (remainder < TSRF_LEGEND_BAND / 2f)
                {
                    minTsrf -= minTsrf % TSRF_LEGEND_BAND;
                    maxTsrf = minTsrf;
                }
                else
                {
                    maxTsrf += 5f - maxTsrf % TSRF_LEGEND_BAND;
                    minTsrf = maxTsrf;
                }
            }
            else
            {
                // Min is floored and max pushed up to the next band: 42.3 and 87.1 become 40 and
                // 90. A max already on an edge still moves up, so 80 becomes 85.
                minTsrf -= minTsrf % TSRF_LEGEND_BAND;
                maxTsrf += TSRF_LEGEND_BAND - maxTsrf % TSRF_LEGEND_BAND;

                // Keeps the widened range inside 0 to 100 percent.
                minTsrf = Math.Max(0, minTsrf);
                maxTsrf = Math.Min(100, maxTsrf);
            }
        }
        /// <summary>
        /// Only marks the insolation cache dirty; unlike the setters it does not call
        /// SetEverythingDirty.
        /// </summary>
        public void SetInsolationDirty()
        {
            using (new ScenarioSimulator.Suspender(mModelParent.ParentScenario.Simulator))
            {
                mInsolationDirty = true;
            }
        }

        public PvSkylineShading CreateSkyShading(String skylineName, System.Windows.Point loc)
        {
            // Clamps the point onto the plane: X to [0, Size.X] and Y to [0, Size.Z]. On a 10 by 8
            // plane, (-3, 12) becomes (0, 8). The new shading is not added; AddSkyShading does
            // that.
            loc.X = Math.Max(0, loc.X);
            loc.X = Math.Min(this.mSize.X, loc.X);
            loc.Y = Math.Max(0, loc.Y);
            loc.Y = Math.Min(this.mSize.Z, loc.Y);
            return new PvSkylineShading(skylineName, loc, this);
        }

        public void AddSkyShading(PvSkylineShading pvSkyShade)
        {
            using (new ScenarioSimulator.Suspender(mModelParent.ParentScenario.Simulator))
            {
                // The handler is hooked before the add so later Location changes dirty the
                // samples. PvSkyShadeAdded fires after the shading is in the collection.
                pvSkyShade.PropertyChanged += new PropertyChangedEventHandler(pvSkyShade_PropertyChanged);
                mSkyShadings.Add(pvSkyShade);

                if (PvSkyShadeAdded != null)
                    PvSkyShadeAdded(pvSkyShade);

                mHourlyShadingSamplesDirty = true;
                mModelParent.ParentScenario.Simulator.SetEverythingDirty();
            }
        }

        public void DeleteSkyShading(PvSkylineShading pvSkyShade)
        {
            using (new ScenarioSimulator.Suspender(mModelParent.ParentScenario.Simulator))
            {
                // A new delegate with the same target and method compares equal, so this removes
                // the handler hooked in AddSkyShading.
                pvSkyShade.PropertyChanged -= new PropertyChangedEventHandler(pvSkyShade_PropertyChanged);
                mSkyShadings.Remove(pvSkyShade);

                if (PvSkyShadeDeleted != null)
                    PvSkyShadeDeleted(pvSkyShade);

                mHourlyShadingSamplesDirty = true;
                mModelParent.ParentScenario.Simulator.SetEverythingDirty();
            }
        }
        
        /// <summary>
        /// Returns, for every interval of the year, a shading factor for each requested location,
        /// or null as soon as SuspendCheck returns true. Locations default to 1.0; with no skyline
        /// samples every value stays 1.0.
        /// </summary>
        public BelroVel.MgSunYear<Dictionary<System.Windows.Point, float>> GetInterpolatedShading(List<System.Windows.Point> locations, PvEngineInterface.SuspendCheckAction SuspendCheck)
        {
            Session session = this.ParentModel.ParentScenario.ParentScenarioManager.ParentSession;

            // The result shares the session's site and interval constants. Each sample's shading
            // is later indexed with the same month, day and interval numbers, so the two layouts
            // must match.
            var result = new BelroVel.MgSunYear<Dictionary<System.Windows.Point, float>>(session.Latitude, session.Longitude, session.TimeZone, BelroVel.MgSession.SUNPATHS_DAY_INTERVAL, BelroVel.MgSession.HOURLY_INTERVALS);
            if (SuspendCheck()) return null;

            // Initialize all the values to 1.0;
            foreach (BelroVel.MgSunMonth<Dictionary<System.Windows.Point, float>> r in result.Months)
            {
                if (SuspendCheck()) return null;

                foreach (BelroVel.MgSunDay<Dictionary<System.Windows.Point, float>> s in r.Days)
                {
                    if (SuspendCheck()) return null;

                    for (int i = 0; i < s.Intervals.Length; i++)
                    {
                        if (SuspendCheck()) return null;

                        // Every interval gets its own dictionary keyed by location; repeated
                        // locations in the list share one entry.
                        s.Intervals[i] = new Dictionary<System.Windows.Point, float>();

                        foreach (System.Windows.Point p in locations)
                        {
                            if (SuspendCheck()) return null;

                            s.Intervals[i][p] = 1.0f;
                        }
                    }
                }
            }

            if (SuspendCheck()) return null;

            // Reading the property may rebuild the samples from the skylines under the shared
            // lock.
            var shadingSamples = this.HourlyShadingSamples;
            if (shadingSamples.Count > 0)
            {
                // Set shading values based on exact locations or weighted averages
                foreach (var p in locations)
                {
                    if (SuspendCheck()) return null;

                    // One weight per sample; they sum to 1, so the result is a weighted average of
                    // the sample shadings.
                    var weights = new double[shadingSamples.Count];

                    // See if p lies within  small epsilon of any shadingSamples positions.
                    var foundExact = false;
                    for (int i = 0; i < shadingSamples.Count; i++)
                    {
                        if (SuspendCheck()) return null;

                        var deltaX = p.X - shadingSamples[i].position.X;
                        var deltaY = p.Y - shadingSamples[i].position.Y;

                        var epsilon = .2;
                        // Within 0.2 units (squared distance under 0.04) the first such sample
                        // gets weight 1 and all others keep 0, so that sample's values are copied
                        // exactly.
                        if (deltaX * deltaX + deltaY * deltaY < epsilon * epsilon)
                        {
                            weights[i] = 1.0;
                            foundExact = true;
                            break;
                        }
                    }

                    if (!foundExact) // Interpolate using 1/r^2 formula
                    {
                        if (SuspendCheck()) return null;

                        var tempWeights = new double[shadingSamples.Count];
                        for (int i = 0; i < shadingSamples.Count; i++)
                        {
                            if (SuspendCheck()) return null;

                            var deltaX = p.X - shadingSamples[i].position.X;
                            var deltaY = p.Y - shadingSamples[i].position.Y;
                            // Inverse-square distance: samples at distances 1 and 2 get raw
                            // weights 1 and 0.25, normalised below to 0.8 and 0.2.
                            tempWeights[i] = 1.0 / (deltaX * deltaX + deltaY * deltaY);
                        }

                        var total = 0.0;
                        for (int i = 0; i < shadingSamples.Count; i++)
                            total += tempWeights[i];

                        for (int i = 0; i < shadingSamples.Count; i++)
                            weights[i] = tempWeights[i] / total;
                    }

                    // For all sun months, days, and intervals, set the point p to be the weighted average.
                    for (int m = 0; m < result.Months.Length; m++)
                    {
                        if (SuspendCheck()) return null;

                        for (int d = 0; d < result.Months[m].Days.Length; d++)
                        {
                            if (SuspendCheck()) return null;

                            for (int i = 0; i < result.Months[m].Days[d].Intervals.Length; i++)
                            {
                                if (SuspendCheck()) return null;

                                var avgWeight = 0.0;
                                for (int j = 0; j < shadingSamples.Count; j++)
                                {
                                    if (SuspendCheck()) return null;

                                    // Indexes each sample's year with the result's month, day and
                                    // interval counters, which relies on both years having the
                                    // same structure.
                                    var interval = shadingSamples[j].shading.Months[m].Days[d].Intervals[i];
                                    avgWeight += interval * weights[j];
                                }

                                if (SuspendCheck()) return null;

                                // A NaN average is stored as 0.0.
                                if (double.IsNaN(avgWeight))
                                    result.Months[m].Days[d].Intervals[i][p] = 0.0f;
                                else
                                    result.Months[m].Days[d].Intervals[i][p] = (float)avgWeight;
                            }
                        }

                        if (SuspendCheck()) return null;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the coloured map only when ProcessInsolMap is on; otherwise, or when SuspendCheck
        /// returns true, it returns null. A non-null debugHourWindow maps a single hour in grey
        /// instead of the whole year in colour.
        /// </summary>
        public InsolMapBmpInfo CreateInsolationMapBmp(PvEngineInterface.SuspendCheckAction SuspendCheck, DateTime? debugHourWindow)
        {
            if (!mProcessInsolMap)
                return null;

            // Planes wider or deeper than 20 units are scaled to about 40 pixels across: X = 100
            // gives unit 0.4 and width (int)40 + 1 = 41. Smaller planes get one pixel per unit.
            double unit = 1.0;
            if (mSize.X > 20.0) unit = 40.0 / mSize.X;
            double depth = 1.0;
            if (mSize.Z > 20.0) depth = 40.0 / mSize.Z;

            // Create the bmp (in memory first) of dimensions corresponding to the size of the plane
            var  bmp = new InsolMapBmpInfo(new System.Drawing.Size((int)(this.mSize.X * unit) + 1, (int)(this.mSize.Z * depth) + 1));

            if (SuspendCheck()) return null;


            // Create the grid of points in Array
            var grid = new List<System.Windows.Point>();
            for (int y = 0; y < bmp.mSize.Height; y++)
            {
                for (int x = 0; x < bmp.mSize.Width; x++)
                {
                    if (SuspendCheck()) return null;

                    // Grid points are in plane coordinates, one per pixel in row-major order.
                    // Dividing by the scale turns pixel (x, y) back into the plane position it
                    // samples.
                    grid.Add(new System.Windows.Point(x / unit, y / depth));
                }
            }

            // The grid's shading factors for every interval of the year; a null here means the
            // work was suspended.
            var tsrfData = GetInterpolatedShading(grid, SuspendCheck);
            if (tsrfData == null)
                return null;

            if (SuspendCheck()) return null;

            // create the intermediary datastructure for computation.
            // An entry for every point in the grid and a corresponding insol vlue.
            var insolRecord = new Dictionary<System.Windows.Point, float>();

            foreach (System.Windows.Point p in grid)
            {
                if (SuspendCheck()) return null;

                // Every grid point starts at zero; Add would throw on a repeated point, and the
                // grid's points are all distinct.
                insolRecord.Add(p, 0.0f);
            }

            if (debugHourWindow != null)
            {
                int m = debugHourWindow.Value.Month - 1;
                int d = debugHourWindow.Value.Day; // 0 based in MG
                int h = debugHourWindow.Value.Hour;

                // Month is 0-based from the date. The day is mapped to its day-bucket by
                // DayInterval and clamped to the month's last bucket.
                int actualD = Math.Min(d / this.HourlyInsolation.DayInterval, this.HourlyInsolation.Months[m].Days.Length - 1);
                
                // The interval index counts hours from that day's sunrise and is clamped to the
                // day's intervals, so hours before sunrise use the first interval.
                int i = h - this.HourlyInsolation.Months[m].Days[actualD].SunRiseHour;
                i = Math.Max(0, i);
                i = Math.Min(i, this.HourlyInsolation.Months[m].Days[actualD].Intervals.Length - 1);

                float insolation = (float)this.HourlyInsolation.Months[m].Days[actualD].Intervals[i].DirectPlusDiffuseIncidentInsolation;

                // The total unshaded insolation here is just this one interval's value, which
                // ComputeMinMaxTsrf later divides by.
                bmp.mTotalUnshadedInsol += insolation;

                // Accumulate the tsrfMonth to the insolation Record.
                var tsrf = tsrfData.Months[m].Days[actualD].Intervals[i];
                foreach (System.Windows.Point p in tsrf.Keys)
                {
                    if (SuspendCheck()) return null;

                    // multiply shading by unshaded insolation
                    insolRecord[p] += tsrf[p] == float.NaN ? 0.0f : tsrf[p] * insolation;
                }
            }
            else
            {
                for (int m = 0; m < tsrfData.Months.Length; m++)
                {
                    if (SuspendCheck()) return null;

                    for (int d = 0; d < tsrfData.Months[m].Days.Length; d++)
                    {
                        if (SuspendCheck()) return null;

                        for (int i = 0; i < tsrfData.Months[m].Days[d].Intervals.Length; i++)
                        {
                            if (SuspendCheck()) return null;

                            float insolation = 0.0f;

                            // The stride of tsrfMonth, containing values for July are represented by a DayInterval.
                            // NOTE that the last DayInterval entry may extend beyond July and into August.
                            int StartDay = d * tsrfData.DayInterval;
                            int DayStride = tsrfData.DayInterval;
                            // The last bucket of a month also covers the month's leftover days:
                            // with DayInterval 7, four buckets and 3 leftover days, the last
                            // bucket sums 10 days.
                            if (d == tsrfData.Months[m].Days.Length - 1)
                            {
                                // extend for leftover
                                DayStride += tsrfData.Months[m].LeftOverDays;
                            }
                            for (int e = 0; e < DayStride; e++)
                            {
                                // Days with no intervals add nothing. A day with fewer intervals
                                // than i contributes its last interval instead.
                                if (this.HourlyInsolation.Months[m].Days[StartDay + e].Intervals.Length >= 1)
                                {
                                    // Shaded monthly insolation interval determined by the mode
                                    int internalHour = Math.Min(i, this.HourlyInsolation.Months[m].Days[StartDay + e].Intervals.Length - 1);
                                    insolation += (float)this.HourlyInsolation.Months[m].Days[StartDay + e].Intervals[internalHour].DirectPlusDiffuseIncidentInsolation;
                                }
                            }

                            // The plane-wide unshaded total adds up over every bucket and
                            // interval; it is the 100% reference for TSRF.
                            bmp.mTotalUnshadedInsol += insolation;

                            // Accumulate the tsrfMonth to the insolation Record.
                            var tsrf = tsrfData.Months[m].Days[d].Intervals[i];
                            foreach (System.Windows.Point p in tsrf.Keys)
                            {
                                if (SuspendCheck()) return null;

                                // multiply shading by unshaded insolation
                                insolRecord[p] += tsrf[p] * insolation;
                            }
                        }
                    }
                }
            }

            if (SuspendCheck()) return null;

            // This could be combined with the above portion of the algorithm, but we wanted to separate the bmp compututation
            //      from the MgInsol.
            bmp.mMaxInsol = 0.0f;
            // The min starts at float.MaxValue and the max at zero, so the first point sets both.
            bmp.mMinInsol = float.MaxValue;
            foreach (System.Windows.Point p in insolRecord.Keys)
            {
                if (SuspendCheck()) return null;

                bmp.mMaxInsol = Math.Max(bmp.mMaxInsol, insolRecord[p]);
                bmp.mMinInsol = Math.Min(bmp.mMinInsol, insolRecord[p]);
            }

            // Debug maps are greyscale: zero hue and saturation with lightness scaled from 0 to
            // the largest accumulated insolation.
            if (debugHourWindow != null)
            {
                foreach (System.Windows.Point p in insolRecord.Keys)
                {
                    if (SuspendCheck()) return null;

                    // insol value ranges from [0, max]
                    double h = 0.0, s = 0.0;

                    double l = insolRecord[p] / bmp.mMaxInsol;

                    if (SuspendCheck()) return null;

                    double red, green, blue;
                    Utility.HslToRgb(h, s, l, out red, out green, out blue);

                    // Multiplying by the scale and rounding recovers the pixel column and row that
                    // produced the grid point.
                    bmp.SetPixel(Convert.ToInt32(Math.Round(p.X * unit)), Convert.ToInt32(Math.Round(p.Y * depth)), (byte)red, (byte)green, (byte)blue);

                    if (SuspendCheck()) return null;
                }
            }
            else
            {
                // The colour scale runs between band-rounded TSRF bounds expressed back in
                // insolation units.
                float minTsrf, maxTsrf;
                ComputeMinMaxTsrf(bmp, out minTsrf, out maxTsrf);

                double minInsol, maxInsol;
                // When both bounds snap to one band, min and max are both zero, so InsolToHsl
                // takes its equal-bounds branch and every pixel gets the same colour.
                if (minTsrf == maxTsrf)
                {
                    minInsol = 0.0;
                    maxInsol = 0.0;
                }
                else
                {
                    // The lower end is pulled down to the floored TSRF band edge in insolation
                    // units, unless the actual minimum is already lower. The upper end stays at
                    // the actual maximum.
                    minInsol = Math.Min(bmp.mMinInsol, minTsrf / 100.0f * bmp.mTotalUnshadedInsol);
                    maxInsol = bmp.mMaxInsol;
                }

                foreach (System.Windows.Point p in insolRecord.Keys)
                {
                    if (SuspendCheck()) return null;

                    double h, s, l;

                    InsolToHsl(insolRecord[p], minInsol, maxInsol, out h, out s, out l);

                    if (SuspendCheck()) return null;

                    double red, green, blue;

                    Utility.HslToRgb(h, s, l, out red, out green, out blue);
                    bmp.SetPixel(Convert.ToInt32(Math.Round(p.X * unit)), Convert.ToInt32(Math.Round(p.Y * depth)), (byte)red, (byte)green, (byte)blue);

                    if (SuspendCheck()) return null;
                }
            }

            return bmp;
        }
        /// <summary>
        /// Maps insolation onto a red-to-yellow HSL scale with hue in degrees and saturation and
        /// lightness as fractions. Equal bounds give a single mid yellow (60, 1, 0.5).
        /// </summary>
        public void InsolToHsl(double insol, double minInsol, double maxInsol, out double h, out double s, out double l)
        {
            if (minInsol == maxInsol)
            {
                h = 60.0;
                s = 1.0;
                l = 0.5;
                return;
            }

            // Position of the value within the range; values above the range are capped at 1,
            // while values below it are left as they are.
            double mixValue = (insol - minInsol) / (maxInsol - minInsol);
            if (mixValue > 1.0)
                mixValue = 1.0;

            if (mixValue >= 0.9)
            {
                // hue == 60
                // sat == 1
                // lum onramp
                h = 60.0;
                s = 1.0;
                // Top tenth of the range: yellow whose lightness follows this quadratic, giving
                // about 0.453 at 0.9 and 0.864 at 1.0, capped at 1.
                l = 43.632 * Math.Pow(mixValue, 2.0) - 78.788 * mixValue + 36.02;
                if (l > 1.0)
                    l = 1.0;
            }    
            else
            {
                // hue == between 0 and 60;
                // sat =1
                // lum == 0.5
                h = 60.0 * mixValue;
                // Below 0.9 the hue is 60 times the mix value, so it stays under 54 and this wrap
                // does not change it.
                if (h >= 360.0)
                    h -= 360.0;
                s = 1;
                // Lightness grows with the value, with a floor of 0.1 before dividing: mix 0.5
                // gives hue 30 and lightness about 0.303.
                l = Math.Max(mixValue, 0.1) / 1.65;
            }
        }

        void pvSkyShade_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Location changes matter: they invalidate the samples, raise
            // PvSkyShadeLocationChanged with the moved shading and dirty the simulator.
            if (PropertyChangeNotifier<PvSkylineShading>.IsProperty(e.PropertyName, s => s.Location))
            {
                using (new ScenarioSimulator.Suspender(mModelParent.ParentScenario.Simulator))
                {
                    mHourlyShadingSamplesDirty = true;

                    if (PvSkyShadeLocationChanged != null)
                        PvSkyShadeLocationChanged((PvSkylineShading)sender);

                    mModelParent.ParentScenario.Simulator.SetEverythingDirty();
                }
            }
        }
        #endregion Class Implementation
        #endregion

        [XmlIgnore]
        internal static System.Windows.Media.Media3D.Model3DGroup s_typicalLayoutPlane3dModel;
        static PvLayoutPlane()
        {
            // Loads the shared layout-plane model once per process from a relative XAML resource
            // dictionary, keyed by the resource's model name.
            var res = System.Windows.Application.LoadComponent(new Uri(Resources.ManagedCore.LayoutPlane3dModelXaml, UriKind.Relative)) as System.Windows.ResourceDictionary;
            s_typicalLayoutPlane3dModel = res[Resources.ManagedCore.Model] as System.Windows.Media.Media3D.Model3DGroup;
            // Freezing makes the shared template read-only so every plane can build its own model
            // from it.
            s_typicalLayoutPlane3dModel.Freeze();
        }
    }
}

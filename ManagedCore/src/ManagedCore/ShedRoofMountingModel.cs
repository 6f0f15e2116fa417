/*
 * Builds the 3D model of one shed roof: a single PV layout plane whose outline, given by its roof
 * vertices, is triangulated into a thin top and bottom face mesh. Either the main constructor or
 * UpdateMissingDeserializeParams sets up that plane and subscribes to the plane, its vertex
 * collection and each vertex. Those handlers then decide whether to rebuild the mesh or only turn
 * it. Triangulation works in a unit square centred on the origin. The scale, translation and
 * rotation transforms on the plane's 3D model then place the mesh at the plane's size, centre,
 * slope and azimuth.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Shapes;
using System.Collections.Specialized;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Windows.Markup;

namespace ManagedCore
{
    using System.Linq;
    using Poly2Tri;

    using Point = System.Windows.Point;
    using Point3D = System.Windows.Media.Media3D.Point3D;
    using Size = System.Windows.Size;
    using Vector3D = System.Windows.Media.Media3D.Vector3D;
    using Vector3DCollection = System.Windows.Media.Media3D.Vector3DCollection;
    using System.Windows.Resources;

    [Serializable]
    public class ShedRoofMountingModel : Mounting3dModel
    {
        public const double MAX_LAYOUT_PLANE_X = 100;
        public const double MAX_LAYOUT_PLANE_Z = 100;
        private PvLayoutPlane _layoutPlane;

        private readonly Size3D _size;
        /// <summary>
        /// Fallback face meshes shared by all instances, loaded once in the static constructor and
        /// used when triangulation throws.
        /// </summary>
        private static readonly MeshGeometry3D _meshGeometry3DTop;
        private static readonly MeshGeometry3D _meshGeometry3DBottom;

        static ShedRoofMountingModel()
        {
            // Loads the resource dictionary built into this assembly; the as casts leave a mesh
            // null if its key is missing or holds another type.
            var resourceDictionary = Application.LoadComponent(new Uri("/ManagedCore;component/3dmodels3.xaml", UriKind.Relative)) as ResourceDictionary;
            _meshGeometry3DTop = resourceDictionary["ShedTopMesh"] as MeshGeometry3D;
            _meshGeometry3DBottom = resourceDictionary["ShedBottomMesh"] as MeshGeometry3D;
        }


        /// <summary>
        /// Builds a 12 x 0.2 x 9 plane, tilts it by the session latitude and turns it toward the
        /// equator: latitude 40 gives slope 40 and azimuth 180, latitude -33 gives slope 33 and
        /// azimuth 0.
        /// </summary>
        public ShedRoofMountingModel(Scenario parentScenario)
            : base(parentScenario)
        {
            _size = new Size3D(12, .2, 9);
            // With Z = 9 this puts the plane centre at a height of 9 / 2 + 1 = 5.5.
            var pointY = _size.Z / 2 + 1;
            // add 1 meter for the difference between layout center point and the upper surface (vertices z coordinates are 0.5 and -0.5) (0 is at the middle)
            _layoutPlane = new PvLayoutPlane(_size, new Point3D(0, pointY, 0), this);
            mPvLayoutPlanes.Add(_layoutPlane);
            _layoutPlane.Slope = Math.Abs(mParentScenario.ParentScenarioManager.ParentSession.Latitude);
            _layoutPlane.Azimuth = mParentScenario.ParentScenarioManager.ParentSession.Latitude >= 0 ? 180 : 0;

            // event handlers
            _layoutPlane.PropertyChanged += LayoutPlanePropertyChanged;
            // Adding or removing vertices triangulates again; the per-vertex subscriptions below
            // cover edits to vertices already present.
            _layoutPlane.RoofVertices.CollectionChanged += OnRoofVerticesOnCollectionChanged;
            foreach (var roofVertice in _layoutPlane.RoofVertices)
            {
                roofVertice.PropertyChanged += RoofVerticePropertyChanged;
            }
            // Builds the first mesh and transforms; with fewer than three vertices it does
            // nothing.
            UpdatePlaneTriangulation();
        }

        /// <summary>
        /// Keeps vertex subscriptions in step with the collection for Add and Remove; other actions
        /// such as Replace or Reset leave subscriptions as they are but still triangulate again.
        /// </summary>
        private void OnRoofVerticesOnCollectionChanged(object o, NotifyCollectionChangedEventArgs eventArgs)
        {
            var notifyCollectionChangedAction = eventArgs.Action;
            switch (notifyCollectionChangedAction)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (RoofVertex roofVertex in eventArgs.NewItems)
                    {
                        roofVertex.PropertyChanged += RoofVerticePropertyChanged;
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (RoofVertex roofVertex in eventArgs.OldItems)
                    {
                        roofVertex.PropertyChanged -= RoofVerticePropertyChanged;
                    }
                    break;
            }
            UpdatePlaneTriangulation();
        }

        private void RoofVerticePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to Vertex moves the outline; other vertex properties are ignored.
            if (PropertyChangeNotifier<RoofVertex>.IsProperty(e.PropertyName, rv => rv.Vertex))
            UpdatePlaneTriangulation();
        }

        /// <summary>
        /// Leaves _layoutPlane unset and wires no handlers, so UpdateMissingDeserializeParams must
        /// run before any handler or triangulation code.
        /// </summary>
        public ShedRoofMountingModel()
        {
            _size = new Size3D(12, .2, 9);
        }

        public override void UpdateMissingDeserializeParams(Scenario parentScenario)
        {
            base.UpdateMissingDeserializeParams(parentScenario);

            // The first plane in the list is taken as the shed's plane, so the list must hold at
            // least one plane once the base call has run.
            _layoutPlane = mPvLayoutPlanes[0];
            // event handlers
            _layoutPlane.PropertyChanged += LayoutPlanePropertyChanged;
            _layoutPlane.RoofVertices.CollectionChanged += OnRoofVerticesOnCollectionChanged;
            foreach (var roofVertice in _layoutPlane.RoofVertices)
            {
                roofVertice.PropertyChanged += RoofVerticePropertyChanged;
            }
            UpdatePlaneTriangulation();
        }

        private void UpdatePlaneTriangulation()
        {
            // With fewer than three vertices there is no polygon, so the current meshes and
            // transforms are left as they are.
            if (_layoutPlane.RoofVertices.Count < 3)
                return;

            try
            {
                var planeWidth = _layoutPlane.Size.X;
                var planeDepth = _layoutPlane.Size.Z;
                // Maps vertex X by plane width and vertex Y by plane depth (Size.Z) into the unit
                // square: width 12 and X = 3 give 3 / 12 - 0.5 = -0.25, depth 9 and Y = 9 give
                // 0.5.
                var polygonPoints = _layoutPlane.RoofVertices.Select(roofVertex =>
                    {
                        var point = roofVertex.Vertex;
                        // transform from [0..max] to [-0.5..0.5]
                        return new PolygonPoint((1.0 * point.X) / planeWidth - 0.5, (1.0 * roofVertex.Vertex.Y) / planeDepth - 0.5);
                    });
                Polygon polygon = new Polygon(polygonPoints.ToList());
                // Fills polygon.Triangles; an outline it cannot handle throws and lands in the
                // catch below.
                P2T.Triangulate(polygon);

                // create top plane mesh
                int positions = 0;
                int count2 = 0;

                // The positionsCollection variables hold the normals and the triangleIndices
                // variables hold the positions, as the initializers further down show.
                var positionsCollectionTop = new Vector3DCollection();
                var positionsCollectionBottom = new Vector3DCollection();

                var triangleIndicesTop = new Point3DCollection();
                var triangleIndicesBottom = new Point3DCollection();

                var triangleCollectionTop = new Int32Collection();
                var triangleCollectionBottom = new Int32Collection();

                // Each triangle gets three new vertices with a flat normal, so no vertex is shared
                // and the index lists just count 0, 1, 2 and so on.
                foreach (var triangle in polygon.Triangles)
                {
                    // The top face takes the points in reverse order and the bottom face in
                    // forward order, giving the two faces opposite winding to match their +Y and
                    // -Y normals.
                    for (int i = 2; i >= 0; i--)
                    {
                        // Top at y 0.5 and bottom at 0.4 in unit space; with a Size.Y of 0.2 they
                        // end up at 0.1 and 0.08 after scaling.
                        var point = new Point3D(triangle.Points[i].Xf, .5, triangle.Points[i].Yf);
                        positionsCollectionTop.Add(new Vector3D(0, 1, 0));
                        triangleIndicesTop.Add(point);
                        triangleCollectionTop.Add(positions++);
                    }
                    for (int i = 0; i <= 2; i++)
                    {
                        var point = new Point3D(triangle.Points[i].Xf, .4, triangle.Points[i].Yf);
                        positionsCollectionBottom.Add(new Vector3D(0, -1, 0));
                        triangleIndicesBottom.Add(point);
                        triangleCollectionBottom.Add(count2++);
                    }
                }
                var meshGeometry3DTop = new MeshGeometry3D
                    {
                        Positions = triangleIndicesTop,
                        TriangleIndices = triangleCollectionTop,
                        Normals = positionsCollectionTop
                    };
                _layoutPlane.LayoutPlane3dModel.ActualTopFaceGeometry.Geometry = meshGeometry3DTop;
                var meshGeometry3DBottom = new MeshGeometry3D
                    {
                        Positions = triangleIndicesBottom,
                        TriangleIndices = triangleCollectionBottom,
                        Normals = positionsCollectionBottom
                    };
                _layoutPlane.LayoutPlane3dModel.ActualBottomFaceGeometry.Geometry = meshGeometry3DBottom;
            }
            catch (Exception)
            {
                // Any failure puts the static fallback meshes in place rather than a partly built
                // surface.
                _layoutPlane.LayoutPlane3dModel.ActualTopFaceGeometry.Geometry = _meshGeometry3DTop;
                _layoutPlane.LayoutPlane3dModel.ActualBottomFaceGeometry.Geometry = _meshGeometry3DBottom;
            }
            
            // Transforms are refreshed whether triangulation succeeded or fell back.
            UpdateScaleAndTranslationTransforms();
            UpdateRotationTransforms();
        }

        /// <summary>
        /// Slope and Azimuth only change the orientation, so the rotation update is enough. Size
        /// needs a full rebuild because the vertex mapping divides by it. Any other property is
        /// ignored here.
        /// </summary>
        private void LayoutPlanePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            bool isRelevantProperty =
                PropertyChangeNotifier<PvLayoutPlane>.IsProperty(e.PropertyName, p => p.Slope) ||
                PropertyChangeNotifier<PvLayoutPlane>.IsProperty(e.PropertyName, p => p.Azimuth);
            if (isRelevantProperty)
            {
                // no need to recompute triangulation, only the rotation transform
                UpdateRotationTransforms();
                return;
            }

            if (PropertyChangeNotifier<PvLayoutPlane>.IsProperty(e.PropertyName, p => p.Size))
                UpdatePlaneTriangulation();
        }

        /// <summary>
        /// Tilts about the X axis by Slope degrees around the plane centre, then turns about the Y
        /// axis by the angle CoordinateSpace derives from Azimuth.
        /// </summary>
        private void UpdateRotationTransforms()
        {
            _layoutPlane.LayoutPlane3dModel.TiltRotateTransform.Rotation =
                new AxisAngleRotation3D(new Vector3D(1, 0, 0), _layoutPlane.Slope);
            _layoutPlane.LayoutPlane3dModel.TiltRotateTransform.CenterX = _layoutPlane.CenterPt.X;
            _layoutPlane.LayoutPlane3dModel.TiltRotateTransform.CenterY = _layoutPlane.CenterPt.Y;
            _layoutPlane.LayoutPlane3dModel.TiltRotateTransform.CenterZ = _layoutPlane.CenterPt.Z;
            var yAxisAngle = CoordinateSpace.AzimuthToYAxisAngle(_layoutPlane.Azimuth);
            _layoutPlane.LayoutPlane3dModel.AzimuthRotateTransform.Rotation =
                new AxisAngleRotation3D(new Vector3D(0, 1, 0), yAxisAngle);
        }


        /// <summary>
        /// Stretches the unit-square mesh to the plane's Size and moves it to CenterPt; the mesh
        /// data itself stays in unit coordinates.
        /// </summary>
        private void UpdateScaleAndTranslationTransforms()
        {
            var planeScaleTransform = _layoutPlane.LayoutPlane3dModel.PlaneOnlyScaleTransform;
            var planeTranslationTransform = _layoutPlane.LayoutPlane3dModel.TranslateTransform;

            planeScaleTransform.ScaleX = _layoutPlane.Size.X;
            planeScaleTransform.ScaleY = _layoutPlane.Size.Y;
            planeScaleTransform.ScaleZ = _layoutPlane.Size.Z;

            planeTranslationTransform.OffsetX = _layoutPlane.CenterPt.X;
            planeTranslationTransform.OffsetY = _layoutPlane.CenterPt.Y;
            planeTranslationTransform.OffsetZ = _layoutPlane.CenterPt.Z;
        }

        /// <summary>
        /// Both limits are fixed at 100 for this model and are left out of XML serialization.
        /// </summary>
        [XmlIgnore]
        public override double MaxPlaneWidth
        {
            get { return MAX_LAYOUT_PLANE_X; }
        }

        [XmlIgnore]
        public override double MaxPlaneHeight
        {
            get { return MAX_LAYOUT_PLANE_Z; }
        }
    }
}

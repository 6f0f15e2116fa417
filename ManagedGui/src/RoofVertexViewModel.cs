/*
 * Keeps one corner of a roof outline on screen in step with its model vertex. It moves the
 * matching line segment of the controller's layout plane outline and works out the edge length,
 * edge rotation and interior angle annotations for this corner and its neighbours. Changes come
 * from the model's Vertex notification and from display unit changes, and both end up reassigning
 * PosRelOrigin, whose setter does all the annotation work and then updates the previous, next and
 * second-neighbour corners. The interior side of a corner is found by probing a point a short way
 * along each angle bisector with FillContains on the layout plane geometry, so that geometry must
 * already hold the current outline. GenerateMarginSetbackGeometry separately builds a filled
 * strip, as wide as the controller's setback distance, along the edge from this corner to the
 * next.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ManagedCore;
using System.Windows.Documents;
using System.ComponentModel;

namespace ManagedGui
{
    public class RoofVertexViewModel : PropertyChangeNotifier<RoofVertexViewModel>
    {
        /// <summary>
        /// Segment of the layout plane outline whose end point the PosRelOrigin setter moves to
        /// this corner's position; it is passed in, not created here.
        /// </summary>
        private readonly LineSegment _point;
        /// <summary>
        /// Geometry holding the margin setback strip; its only figure is _pathFigure, which the
        /// constructor adds.
        /// </summary>
        private readonly PathGeometry _marginSetbackGeometry = new PathGeometry();
        private readonly PathFigure _pathFigure = new PathFigure();
        private readonly PvLayoutPlaneController _pvLayoutPlaneController;
        private readonly RoofVertex _roofVertex;
        private double _angleToRotateDistanceAnnotation;
        private double _distanceToNextVertex;
        private bool _isSelected;
        private Point _posRelOrigin;
        private double _vertexAngle;
        private Point _vertexAngleAnnotationLocation;
        private int _vertexNumber;
        /// <summary>
        /// Each PosRelOrigin recompute writes the same value into every vertex view model, either
        /// DISPLAY_SIZE or 0.
        /// </summary>
        private double _angleToRotateDistanceAnnotationShift;
        private Adorner _annotationAdorner;
        private PathNoModuleZoneViewModel _pathNoModuleZoneViewModel;

        public RoofVertexViewModel(RoofVertex roofVertex, LineSegment lineSegment, 
            int vertexNumber, PvLayoutPlaneController pvLayoutPlaneController)
        {
            // PropertyChangedEventManager subscribes weakly, so the Units singleton does not keep
            // this view model alive; ChangeTheUnits reacts only to the DisplayUnit property.
            PropertyChangedEventManager.AddHandler(Units.Instance, ChangeTheUnits, string.Empty);
            _pvLayoutPlaneController = pvLayoutPlaneController;
            _roofVertex = roofVertex;
            // Neighbours reach this view model through RoofVertex.ViewModel; while it is not a
            // RoofVertexViewModel they treat this corner as absent and skip the annotations that
            // need it.
            _roofVertex.ViewModel = this;
            _point = lineSegment;
            _vertexNumber = vertexNumber;
            _roofVertex.PropertyChanged += OnRoofVertexPropertyChanged;
            // Runs the full setter, so _point, the controller and the model must already be
            // assigned. While a neighbour has no view model, only the edge values that can be
            // computed are set and the angle step is skipped.
            PosRelOrigin = _roofVertex.Vertex;
            _pathFigure.IsClosed = true;
            _marginSetbackGeometry.Figures.Add(_pathFigure);
        }

        public Adorner AnnotationAdorner
        {
            get { return _annotationAdorner; }
            set { _annotationAdorner = value; }
        }

        public PvLayoutPlaneController PvLayoutPlaneController
        {
            get { return _pvLayoutPlaneController; }
        }

        public PathNoModuleZoneViewModel PathNoModuleZoneViewModel
        {
            get { return _pathNoModuleZoneViewModel; }
            set { _pathNoModuleZoneViewModel = value; }
        }

        public LineSegment LineSegment
        {
            get { return _point; }
        }

        public int VertexNumber
        {
            get { return _vertexNumber; }
            set
            {
                _vertexNumber = value;
                Notify(x => x.VertexNumber);
            }
        }

        public bool IsFirstVertex
        {
            get { return VertexNumber == 0; }
        }

        public Point VertexAngleAnnotationLocation
        {
            get { return _vertexAngleAnnotationLocation; }
            set
            {
                _vertexAngleAnnotationLocation = value;
                Notify(x => x.VertexAngleAnnotationLocation);
            }
        }

        public Point PosRelOrigin
        {
            get { return _posRelOrigin; }
            set
            {
                _posRelOrigin = value;
                Notify(x => x.PosRelOrigin);
                // Moves the outline corner itself, then invalidates the Segments property of the
                // outline's first figure so that figure refreshes after the segment change.
                _point.Point = value;
                _pvLayoutPlaneController.LayoutPlaneGeometry.Figures[0].InvalidateProperty(PathFigure.SegmentsProperty);

                Vector toNext = new Vector();
                Vector toPrevious = new Vector();
                bool hasNext = false;
                bool hasPrevious = false;
                RoofVertexViewModel next = RoofVertex.NextVertex.ViewModel as RoofVertexViewModel;
                RoofVertexViewModel previous = RoofVertex.PreviousVertex.ViewModel as RoofVertexViewModel;

                if (next != null)
                {
                    // Annotation for the edge to the next corner: its length and its direction as
                    // a signed angle in degrees from the +X axis. For example, a next corner
                    // straight along +Y gives 90.
                    DistanceToNextVertex = Utility.GetDistance(PosRelOrigin, next.PosRelOrigin);
                    toNext = next.PosRelOrigin - PosRelOrigin;
                    toNext.Normalize();
                    hasNext = true;
                    AngleToRotateDistanceAnnotation = Vector.AngleBetween(new Vector(1, 0), toNext);
                }
                if (previous != null)
                {
                    // The previous corner owns the edge that ends here, so its length and rotation
                    // are updated too. toPrevious points backward along that edge, which is why
                    // 180 is added to its angle.
                    previous.DistanceToNextVertex = Utility.GetDistance(PosRelOrigin, previous.PosRelOrigin);
                    toPrevious = previous.PosRelOrigin - PosRelOrigin;
                    toPrevious.Normalize();
                    hasPrevious = true;
                    previous.AngleToRotateDistanceAnnotation = Vector.AngleBetween(new Vector(1, 0), toPrevious) + 180;
                }
                // The corner angle needs both edge directions.
                if (!hasNext || !hasPrevious)
                    return;

                double angle;
                Point annotationLocation;
                // If the first bisector (the one from toPrevious) points inside, every vertex gets
                // the DISPLAY_SIZE shift; otherwise every shift is reset to 0. When no bisector
                // points inward, the angle becomes NaN and the old annotation location is kept.
                bool? inside = FindInnerAngle(PosRelOrigin, toPrevious, toNext, out angle, out annotationLocation);
                if (inside == null)
                {
                    VertexAngle = double.NaN;
                    foreach (RoofVertexViewModel viewModel in PvLayoutPlaneController.GetRoofVertexViewModels())
                        viewModel.AngleToRotateDistanceAnnotationShift = 0;
                }
                else if (inside.Value)
                {
                    VertexAngleAnnotationLocation = annotationLocation;
                    VertexAngle = angle;
                    foreach (RoofVertexViewModel viewModel in PvLayoutPlaneController.GetRoofVertexViewModels())
                        viewModel.AngleToRotateDistanceAnnotationShift = RoofVertexAdorner.DISPLAY_SIZE;
                }
                else
                {
                    VertexAngleAnnotationLocation = annotationLocation;
                    VertexAngle = angle;
                    foreach (RoofVertexViewModel viewModel in PvLayoutPlaneController.GetRoofVertexViewModels())
                        viewModel.AngleToRotateDistanceAnnotationShift = 0;
                }

                // Moving this corner also changes the angles at the next and previous corners, so
                // each is recomputed from its own two edges; this needs the second neighbour's
                // view model.
                RoofVertexViewModel nextNext = RoofVertex.NextVertex.NextVertex.ViewModel as RoofVertexViewModel;
                if (nextNext != null)
                {
                    Vector nextToNextNext = nextNext.PosRelOrigin - next.PosRelOrigin;
                    nextToNextNext.Normalize();
                    Vector nextToThis = PosRelOrigin - next.PosRelOrigin;
                    nextToThis.Normalize();
                    UpdateNeighbourAngle(next, nextToThis, nextToNextNext);
                }

                // For the previous corner the two directions are passed in swapped order.
                // FindInnerAngle still takes the sweep whose bisector points inside, and
                // UpdateNeighbourAngle only checks whether the result is null.
                RoofVertexViewModel previousPrevious = RoofVertex.PreviousVertex.PreviousVertex.ViewModel as RoofVertexViewModel;
                if (previousPrevious != null)
                {
                    Vector previousToPreviousPrevious = previousPrevious.PosRelOrigin - previous.PosRelOrigin;
                    previousToPreviousPrevious.Normalize();
                    Vector previousToThis = PosRelOrigin - previous.PosRelOrigin;
                    previousToThis.Normalize();
                    UpdateNeighbourAngle(previous, previousToThis, previousToPreviousPrevious);
                }
            }
        }

        public double VertexAngle
        {
            get { return _vertexAngle; }
            set
            {
                _vertexAngle = value;
                Notify(x => x.VertexAngle);
            }
        }

        public double AngleToRotateDistanceAnnotation
        {
            get { return _angleToRotateDistanceAnnotation; }
            set
            {
                _angleToRotateDistanceAnnotation = value;
                Notify(x => x.AngleToRotateDistanceAnnotation);
            }
        }

        public double AngleToRotateDistanceAnnotationShift
        {
            get { return _angleToRotateDistanceAnnotationShift; }
            set
            {
                _angleToRotateDistanceAnnotationShift = value;
                Notify(x => x.AngleToRotateDistanceAnnotationShift);
            }
        }

        /// <summary>
        /// Length of the edge from this corner to the next, in the units of PosRelOrigin; the next
        /// corner's setter also writes it.
        /// </summary>
        public double DistanceToNextVertex
        {
            get { return _distanceToNextVertex; }
            set
            {
                _distanceToNextVertex = value;
                Notify(x => x.DistanceToNextVertex);
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                Notify(x => x.IsSelected);
            }
        }

        public RoofVertex RoofVertex
        {
            get { return _roofVertex; }
        }

        /// <summary>
        /// Read straight from the model, whereas PosRelOrigin is a stored copy.
        /// </summary>
        public Point Vertex
        {
            get { return _roofVertex.Vertex; }
        }

        public PathGeometry MarginSetbackGeometry
        {
            get { return _marginSetbackGeometry; }
        }

        private void ChangeTheUnits(object sender, PropertyChangedEventArgs e)
        {
            // Only a DisplayUnit change triggers a recompute; other Units properties are ignored.
            if (e.PropertyName == "DisplayUnit")
            {
                UpdateAnnotations();
            }
        }

        public void UpdateAnnotations()
        {
            // Assigning the value to itself reruns the PosRelOrigin setter, which raises change
            // notifications for the distance, angle and location properties of this corner and its
            // neighbours so their bindings read them again.
            PosRelOrigin = PosRelOrigin;
        }

        /// <summary>
        /// Sets a neighbour's angle and annotation location. On a null result only the angle
        /// becomes NaN and the old location is kept, and the neighbour's shift is never touched
        /// here.
        /// </summary>
        private void UpdateNeighbourAngle(RoofVertexViewModel neighbour, Vector toPrevious, Vector toNext)
        {
            double angle;
            Point annotationLocation;
            bool? inside = FindInnerAngle(neighbour.PosRelOrigin, toPrevious, toNext, out angle, out annotationLocation);
            if (inside == null)
            {
                neighbour.VertexAngle = double.NaN;
                return;
            }
            neighbour.VertexAngleAnnotationLocation = annotationLocation;
            neighbour.VertexAngle = angle;
        }

        // Returns null when neither bisector points into the plane, true when the first one does, false otherwise.
        private bool? FindInnerAngle(Point position, Vector toPrevious, Vector toNext, out double angle, out Point annotationLocation)
        {
            // AngleBetween returns a signed angle in degrees, and adding 360 to a negative one
            // gives a sweep between 0 and 360. The two sweeps add up to 360: toPrevious (1,0) and
            // toNext (0,1) give angleCCW 90 and angleCW 270.
            double angleCCW = Vector.AngleBetween(toPrevious, toNext);
            if (angleCCW < 0)
                angleCCW = 360 + angleCCW;
            double angleCW = Vector.AngleBetween(toNext, toPrevious);
            if (angleCW < 0)
                angleCW = 360 + angleCW;

            // Each direction is turned by half of its own sweep, so the two bisectors point into
            // opposite sectors. In the example, (1,0) turned 45 degrees gives (0.707,0.707) and
            // (0,1) turned 135 degrees gives (-0.707,-0.707).
            Vector innerBisectP1 = Roll(toPrevious, DegreesToRadians(angleCCW / 2.0));
            innerBisectP1.Normalize();
            Vector innerBisectP2 = Roll(toNext, DegreesToRadians(angleCW / 2.0));
            innerBisectP2.Normalize();

            // Each probe sits 0.1 units along a bisector and is tested with a 0.0001 absolute
            // tolerance; the sector whose probe lies in the filled layout plane is the interior
            // one.
            bool iscw = _pvLayoutPlaneController.LayoutPlaneGeometry.FillContains(position + .1 * innerBisectP1, 0.0001,
                                                                                  ToleranceType.Absolute);
            bool isccw = _pvLayoutPlaneController.LayoutPlaneGeometry.FillContains(position + .1 * innerBisectP2, 0.0001,
                                                                                   ToleranceType.Absolute);
            if (!isccw && !iscw)
            {
                angle = double.NaN;
                annotationLocation = new Point();
                return null;
            }
            // If both probes are inside, the first bisector wins. The annotation goes 0.7 units
            // along the chosen bisector, and the matching sweep becomes the angle.
            if (iscw)
            {
                angle = angleCCW;
                annotationLocation = position + .7 * innerBisectP1;
                return true;
            }
            angle = angleCW;
            annotationLocation = position + .7 * innerBisectP2;
            return false;
        }

        /// <summary>
        /// For example, 90 becomes pi/2.
        /// </summary>
        static double DegreesToRadians(double angle)
        {
            return (Math.PI * angle) / 180.0;
        }

        /// <summary>
        /// Standard rotation matrix applied to v1; the angle is in radians as Math.Cos and Math.Sin
        /// expect, so callers convert with DegreesToRadians first. Length is kept: (1,0) turned by
        /// pi/2 gives about (0,1).
        /// </summary>
        public static Vector Roll(Vector v1, double degree)
        {
            double xPrime = v1.X * Math.Cos(degree) - v1.Y * Math.Sin(degree);
            double yPrime = v1.X * Math.Sin(degree) + v1.Y * Math.Cos(degree);
            return new Vector(xPrime, yPrime);
        }

        public void GenerateMarginSetbackGeometry()
        {
            // A zero setback width clears the strip instead of building a flat one.
            if (_pvLayoutPlaneController.MarginSetbackDistance == 0)
            {
                _pathFigure.Segments.Clear();
                return;
            }
            // Unit directions from this corner toward its previous and next corners, then the same
            // bisector probing as in FindInnerAngle to find the interior side.
            Point vertex = _roofVertex.PreviousVertex.Vertex;
            Vector p1 = new Vector(vertex.X - _roofVertex.Vertex.X, _roofVertex.PreviousVertex.Vertex.Y - _roofVertex.Vertex.Y);
            p1.Normalize();
            Point vertex1 = _roofVertex.NextVertex.Vertex;
            Vector p2 = new Vector(vertex1.X - _roofVertex.Vertex.X, _roofVertex.NextVertex.Vertex.Y - _roofVertex.Vertex.Y);
            p2.Normalize();
            double angleCCW = Vector.AngleBetween(p1, p2);
            if (angleCCW < 0)
                angleCCW = 360 + angleCCW;
            double angleCW = Vector.AngleBetween(p2, p1);
            if (angleCW < 0)
                angleCW = 360 + angleCW;
            double angleCCWDivBy2 = angleCCW/2.0;
            double angleCWDivBy2 = angleCW/2.0;

            Vector innerBisectP1 = Roll(p1, DegreesToRadians(angleCCWDivBy2));
            innerBisectP1.Normalize();
            Vector innerBisectP2 = Roll(p2, DegreesToRadians(angleCWDivBy2));
            innerBisectP2.Normalize();
            Point testPoint = _roofVertex.Vertex + .1 * innerBisectP1;
            Point testPoint1 = _roofVertex.Vertex + .1 * innerBisectP2;

            bool iscw = _pvLayoutPlaneController.LayoutPlaneGeometry.FillContains(testPoint, 0.0001,
                                                                                  ToleranceType.Absolute);
            bool isccw = _pvLayoutPlaneController.LayoutPlaneGeometry.FillContains(testPoint1, 0.0001,
                                                                                  ToleranceType.Absolute);
            // With no inward bisector at this corner the strip cannot be placed, so it is cleared.
            if (!isccw && !iscw)
            {
                _pathFigure.Segments.Clear();
                return;
            }
            Point pt1 = _roofVertex.Vertex;
            Point pt2;
            if (iscw)
            {
                // Moving d / sin(half angle) along the bisector puts pt2 at distance d from both
                // edges of the corner. A 90 degree corner with d = 1 gives 1 / sin 45 ≈ 1.414, and
                // a straight 180 degree corner gives exactly d.
                double length = _pvLayoutPlaneController.MarginSetbackDistance/
                                Math.Sin(DegreesToRadians(angleCCWDivBy2));
                pt2 = _roofVertex.Vertex + length*innerBisectP1;
            }
            else
            {
                double length = _pvLayoutPlaneController.MarginSetbackDistance/
                                Math.Sin(DegreesToRadians(angleCWDivBy2));
                pt2 = _roofVertex.Vertex + length*innerBisectP2;
            }
            // The same steps at the next corner, with directions toward this corner and toward the
            // corner after next.
            vertex1 = _roofVertex.Vertex;
            p1 = new Vector(vertex1.X - _roofVertex.NextVertex.Vertex.X, _roofVertex.Vertex.Y - _roofVertex.NextVertex.Vertex.Y);
            p1.Normalize();
            vertex = _roofVertex.NextVertex.NextVertex.Vertex;
            p2 = new Vector(vertex.X - _roofVertex.NextVertex.Vertex.X, _roofVertex.NextVertex.NextVertex.Vertex.Y - _roofVertex.NextVertex.Vertex.Y);
            p2.Normalize();
            angleCCW = Vector.AngleBetween(p1, p2);
            if (angleCCW < 0)
                angleCCW = 360 + angleCCW;
            angleCW = Vector.AngleBetween(p2, p1);
            if (angleCW < 0)
                angleCW = 360 + angleCW;
            angleCCWDivBy2 = angleCCW/2.0;
            angleCWDivBy2 = angleCW/2.0;

            innerBisectP1 = Roll(p1, DegreesToRadians(angleCCWDivBy2));
            innerBisectP1.Normalize();
            innerBisectP2 = Roll(p2, DegreesToRadians(angleCWDivBy2));
            innerBisectP2.Normalize();
            testPoint = _roofVertex.NextVertex.Vertex + .1*innerBisectP1;
            testPoint1 = _roofVertex.NextVertex.Vertex + .1*innerBisectP2;

            iscw = _pvLayoutPlaneController.LayoutPlaneGeometry.FillContains(testPoint, 0.0001,
                                                                                   ToleranceType.Absolute);
            isccw = _pvLayoutPlaneController.LayoutPlaneGeometry.FillContains(testPoint1, 0.0001,
                                                                                   ToleranceType.Absolute);
            // If the next corner has no inward bisector either, the strip is cleared and the
            // earlier pt2 is dropped.
            if (!isccw && !iscw)
            {
                _pathFigure.Segments.Clear();
                return;
            }
            Point pt3 = _roofVertex.NextVertex.Vertex;
            Point pt4;
            if (iscw)
            {
                double length = _pvLayoutPlaneController.MarginSetbackDistance/
                                Math.Sin(DegreesToRadians(angleCCWDivBy2));
                pt4 = _roofVertex.NextVertex.Vertex + length*innerBisectP1;
            }
            else
            {
                double length = _pvLayoutPlaneController.MarginSetbackDistance/
                                Math.Sin(DegreesToRadians(angleCWDivBy2));
                pt4 = _roofVertex.NextVertex.Vertex + length*innerBisectP2;
            }
            // Old segments are cleared so that repeated calls replace the strip instead of adding
            // to it.
            _pathFigure.Segments.Clear();

            // Closed quadrilateral running from this corner to its inset point, then the next
            // corner's inset point, then the next corner: a band of width d along the edge to the
            // next corner. The segments are not stroked, so only the fill shows.
            _pathFigure.StartPoint = pt1;
            _pathFigure.Segments.Add(new LineSegment(pt2, false));
            _pathFigure.Segments.Add(new LineSegment(pt4, false));
            _pathFigure.Segments.Add(new LineSegment(pt3, false));
            
        }

        private void OnRoofVertexPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string s = e.PropertyName;
            // Only a change of the model's Vertex is handled.
            if (PropertyChangeNotifier<RoofVertex>.IsProperty(s, r => r.Vertex))
            {
                Notify(x => x.Vertex);
                // Copies the new model position into the view, which reruns every annotation
                // update and moves the outline segment. The setback geometries are regenerated
                // afterward because they probe that updated outline, and both this corner's strip
                // and the previous corner's strip depend on this position.
                PosRelOrigin = Vertex; 
                _pvLayoutPlaneController.GenerateAllMarginSetbackGeometries();
            }
        }
    }
}

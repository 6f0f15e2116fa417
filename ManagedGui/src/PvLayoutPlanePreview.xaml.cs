/*
 * Draws a layout plane on one canvas as stacked layers: outline at z-index 0, plane rectangle 1,
 * roof path 2, roof edges 3, roof vertices 4, no-module zones 5 and modules 6, with the string
 * numbers in an adorner above them all. Callers add edges, vertices and modules through the Add
 * methods. Each method keeps its element in a list for its kind, so the matching Remove or Clear
 * method takes exactly those elements off the canvas. When DataContext becomes a
 * SuperWizardViewModel, the control rebuilds the zones, rebinds the plane and roof, and replaces
 * the string adorner if ShowStrings is set.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using ManagedCore;
using ManagedGui.ViewModels;

namespace ManagedGui
{
    /// <summary>
    /// Preview of a layout plane with its modules, roof outline, roof edges, roof vertices and no-module zones.
    /// </summary>
    public partial class PvLayoutPlanePreview : UserControl
    {
        /// <summary>
        /// Defaults to false. It is read only when DataContext changes, so it must be set before
        /// that change for an adorner to be created.
        /// </summary>
        private static readonly DependencyProperty ShowStringsProperty =
            DependencyProperty.Register("ShowStrings", typeof(bool), typeof(PvLayoutPlanePreview), new UIPropertyMetadata(false));

        private static readonly DependencyProperty ShowRoofProperty =
            DependencyProperty.Register("ShowRoof", typeof(bool), typeof(PvLayoutPlanePreview), new UIPropertyMetadata(false));

        /// <summary>
        /// These lists record what the Add methods put on the canvas. The Clear methods remove only
        /// those elements and leave the outline, plane rectangle and roof path in place.
        /// </summary>
        private readonly List<Shape> _NoModuleZoneShapes = new List<Shape>();
        private readonly Style _PvModuleStyle;
        private readonly Brush _PreviewBrush;
        private readonly List<Rectangle> _PvModuleRectangles = new List<Rectangle>();
        private readonly List<Line> _RoofEdgeLines = new List<Line>();
        private readonly List<ContentControl> _RoofVertexControls = new List<ContentControl>();
        private PvStringAdorner _PvStringAdorner;
        private Rectangle _PlaneRectangle;
        private Path _RoofPath;

        /// <summary>
        /// Creates a new PvLayoutPlanePreview.
        /// </summary>
        public PvLayoutPlanePreview()
        {
            // Must run first, because the resource lookups and mLayoutPlaneCanvas below depend on
            // the markup it loads.
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
            _PvModuleStyle = Resources["PvModuleStyle"] as Style;
            _PreviewBrush = Resources["PreviewBrush"] as Brush;

            Rectangle planeRectangle = new Rectangle { Style = Resources["PlaneRectangleStyle"] as Style };
            // Z-index 1 keeps the plane above the outline (0) but under the roof and every element
            // added later.
            Panel.SetZIndex(planeRectangle, 1);
            _PlaneRectangle = planeRectangle;
            mLayoutPlaneCanvas.Children.Add(planeRectangle);

            Path roofPath = new Path { Style = Resources["RoofPathStyle"] as Style };
            Panel.SetZIndex(roofPath, 2);
            _RoofPath = roofPath;
            mLayoutPlaneCanvas.Children.Add(roofPath);

            Panel.SetZIndex(mCanvasOutline, 0);
        }

        /// <summary>
        /// Whether the string numbers are drawn over the modules.
        /// </summary>
        [Bindable(true)]
        [Category("Appearance")]
        public bool ShowStrings
        {
            get { return (bool)GetValue(ShowStringsProperty); }
            set { SetValue(ShowStringsProperty, value); }
        }

        /// <summary>
        /// Whether the roof is shown.
        /// </summary>
        [Bindable(true)]
        [Category("Appearance")]
        public bool ShowRoof
        {
            get { return (bool)GetValue(ShowRoofProperty); }
            set { SetValue(ShowRoofProperty, value); }
        }

        /// <summary>
        /// Adds a line for the given roof edge.
        /// </summary>
        public Line AddRoofEdge(RoofEdgeViewModel vm)
        {
            // Z-index 3 draws edges over the roof path and under the vertices. The returned line
            // is what RemoveRoofEdge expects.
            Line line = new Line { Style = Resources["RoofEdgeStyle"] as Style, DataContext = vm };
            Panel.SetZIndex(line, 3);
            mLayoutPlaneCanvas.Children.Add(line);
            _RoofEdgeLines.Add(line);
            return line;
        }

        public void RemoveRoofEdge(Line line)
        {
            mLayoutPlaneCanvas.Children.Remove(line);
            _RoofEdgeLines.Remove(line);
        }

        public void ClearRoofEdgeContents()
        {
            // The loop changes only the canvas collection, not the list it walks, and the list is
            // emptied afterwards.
            foreach (Line line in _RoofEdgeLines)
            {
                mLayoutPlaneCanvas.Children.Remove(line);
            }
            _RoofEdgeLines.Clear();
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // The layer is null when no adorner layer exists above the canvas, for example before
            // the control is in a window. In that case no string numbers are drawn.
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(mLayoutPlaneCanvas);
            if (adornerLayer != null && DataContext is SuperWizardViewModel && ShowStrings)
            {
                // The old adorner is removed first so that numbers for two scenarios are never
                // drawn over each other.
                if (_PvStringAdorner != null)
                {
                    adornerLayer.Remove(_PvStringAdorner);
                }
                Scenario scenario = (DataContext as SuperWizardViewModel).Scenario;
                PvStringAdorner adorner = new PvStringAdorner(mLayoutPlaneCanvas, scenario);
                _PvStringAdorner = adorner;
                adornerLayer.Add(adorner);
            }
            if (DataContext is SuperWizardViewModel)
            {
                // Zones are rebuilt from scratch on every context change, so switching view models
                // does not duplicate them. Edges, vertices and modules are not touched here and
                // stay until their callers clear them.
                ClearNoModuleZones();
                foreach (NoModuleZoneViewModel zone in (DataContext as SuperWizardViewModel).NoModuleZoneViewModels)
                {
                    AddNoModuleZone(zone);
                }
                if (_PlaneRectangle != null)
                {
                    // The plane rectangle and roof path were created in the constructor without a
                    // context, so they get the new view model here.
                    _PlaneRectangle.DataContext = DataContext;
                }
                _RoofPath.DataContext = DataContext;
            }
        }

        public void RemoveRoofVertex(ContentControl ctrl)
        {
            mLayoutPlaneCanvas.Children.Remove(ctrl);
            _RoofVertexControls.Remove(ctrl);
        }

        public void ClearRoofVertexContents()
        {
            foreach (ContentControl ctrl in _RoofVertexControls)
            {
                mLayoutPlaneCanvas.Children.Remove(ctrl);
            }
            _RoofVertexControls.Clear();
        }

        /// <summary>
        /// Adds a control for the given roof vertex.
        /// </summary>
        public ContentControl AddRoofVertex(RoofVertexViewModel vm)
        {
            ContentControl ctrl = new ContentControl { Style = Resources["RoofVertexStyle"] as Style, DataContext = vm };
            // Z-index 4 puts vertex controls above the edge lines they join.
            Panel.SetZIndex(ctrl, 4);
            _RoofVertexControls.Add(ctrl);
            mLayoutPlaneCanvas.Children.Add(ctrl);
            return ctrl;
        }

        /// <summary>
        /// Adds a rectangle for the given module.
        /// </summary>
        public void AddPvModule(PvModule pvmc)
        {
            Rectangle rectangle = new Rectangle { DataContext = pvmc, Style = _PvModuleStyle };
            // Z-index 6 draws modules above the no-module zones (5) and all roof elements.
            Panel.SetZIndex(rectangle, 6);
            _PvModuleRectangles.Add(rectangle);
            mLayoutPlaneCanvas.Children.Add(rectangle);
        }

        private void ClearNoModuleZones()
        {
            foreach (Shape shape in _NoModuleZoneShapes)
            {
                mLayoutPlaneCanvas.Children.Remove(shape);
            }
            _NoModuleZoneShapes.Clear();
        }

        private void AddNoModuleZone(NoModuleZoneViewModel zone)
        {
            Path path = new Path { Style = Resources["NoModuleZoneStyle"] as Style, DataContext = zone };
            _NoModuleZoneShapes.Add(path);
            // Zones sit under the modules but above the roof edges and vertices.
            Panel.SetZIndex(path, 5);
            mLayoutPlaneCanvas.Children.Add(path);
        }

        /// <summary>
        /// Redraws the string numbers.
        /// </summary>
        public void RefrishStringAdorner()
        {
            // This does nothing when no adorner was created. Otherwise InvalidateVisual makes the
            // adorner render again and read the scenario's current strings.
            if (ShowStrings && _PvStringAdorner != null)
            {
                _PvStringAdorner.InvalidateVisual();
            }
        }

        /// <summary>
        /// Only module rectangles are removed. Zones, edges and vertices each have their own clear
        /// method.
        /// </summary>
        public void ClearPvModuleContents()
        {
            foreach (Rectangle rectangle in _PvModuleRectangles)
            {
                mLayoutPlaneCanvas.Children.Remove(rectangle);
            }
            _PvModuleRectangles.Clear();
        }
    }
}

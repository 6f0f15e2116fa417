/*
 * Hosts a zoomable, scrollable canvas that shows one layout plane controller, taken from the
 * DataContext, with its module, sky-shade, no-module-zone, roof vertex and roof edge visuals. Zoom
 * lives in three dependency properties that coerce one another; a change of ZoomFactor rescales
 * _xScaleTransform, and the resulting change in scroll extent makes the scroll handler re-anchor
 * the view on the viewport centre or the mouse pointer. When the DataContext changes,
 * SetUnitBinding stores the old controller's zoom and offsets, rebinds the zoom limits, recreates
 * the string-editor and snap-guide adorners and restores the new controller's saved view. Each Add
 * method creates an element, gives it a z-index, puts it on the canvas and records it in a list or
 * dictionary; the matching Remove and Clear methods use those records to take it off again. The
 * rulers follow the user's metric or imperial choice and show the pointer position as chips.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows.Media;
using ManagedCore;
using ManagedGui.ViewModels.Inverters;
using System.Windows.Threading;
using ManagedLocale;
using System.Windows.Media.Animation;

namespace ManagedGui
{
    /// <summary>
    /// Interaction logic for PvLayoutPlaneEditor.xaml
    /// </summary>
    public partial class PvLayoutPlaneEditor : AdornerDecorator
    {
        public const int MAX_ZOOM_FACTOR_POWER = 5;

        /// <summary>
        /// Decides if the zoom slider is visible or not.
        /// </summary>
        public static readonly DependencyProperty ShowZoomControlProperty =
            DependencyProperty.Register("ShowZoomControl", typeof(bool), typeof(PvLayoutPlaneEditor), new UIPropertyMetadata(true));

        /// <summary>
        /// Gets or sets a value that decides if the zoomslider is visible.
        /// </summary>
        public bool ShowZoomControl
        {
            get { return (bool)GetValue(ShowZoomControlProperty); }
            set { SetValue(ShowZoomControlProperty, value); }
        }

        /// <summary>
        /// Sets the Maximum zoom factor.
        /// </summary>
        public static readonly DependencyProperty MaxZoomFactorProperty =
            DependencyProperty.Register("MaxZoomFactor", typeof(double), typeof(PvLayoutPlaneEditor),
            new UIPropertyMetadata(1000.0, (dependencyObject, newValue) =>
            {
                dependencyObject.CoerceValue(MinZoomFactorProperty);
                dependencyObject.CoerceValue(ZoomFactorProperty);
            },
            (a, b) =>
            {
                // Coercion lifts any maximum below MinZoomFactor up to it, so Max is never below
                // Min. For example, with Min 2 a requested Max of 1.5 becomes 2.
                PvLayoutPlaneEditor ref_this = (PvLayoutPlaneEditor)a;
                double min_zoom_factor = (double)b;
                if (min_zoom_factor < ref_this.MinZoomFactor)
                {
                    min_zoom_factor = ref_this.MinZoomFactor;
                }
                return min_zoom_factor;
            }));

        /// <summary>
        /// Gets or sets the maximum zoom factor.
        /// </summary>
        public double MaxZoomFactor
        {
            get { return (double)GetValue(MaxZoomFactorProperty); }
            set
            {
                SetValue(MaxZoomFactorProperty, value);
            }
        }

        /// <summary>
        /// Sets the minimum zoom factor.
        /// </summary>
        public static readonly DependencyProperty MinZoomFactorProperty =
            DependencyProperty.Register("MinZoomFactor", typeof(double), typeof(PvLayoutPlaneEditor),
            new UIPropertyMetadata(0.0,
            (a, b) =>
            {
                // Re-coercing Max after a Min change is what keeps Max at or above Min. Raising
                // Min above the current Max therefore lifts Max with it, and the zoom is then
                // clamped to the new pair.
                a.CoerceValue(MaxZoomFactorProperty);
                a.CoerceValue(ZoomFactorProperty);
            },
            (a, b) =>
            {
                // The minimum has no bound of its own; it is passed through unchanged and the
                // other two properties adapt to it.
                double Result = (double)b;
                return Result;
            }));

        /// <summary>
        /// Get or sets the minimum zoom factor.
        /// </summary>
        public double MinZoomFactor
        {
            get { return (double)GetValue(MinZoomFactorProperty); }
            set
            {
                SetValue(MinZoomFactorProperty, value);
            }
        }

        /// <summary>
        /// Sets the zoom factor to the value that the slider decides.
        /// </summary>
        public static readonly DependencyProperty ZoomFactorProperty =
                DependencyProperty.Register("ZoomFactor", typeof(double), typeof(PvLayoutPlaneEditor),
            new UIPropertyMetadata(0.0,
            (a, b) =>
            {
                // The limits are re-coerced before the new scale is applied, so ZoomFactor is read
                // back already clamped.
                a.CoerceValue(MinZoomFactorProperty);
                a.CoerceValue(MaxZoomFactorProperty);
                PvLayoutPlaneEditor ref_this = (PvLayoutPlaneEditor)a;
                // With AnimateZoom on, both axes animate from their current value to the target
                // over 500 ms. Otherwise the scale changes at once. Either way the scroll extent
                // changes, which drives OnLooklessScrollViewerScrollChanged.
                if (ref_this.AnimateZoom)
                {
                    ref_this._xScaleTransform.BeginAnimation(ScaleTransform.ScaleXProperty, GetDoubleAnimation(ref_this.ZoomFactor));
                    ref_this._xScaleTransform.BeginAnimation(ScaleTransform.ScaleYProperty, GetDoubleAnimation(ref_this.ZoomFactor));
                }
                else
                {
                    ref_this._xScaleTransform.ScaleX = ref_this.ZoomFactor;
                    ref_this._xScaleTransform.ScaleY = ref_this.ZoomFactor;
                }
            },
            (a, b) =>
            {
                // Clamps the requested zoom to [MinZoomFactor, MaxZoomFactor]. With Min 0.5 and
                // Max 8, a request of 10 gives 8 and a request of 0.1 gives 0.5.
                PvLayoutPlaneEditor ref_this = (PvLayoutPlaneEditor)a;
                double result = (double)b;
                if (result < ref_this.MinZoomFactor)
                {
                    result = ref_this.MinZoomFactor;
                }
                if (result > ref_this.MaxZoomFactor)
                {
                    result = ref_this.MaxZoomFactor;
                }
                return result;
            }));

		/// <summary>
		/// Get or sets the current zoom factor.
		/// </summary>
		public double ZoomFactor
        {
            get
            {
                return (double)GetValue(ZoomFactorProperty);
            }
            set
            {
                SetValue(ZoomFactorProperty, value);
            }
        }

        GridLine _horizontalGridLine;

        /// <summary>
        /// Gets or sets the horizontal <see cref="GridLine"/>.
        /// </summary>
        public GridLine HorizontalGridLine
        {
            get { return _horizontalGridLine; }
            set { _horizontalGridLine = value; }
        }

        /// <summary>
        /// Assigned once in the constructor and shared with both rulers, so redrawing the rulers'
        /// adorner redraws this one.
        /// </summary>
        private readonly GridLineAdorner mGridLineAdorner;
        GridLine _verticalGridline;

        /// <summary>
        /// Gets or sets the vertical <see cref="GridLine"/>.
        /// </summary>
        public GridLine VerticalGridLine
        {
            get { return _verticalGridline; }
            set { _verticalGridline = value; }
        }

        /// <summary>
        /// Paths created by AddNoModuleZone; ClearNoModuleZoneContents walks this list to remove
        /// them and their adorners.
        /// </summary>
        private readonly List<Path> _noModuleZones = new List<Path>();

        /// <summary>
        /// Maps each module control to the base z-index it received in AddPvModule. It holds the
        /// value that RestorePvModuleZOrder returns to, and it is also the set of controls that
        /// ClearPvModuleContents removes.
        /// </summary>
        private readonly Dictionary<ContentControl, int> mModuleViewModelToZIndexMap = new Dictionary<ContentControl, int>();

        /// <summary>
        /// Keys are roof vertex controls from AddRoofVertex; values are the setback paths drawn for
        /// those vertices, which are removed together with them.
        /// </summary>
        private readonly Dictionary<ContentControl, Path> mModuleViewModelToPathSetbackMap = new Dictionary<ContentControl, Path>();
        private readonly List<Line> _roofEdgeLines = new List<Line>();
        /// <summary>
        /// Both are cached from resources in the constructor and applied to every module in
        /// AddPvModule.
        /// </summary>
        private readonly Style _pvModuleViewModelStyle;
        private readonly Brush _pvModuleViewModelDefaultBackground;
        private bool _drawChipPosition;

        /// <summary>
        /// Gets or sets where the gameplane position is drawn or not.
        /// </summary>
        public bool DrawChipPosition
        {
            get { return _drawChipPosition; }
            // The setter refreshes the position text at once, so entering, leaving or clicking the
            // view updates the label without waiting for a mouse move.
            set { _drawChipPosition = value; DisplayMousePositionInUnits(); }
        }

        /// <summary>
        /// Created in the constructor at z-index 1 and 2. Their DataContext is only set in
        /// SetUnitBinding once a controller is present.
        /// </summary>
        private readonly Rectangle _layoutPlaneRect;
        private readonly Path _layoutPlaneTrackerPath;

        private readonly List<ContentControl> mAllRoofVertices = new List<ContentControl>();

        /// <summary>
        /// Next z-index for a module. It starts at 10000 and grows by one per added module, so
        /// later modules draw above earlier ones. It is never decreased on removal, so indices are
        /// not reused.
        /// </summary>
        private int mBaseZIndex = 10000;

        /// <summary>
        /// Same scheme for sky shades, starting at 20000, so shades normally draw above modules.
        /// </summary>
        private readonly Dictionary<ContentControl, int> mSkySHadeToZIndexMap = new Dictionary<ContentControl, int>();

        private int mBaseZIndexSky = 20000;

        private bool _AnimateZoom = false;

        /// <summary>
        /// Gets or sets a value that determines if it will zoom in an animated matter, or instantly. 
        /// </summary>
        public bool AnimateZoom
        {
            get
            {
                return _AnimateZoom;
            }
            set
            {
                _AnimateZoom = value;
            }
        }

        /// <summary>
        /// Gets the controller of the layout plane.
        /// </summary>
        private PvLayoutPlaneController PvLayoutPlaneController => this.DataContext as PvLayoutPlaneController;

        private double LayoutPlaneWidth => PvLayoutPlaneController.Size.X;

        private double LayoutPlaneHeight => PvLayoutPlaneController.Size.Z;


        /// <summary>
        /// Backing field for _lastZoomActionWasKeyboard. It is true only while the mouse is over
        /// the zoom slider.
        /// </summary>
        private bool _animateScrollCenter;
        private PvStringEditorAdorner _stringEditorAdorner;
        private SnapGuideAdorner _snapGuideAdorner;
        /// <summary>
        /// One-shot timer that re-applies saved scroll offsets after a controller switch. It is
        /// replaced on every new request.
        /// </summary>
        private DispatcherTimer _panTimer;

        /// <summary>
        /// Gets or sets a value that determines if it will use zoom in and out with the center of the screen, or with the position of the mouse cursor. 
        /// </summary>
        private bool _lastZoomActionWasKeyboard
        {
            get
            {
                return _animateScrollCenter;
            }

            set
            {
                _animateScrollCenter = value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PvLayoutPlaneEditor()
        {
            // InitializeComponent must run first: the resources and named elements (mScrollViewer,
            // rulers, canvas) used below come from the XAML.
            InitializeComponent();

            _pvModuleViewModelStyle = Resources["PvModuleViewModelUserControlStyle"] as Style;
            _pvModuleViewModelDefaultBackground = Resources["PvModuleViewModelDefaultBackground"] as Brush;
            // Unit changes are forwarded to the rulers, and a DataContext change triggers the full
            // rebinding in SetUnitBinding.
            Units.Instance.PropertyChanged += UnitChanged;
            DataContextChanged += SetUnitBinding;
            MouseWheel += LayoutPlaneContent_MouseWheel;

            // initialize the units.
            Unit_Changed();

            AnimateZoom = false;
            HorizontalGridLine = new GridLine() { GridLineSpacing = 1.0 };
            VerticalGridLine = new GridLine() { GridLineSpacing = 1.0 };

            var aLayer = AdornerLayer.GetAdornerLayer(mScrollViewer);
            if (mGridLineAdorner != null)
            {
                aLayer.Remove(mGridLineAdorner);
            }
            // One adorner draws both grid line sets over the scroll viewer. Both rulers hold it so
            // RefreshGridlineAdorners can reach it through either ruler.
            var gridLineAdorner = new GridLineAdorner(mScrollViewer, HorizontalGridLine, VerticalGridLine);
            mGridLineAdorner = gridLineAdorner;
            aLayer.Add(gridLineAdorner);

            hRuler.GridLineAdorner = gridLineAdorner;
            vRuler.GridLineAdorner = gridLineAdorner;

            hRuler.GridLine = VerticalGridLine;
            vRuler.GridLine = HorizontalGridLine;

            var layoutPlaneRect = new Rectangle()
            {
                Style = Resources["PvLayoutPlaneViewModelAreaStyle"] as Style
            };
            // Canvas layering used in this class: outline 0, plane area 1, bounding-box tracker 2,
            // roof setback paths 3, no-module zones 4, modules from 10000, sky shades from 20000,
            // roof edges 26000 and roof vertices 26001. A raised module gets +15000 and a raised
            // shade +25000.
            Panel.SetZIndex(layoutPlaneRect, 1);
            _layoutPlaneRect = layoutPlaneRect;
            mLayoutPlaneCanvas.Children.Add(layoutPlaneRect);

            var layoutPlaneTrackerPath = new Path()
            {
                Style = Resources["PvLayoutPlaneBoundingBoxStyle"] as Style
            };
            Panel.SetZIndex(layoutPlaneTrackerPath, 2);
            _layoutPlaneTrackerPath = layoutPlaneTrackerPath;
            // Lets the tracker path receive mouse input even where its fill would not otherwise be
            // hit.
            _layoutPlaneTrackerPath.IsHitTestVisible = true;
            mLayoutPlaneCanvas.Children.Add(layoutPlaneTrackerPath);

            Panel.SetZIndex(mCanvasOutline, 0);
        }

        /// <summary>
        /// Sets the background color of the layout plane background.
        /// </summary>
        public Brush LayoutPlaneBkBrush
        {
            set
            {
                // A null brush falls back to the brush from resources instead of clearing the
                // background.
                mLayoutPlaneCanvas.Background = value ?? (Brush)Resources["PvLayoutPlaneBorderViewModelStyle"];

            }
        }

        /// <summary>
        /// Gets or sets if the vertices of the roof are visual.
        /// </summary>
        public bool ShowRoofVertices
        {
            get { return (bool)GetValue(ShowRoofVerticesProperty); }
            set { SetValue(ShowRoofVerticesProperty, value); }
        }

        /// <summary>
        /// Gets or sets if the edges of the roof are visual.
        /// </summary>
        public bool ShowRoofEdges
        {
            get { return (bool)GetValue(ShowRoofEdgesProperty); }
            set { SetValue(ShowRoofEdgesProperty, value); }
        }

        /// <summary>
        /// Defaults to false. AffectsRender is false, so setting it does not by itself re-render
        /// this element.
        /// </summary>
        public static readonly DependencyProperty ShowRoofVerticesProperty =
            DependencyProperty.Register(
                "ShowRoofVertices",
                typeof(bool),
                typeof(PvLayoutPlaneEditor),
                new FrameworkPropertyMetadata { DefaultValue = false, AffectsRender = false }
                );

        public static readonly DependencyProperty ShowRoofEdgesProperty =
            DependencyProperty.Register(
                "ShowRoofEdges",
                typeof(bool),
                typeof(PvLayoutPlaneEditor),
                new FrameworkPropertyMetadata { DefaultValue = false, AffectsRender = false }
                );


        /// <summary>
        /// Clears the Scenario.
        /// </summary>
        public void ClearAll()
        {
            // The ruler chips are reset so the rulers show no pointer position until the mouse
            // moves over the view again.
            hRuler.Chip = vRuler.Chip = Double.NaN;
            // Only no-module zones, modules and sky shades are cleared here. Roof vertices and
            // edges stay on the canvas; they have their own Clear methods.
            this.ClearNoModuleZoneContents();
            this.ClearPvModuleContents();
            this.ClearSkyShadeContents();
        }

        private static DoubleAnimation GetDoubleAnimation(double targetValue)
        {
            // Eases out over 500 ms: 10% of the time accelerating and 90% decelerating. HoldEnd
            // keeps the target scale after the animation ends. Freezing makes the instance
            // immutable before it is handed to both BeginAnimation calls.
            DoubleAnimation animation = new DoubleAnimation(targetValue, new Duration(TimeSpan.FromMilliseconds(500.0)))
            {
                AccelerationRatio = 0.1,
                DecelerationRatio = 0.9,
                FillBehavior = FillBehavior.HoldEnd
            };
            animation.Freeze();
            return animation;
        }

		/// <summary>
		/// Multiplies the zoom value, until the maximum or minimum scale has been reached. 
		/// </summary>
		/// <param name="multiplyValue"></param>
        private void MultiplyZoomValue(double multiplyValue)
        {
            // The result passes through ZoomFactor coercion. From 1.0, two steps of 1.1 give 1.21;
            // from 7.5 with a maximum of 8, a step of 1.1 gives 8.25, which is clamped to 8.
            ZoomFactor *= multiplyValue;
        }

        /// <summary>
        /// Handles the event that the mouse wheel is rotated.
        /// </summary>
        private void LayoutPlaneContent_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Each wheel event is one fixed step whatever the delta size. A positive delta zooms
            // in by 1.1, while zero or negative zooms out by 1/1.1 ≈ 0.909, so one step in and one
            // step out cancel.
            double scrollFactor = 1.1;
            if (e.Delta <= 0)
            {
                scrollFactor = 1 / 1.1;
            }

            MultiplyZoomValue(scrollFactor);
        }

        /// <summary>
        /// Acts only when the extent changed, which is what a zoom produces. Plain scrolling leaves
        /// the extent alone and is ignored, and the offsets set below do not change the extent, so
        /// the handler does not re-enter itself.
        /// </summary>
        private void OnLooklessScrollViewerScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if ((e.ExtentHeightChange != 0) || (e.ExtentWidthChange != 0))
            {
                Double newHorizontalOffsetPosition;
                Double newVerticalOffsetPosition;

                // Slider zoom keeps the point under the viewport centre fixed. With viewport width
                // 400, offset 100 and an extent going from 1000 to 1100, the centre 300 is at
                // fraction 0.3, becomes 330, and the new offset is 330 − 200 = 130.
                if (_lastZoomActionWasKeyboard)
                {
                    newHorizontalOffsetPosition = e.HorizontalOffset + 0.5 * e.ViewportWidth;
                    newVerticalOffsetPosition = e.VerticalOffset + 0.5 * e.ViewportHeight;

                    Double oldExtentWidth = e.ExtentWidth - e.ExtentWidthChange;
                    Double oldExtentHeight = e.ExtentHeight - e.ExtentHeightChange;

                    Double fractionOfWidth = newHorizontalOffsetPosition / oldExtentWidth;
                    Double fractionOfHeight = newVerticalOffsetPosition / oldExtentHeight;

                    newHorizontalOffsetPosition = Math.Max(fractionOfWidth * e.ExtentWidth - 0.5 * e.ViewportWidth, 0);
                    newVerticalOffsetPosition = Math.Max(fractionOfHeight * e.ExtentHeight - 0.5 * e.ViewportHeight, 0);
                }
                else
                {
                    // Wheel zoom keeps the point under the mouse fixed. With the mouse at x 50,
                    // offset 100 and an extent going from 1000 to 1100: 150 / 1000 = 0.15, then
                    // 0.15 × 1100 = 165, and the new offset is 165 − 50 = 115. Math.Max stops
                    // offsets going below 0.
                    Point horOffset = Mouse.GetPosition(mScrollViewer);

                    newHorizontalOffsetPosition = e.HorizontalOffset + horOffset.X;
                    newVerticalOffsetPosition = e.VerticalOffset + horOffset.Y;

                    Double oldExtentWidth = e.ExtentWidth - e.ExtentWidthChange;
                    Double oldExtentHeight = e.ExtentHeight - e.ExtentHeightChange;

                    Double fractionOfWidth = newHorizontalOffsetPosition / oldExtentWidth;
                    Double fractionOfHeight = newVerticalOffsetPosition / oldExtentHeight;

                    newHorizontalOffsetPosition = Math.Max(fractionOfWidth * e.ExtentWidth - horOffset.X, 0);
                    newVerticalOffsetPosition = Math.Max(fractionOfHeight * e.ExtentHeight - horOffset.Y, 0);
                }

                // An old extent of 0 makes the fraction NaN or infinite. Math.Max lets NaN and
                // positive infinity through, so both are caught here and replaced by 0 before
                // scrolling.
                if (double.IsInfinity(newHorizontalOffsetPosition) || double.IsNaN(newHorizontalOffsetPosition) || double.IsNegativeInfinity(newHorizontalOffsetPosition) || double.IsPositiveInfinity(newHorizontalOffsetPosition))
                {
                    newHorizontalOffsetPosition = 0;
                }
                mScrollViewer.ScrollToHorizontalOffset(newHorizontalOffsetPosition);

                if (double.IsInfinity(newVerticalOffsetPosition) || double.IsNaN(newVerticalOffsetPosition) || double.IsNegativeInfinity(newVerticalOffsetPosition) || double.IsPositiveInfinity(newVerticalOffsetPosition))
                {
                    newVerticalOffsetPosition = 0;
                }
                mScrollViewer.ScrollToVerticalOffset(newVerticalOffsetPosition);
            }
        }

        private void UnitChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other Units properties are ignored; only a switch between metric and imperial
            // updates the rulers.
            if (e.PropertyName == "PreferredMetricOrImperialUnits")
            {
                Unit_Changed();
            }
        }

        /// <summary>
        /// sets the units of the rulers and also the labels
        /// </summary>
        private void Unit_Changed()
        {
            // Get the user-choice of units
            ManagedCore.Units.Unit unit = ManagedCore.Units.Instance.MetricOrImperialConverter(Units.DistanceMeters);

            // Set the unit-label
            mUnitAbbreviation.Content = unit.Abbreviation;

            // Only meters and feet are supported. Any other unit from the converter throws, and
            // because the constructor calls this method, that would also make construction fail.
            if (unit == ManagedCore.Units.DistanceMeters)
            {
                hRuler.Unit = Unit.Meter;
                vRuler.Unit = Unit.Meter;
                return;
            }
            if (unit == ManagedCore.Units.DistanceFeet)
            {
                hRuler.Unit = Unit.Feet;
                vRuler.Unit = Unit.Feet;
                return;
            }
            throw new ArgumentException();
        }

        /// <summary>
        /// Redraws the snapguide adorners, without drawing new ones.
        /// </summary>
        public void RefreshSnapGuideAdnorners()
        {
            // Requires a prior SetUnitBinding that found an adorner layer; until then the field is
            // null.
            _snapGuideAdorner.InvalidateVisual();
        }

        /// <summary>
        /// Redraws the string string adnorners, without drawing new ones.
        /// </summary>
        public void RefreshStringAdnorners()
        {
            _stringEditorAdorner.InvalidateVisual();
        }

        /// <summary>
        /// Updates the zoom bindings and the adorners when the layout plane controller changes.
        /// </summary>
        private void SetUnitBinding(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Runs on every DataContext change. When the new value is not a controller, nothing is
            // touched and the previous bindings and adorners stay in place.
            if (PvLayoutPlaneController != null)
            {
                if (_layoutPlaneRect != null)
                {
                    _layoutPlaneRect.DataContext = PvLayoutPlaneController;
                }
                if (_layoutPlaneTrackerPath != null)
                {
                    _layoutPlaneTrackerPath.DataContext = PvLayoutPlaneController;
                }

                // Stores the current zoom and scroll offsets on the outgoing controller, so
                // switching back to it later restores the same view through the code at the end of
                // this method.
                if (e.OldValue != null && e.OldValue is PvLayoutPlaneController)
                {
                    PvLayoutPlaneController oldControllerValue = e.OldValue as PvLayoutPlaneController;
                    oldControllerValue.ZoomFactor = ZoomFactor;
                    oldControllerValue.HorizontalOffset = mScrollViewer.HorizontalOffset;
                    oldControllerValue.VerticalOffset = mScrollViewer.VerticalOffset;
                }

                // Bind the Min to the Max of ViewBox and layoutPlane.Y, layoutPlane.X
                BindingOperations.ClearBinding(this, PvLayoutPlaneEditor.MinZoomFactorProperty);
                // The old binding is cleared first so repeated controller switches do not stack
                // bindings. MinZoomFactorConverter derives the minimum from the plane size and the
                // border.
                MultiBinding minBinding = new MultiBinding();
                minBinding.Converter = new MinZoomFactorConverter();
                minBinding.Bindings.Add(new Binding { Source = PvLayoutPlaneController, Path = new PropertyPath("Size") });
                // The border's width and height are listed as inputs so the minimum zoom is
                // recalculated when the view is resized; the border itself gives its thickness.
                minBinding.Bindings.Add(new Binding { Source = mViewBoxParentBorder, Path = new PropertyPath("ActualWidth") });
                minBinding.Bindings.Add(new Binding { Source = mViewBoxParentBorder, Path = new PropertyPath("ActualHeight") });
                minBinding.Bindings.Add(new Binding { Source = mViewBoxParentBorder });
                SetBinding(PvLayoutPlaneEditor.MinZoomFactorProperty, minBinding);

                // Bind the Max to Min
                BindingOperations.ClearBinding(this, PvLayoutPlaneEditor.MaxZoomFactorProperty);
                // The maximum is recomputed by MaxZoomFactorConverter from MinZoomFactor, so every
                // change of the minimum also updates the maximum.
                MultiBinding maxBinding = new MultiBinding();
                maxBinding.Converter = new MaxZoomFactorConverter();
                maxBinding.Bindings.Add(new Binding { Source = this, Path = new PropertyPath("MinZoomFactor") });
                SetBinding(PvLayoutPlaneEditor.MaxZoomFactorProperty, maxBinding);
                // Adorners are recreated for each controller: the string editor needs the
                // controller's scenario and the snap guide needs the controller itself. Without an
                // adorner layer, neither is replaced.
                var aLayer = AdornerLayer.GetAdornerLayer(mLayoutPlaneCanvas);
                if (aLayer != null)
                {
                    if (_stringEditorAdorner != null)
                    {
                        aLayer.Remove(_stringEditorAdorner);
                    }
                    Scenario scenario = this.PvLayoutPlaneController.ParentMountingModelController
                        .ParentScenarioController.Scenario;
                    var stringEditorAdorner = new PvStringEditorAdorner(mLayoutPlaneCanvas, scenario);
                    _stringEditorAdorner = stringEditorAdorner;
                    aLayer.Add(stringEditorAdorner);
                }
                var aLayer1 = AdornerLayer.GetAdornerLayer(mLayoutPlaneCanvas);
                if (aLayer1 != null)
                {
                    if (_snapGuideAdorner != null)
                    {
                        aLayer1.Remove(_snapGuideAdorner);
                    }
                    var snapGuideAdorner = new SnapGuideAdorner(mLayoutPlaneCanvas, this.PvLayoutPlaneController);
                    _snapGuideAdorner = snapGuideAdorner;
                    aLayer1.Add(snapGuideAdorner);
                }
                // This runs after the limit bindings so coercion uses the new controller's bounds.
                // A NaN saved zoom means no earlier view was stored, and the editor starts at the
                // minimum zoom.
                ZoomFactor = !double.IsNaN(PvLayoutPlaneController.ZoomFactor) ? PvLayoutPlaneController.ZoomFactor : MinZoomFactor;

                // Offsets are restored only when both were saved. They are applied later through
                // the timer, so the scroll viewer has laid out the new extent first.
                if (!double.IsNaN(PvLayoutPlaneController.HorizontalOffset) && !(double.IsNaN(PvLayoutPlaneController.VerticalOffset)))
                {
                    UpdateOffsetToPreviousValue();
                }
            }
        }

        private void HandlePanTimerTick(object sender, EventArgs e)
        {
            Logger.WriteLine("PvLayoutPlaneEditor.HandlePanTimerTick()");
            // Stopping first makes the timer fire once. The saved offsets are read again at tick
            // time, so values stored in the meantime are the ones used.
            _panTimer.Stop();
            if (!(double.IsNaN(PvLayoutPlaneController.HorizontalOffset)) && !(double.IsNaN(PvLayoutPlaneController.VerticalOffset)))
            {
                mScrollViewer.ScrollToHorizontalOffset(PvLayoutPlaneController.HorizontalOffset);
                mScrollViewer.ScrollToVerticalOffset(PvLayoutPlaneController.VerticalOffset);
            }
        }

        private void UpdateOffsetToPreviousValue()
        {
            // A pending restore is cancelled so only the latest request applies its offsets.
            if (_panTimer != null)
            {
                _panTimer.Stop();
            }
            // Loaded priority runs after layout and rendering have been processed, so the extent
            // for the new zoom exists by the time the offsets are set. The 20 ms interval adds a
            // further short delay.
            _panTimer = new DispatcherTimer(DispatcherPriority.Loaded)
            {
                Interval = TimeSpan.FromSeconds(.020),
            };
            _panTimer.Tick += HandlePanTimerTick;
            _panTimer.Start();
        }

        /// <summary>
        /// Redraws the gridlines, without drawing new.
        /// </summary>
        public void RefreshGridlineAdorners()
        {
            // Redraw gridlines
            hRuler.GridLineAdorner.InvalidateVisual();
            // Both rulers hold the same adorner, so it is invalidated twice.
            vRuler.GridLineAdorner.InvalidateVisual();
        }

        /// <summary>
        /// Redraws the rulers, without drawing them new. 
        /// </summary>
        public void RefreshRulers()
        {
            vRuler.InvalidateVisual();
            hRuler.InvalidateVisual();
        }

        /// <summary>
        /// Decides to changes to transparant or normal colors based on the given bool
        /// </summary>
        public void MakeModulesTransparent(bool makeTransparent)
        {
            // Only controls already bound to a PvModuleViewModel are restyled. A module still
            // waiting for its background fill-in has no DataContext yet, so it is skipped and
            // later gets the normal style.
            foreach (var child in mLayoutPlaneCanvas.Children)
            {
                if (child is ContentControl && (child as ContentControl).DataContext is PvModuleViewModel)
                {
                    if (makeTransparent)
                    {
                        (child as ContentControl).Style = Resources["PvModuleViewModelUserControlStyleWhileHovering"] as Style;
                    }
                    else
                    {
                        (child as ContentControl).Style = Resources["PvModuleViewModelUserControlStyle"] as Style;
                    }
                }
            }
        }

        /// <summary>
        /// Add the UI-element of a solarpanel
        /// </summary>
        /// <returns>The added element</returns>
        public ContentControl AddPvModule(ManagedGui.ViewModels.Inverters.PvModuleViewModel pvmc)
        {
            // The control gets its z-index, map entry and canvas slot at once, even in background
            // mode, so callers can hold, raise or remove it before its content arrives.
            ContentControl cc = new ContentControl();
            Panel.SetZIndex(cc, mBaseZIndex);
            this.mModuleViewModelToZIndexMap.Add(cc, this.mBaseZIndex);
            mBaseZIndex++;
            mLayoutPlaneCanvas.Children.Add(cc);
            // lets put the operation in background.
            if (ScenarioManagerController.AddModulesInBackground)
            {
                // The DataContext, style and background are applied once at Background priority,
                // after more urgent dispatcher work, and the timer stops itself on the first tick.
                DispatcherTimer dTimer = new DispatcherTimer(DispatcherPriority.Background) { Interval = TimeSpan.FromSeconds(0.001) };
                dTimer.Tick += delegate
                {
                    dTimer.Stop();
                    // A control removed from the canvas before the tick, through RemovePvModule or
                    // a Clear method, is left empty instead of being filled.
                    if (this.mLayoutPlaneCanvas.Children.Contains(cc))
                    {
                        cc.DataContext = pvmc;
                        cc.Style = this._pvModuleViewModelStyle;
                        cc.Background = this._pvModuleViewModelDefaultBackground;
                    }

                };
                dTimer.Start();
            }
            else
            {
                cc.DataContext = pvmc;
                cc.Style = this._pvModuleViewModelStyle;
                cc.Background = this._pvModuleViewModelDefaultBackground;
            }
            return cc;
        }


        /// <summary>
        /// Adds a no-module zone to the layout plane canvas.
        /// </summary>
        public Path AddNoModuleZone(NoModuleZoneViewModel vm)
        {
            // The Path zone type adds nothing and returns null. Ellipse and rectangle zones differ
            // only in style. Any other type throws.
            Path path = null;

            switch (vm.Type)
            {
                case NoModuleZoneType.Path:
                    break;

                case NoModuleZoneType.Ellipse:
                    {
                        path = new Path()
                        {
                            Style = Resources["PvLayoutPlaneAreaCircleStyle"] as Style,
                            DataContext = vm as EllipseNoModuleZoneViewModel
                        };
                        // Zones sit at z-index 4, above the roof setback paths at 3 and the plane
                        // area, below every module.
                        Panel.SetZIndex(path, 4);
                        mLayoutPlaneCanvas.Children.Add(path);

                        this._noModuleZones.Add(path);

                        var aLayer = AdornerLayer.GetAdornerLayer(mLayoutPlaneCanvas);
                        if (aLayer != null)
                        {
                            // The adorner is stored on the view model because RemoveNoModuleZone
                            // and ClearNoModuleZoneContents find it there.
                            vm.AnnotationAdorner = new NoModuleZoneAdorner(vm, mLayoutPlaneCanvas);
                            aLayer.Add(vm.AnnotationAdorner);
                        }
                    }
                    break;

                case NoModuleZoneType.Rectangle:
                    {
                        path = new Path()
                        {
                            Style = Resources["PvLayoutPlaneAreaRectangleStyle"] as Style,
                            DataContext = vm as RectangleNoModuleZoneViewModel
                        };
                        Panel.SetZIndex(path, 4);
                        mLayoutPlaneCanvas.Children.Add(path);

                        this._noModuleZones.Add(path);

                        var aLayer = AdornerLayer.GetAdornerLayer(mLayoutPlaneCanvas);
                        if (aLayer != null)
                        {
                            vm.AnnotationAdorner = new NoModuleZoneAdorner(vm, mLayoutPlaneCanvas);
                            aLayer.Add(vm.AnnotationAdorner);
                        }
                    }
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            return path;
        }

        /// <summary>
        /// Removes the selected no-module zone.
        /// </summary>
        /// <param name="noModuleZoneToRemove">The selected object.</param>
        public void RemoveNoModuleZone(Path noModuleZoneToRemove)
        {
            // Expects a path returned by AddNoModuleZone: its DataContext is cast to
            // NoModuleZoneViewModel to reach the adorner that was stored at creation.
            mLayoutPlaneCanvas.Children.Remove(noModuleZoneToRemove);
            this._noModuleZones.Remove(noModuleZoneToRemove);

            var aLayer = AdornerLayer.GetAdornerLayer(mLayoutPlaneCanvas);
            if (aLayer != null)
            {
                aLayer.Remove((noModuleZoneToRemove.DataContext as NoModuleZoneViewModel).AnnotationAdorner);
            }
        }

        /// <summary>
        /// Add the UI-element of a skyline shade
        /// </summary>
        /// <returns>The added element</returns>
        public ContentControl AddSkylineShade(PvSkylineShadingController pvsc)
        {
            ContentControl cc = new ContentControl
            {
                DataContext = pvsc,
                Style = Resources["PvSkylineShadingViewModelUserControlStyle"] as Style
            };
            // Shade z-indices start at 20000 and count up like module indices, and the map keeps
            // the base value for restoring after BringToTopOfZOrder.
            Panel.SetZIndex(cc, this.mBaseZIndexSky);
            this.mSkySHadeToZIndexMap.Add(cc, this.mBaseZIndexSky);
            this.mBaseZIndexSky++;
            mLayoutPlaneCanvas.Children.Add(cc);
            return cc;
        }

        /// <summary>
        /// remove the (pv module ui element) UI-element of a solarpanel
        /// </summary>
        public void RemovePvModule(ContentControl ctrl)
        {
            // The z-index counter is not decreased, so a later module still receives a new, higher
            // index.
            mLayoutPlaneCanvas.Children.Remove(ctrl);
            this.mModuleViewModelToZIndexMap.Remove(ctrl);
        }

        /// <summary>
        /// remove the (skyshade ui element) UI-element of a skyline shade
        /// </summary>
        public void RemoveSkyShade(ContentControl ctrl)
        {
            mLayoutPlaneCanvas.Children.Remove(ctrl);
            this.mSkySHadeToZIndexMap.Remove(ctrl);
        }

        /// <summary>
        /// deletes all the pv module ui elements
        /// </summary>
        public void ClearPvModuleContents()
        {
            // Only the canvas is changed inside the loop, so enumerating the map keys is not
            // disturbed. The map is emptied afterwards.
            foreach (ContentControl contentControl in mModuleViewModelToZIndexMap.Keys)
            {
                mLayoutPlaneCanvas.Children.Remove(contentControl);
            }

            mModuleViewModelToZIndexMap.Clear();
        }

        /// <summary>
        /// deletes all the sky shade ui elements
        /// </summary>
        public void ClearSkyShadeContents()
        {
            foreach (ContentControl contentControl in mSkySHadeToZIndexMap.Keys)
            {
                mLayoutPlaneCanvas.Children.Remove(contentControl);
            }

            mSkySHadeToZIndexMap.Clear();
        }

        public ContentControl AddRoofVertex(RoofVertexViewModel vm, PvLayoutPlaneController pvlpc)
        {
            ContentControl cc = new ContentControl()
            {
                Style = Resources["PvlayoutPlanRoofVertexViewModelStyle"] as Style,
                DataContext = vm
            };
            // Vertices at 26001 draw above edges at 26000, and both sit above unraised modules and
            // shades.
            Panel.SetZIndex(cc, 26001);
            this.mAllRoofVertices.Add(cc);
            mLayoutPlaneCanvas.Children.Add(cc);

            var aLayer = AdornerLayer.GetAdornerLayer(mLayoutPlaneCanvas);
            if (aLayer != null)
            {
                vm.AnnotationAdorner = new RoofVertexAdorner(vm, mLayoutPlaneCanvas);
                aLayer.Add(vm.AnnotationAdorner);
            }

            // Offseting added on roof vertices
            var pnmz = new ManagedCore.PathNoModuleZone(vm.MarginSetbackGeometry);
            var pnmzvm = new PathNoModuleZoneViewModel(pnmz, pvlpc.ParentMountingModelController.ParentScenarioController.Scenario)
            {
                ClipGeometry = pvlpc.LayoutPlaneGeometry
            };

            vm.PathNoModuleZoneViewModel = pnmzvm;

            var path = new Path()
            {
                Style = Resources["PvLayoutPlaneAreaRectangleStyle"] as Style,
                DataContext = pnmzvm
            };

            // The setback path is tracked only in this map, not in _noModuleZones, so
            // ClearNoModuleZoneContents leaves it alone; it goes with its vertex.
            mModuleViewModelToPathSetbackMap.Add(cc, path);

            Panel.SetZIndex(path, 3);
            mLayoutPlaneCanvas.Children.Add(path);

            return cc;
        }

        public Line AddRoofEdge(RoofEdgeViewModel vm)
        {
            Line cc = new Line()
            {
                Style = Resources["PvlayoutPlanRoofEdgeViewModelStyle"] as Style,
                DataContext = vm
            };
            Panel.SetZIndex(cc, 26000);
            // The line is tracked in _roofEdgeLines so RemoveRoofEdge and ClearRoofEdgeContents
            // can find it.
            mLayoutPlaneCanvas.Children.Add(cc);
            _roofEdgeLines.Add(cc);
            return cc;
        }

        public void RemoveRoofEdge(Line line)
        {
            mLayoutPlaneCanvas.Children.Remove(line);
            _roofEdgeLines.Remove(line);
        }

        public void ClearRoofEdgeContents()
        {
            foreach (Line line in _roofEdgeLines)
            {
                mLayoutPlaneCanvas.Children.Remove(line);
            }

            _roofEdgeLines.Clear();
        }

        public void RemoveRoofVertex(ContentControl ctrl)
        {
            mLayoutPlaneCanvas.Children.Remove(ctrl);
            // The indexer throws KeyNotFoundException for a control that did not come from
            // AddRoofVertex. The vertex, its setback path and its adorner are removed together.
            mLayoutPlaneCanvas.Children.Remove(this.mModuleViewModelToPathSetbackMap[ctrl]);
            this.mModuleViewModelToPathSetbackMap.Remove(ctrl);
            this.mAllRoofVertices.Remove(ctrl);

            var aLayer = AdornerLayer.GetAdornerLayer(mLayoutPlaneCanvas);
            if (aLayer != null)
            {
                aLayer.Remove((ctrl.DataContext as RoofVertexViewModel).AnnotationAdorner);
            }
        }

        public void ClearRoofVertexContents()
        {
            // For every vertex, the control, its setback path and its adorner come off; both
            // collections are emptied after the loop.
            foreach (ContentControl ctrl in this.mAllRoofVertices)
            {
                mLayoutPlaneCanvas.Children.Remove(ctrl);
                mLayoutPlaneCanvas.Children.Remove(this.mModuleViewModelToPathSetbackMap[ctrl]);

                var aLayer = AdornerLayer.GetAdornerLayer(mLayoutPlaneCanvas);
                if (aLayer != null)
                {
                    aLayer.Remove((ctrl.DataContext as RoofVertexViewModel).AnnotationAdorner);
                }
            }
            this.mAllRoofVertices.Clear();
            this.mModuleViewModelToPathSetbackMap.Clear();
        }

        public void ClearNoModuleZoneContents()
        {
            // Removes each zone path and the adorner stored on its view model. Roof setback paths
            // are not in this list and stay.
            foreach (var path in this._noModuleZones)
            {
                mLayoutPlaneCanvas.Children.Remove(path);

                var aLayer = AdornerLayer.GetAdornerLayer(mLayoutPlaneCanvas);
                if (aLayer != null)
                {
                    aLayer.Remove((path.DataContext as NoModuleZoneViewModel).AnnotationAdorner);
                }
            }

            this._noModuleZones.Clear();
        }

        /// <summary>
        /// Moves an object to the front
        /// </summary>
        public void BringToTopOfZOrder(ContentControl ctrl)
        {
            // Modules get +15000 and shades +25000 on top of their base index. The first module,
            // at 10000, goes to 25000, above every unraised shade and below roof edges at 26000.
            // Controls in neither map are left unchanged.
            if (this.mModuleViewModelToZIndexMap.ContainsKey(ctrl))
            {
                int oldZ = this.mModuleViewModelToZIndexMap[ctrl];
                Panel.SetZIndex(ctrl, 15000 + oldZ);
            }
            else if (this.mSkySHadeToZIndexMap.ContainsKey(ctrl))
            {
                int oldZ = this.mSkySHadeToZIndexMap[ctrl];
                Panel.SetZIndex(ctrl, 25000 + oldZ);
            }
        }

        /// <summary>
        /// Restores Pv module z-order for a UI element that was moved to the top for a while
        /// </summary>
        public void RestorePvModuleZOrder(ContentControl ctrl)
        {
            // Returns the control to the base index stored when it was added, which undoes
            // BringToTopOfZOrder. Unknown controls are ignored.
            if (this.mModuleViewModelToZIndexMap.ContainsKey(ctrl))
            {
                int oldZ = this.mModuleViewModelToZIndexMap[ctrl];
                Panel.SetZIndex(ctrl, oldZ);
            }
            else if (this.mSkySHadeToZIndexMap.ContainsKey(ctrl))
            {
                int oldZ = this.mSkySHadeToZIndexMap[ctrl];
                Panel.SetZIndex(ctrl, oldZ);
            }
        }

        /// <summary>
        /// Gets a point on the LayoutPlane Canvas, in layoutPlaneCoordinates.
        /// </summary>
        /// <param name="pt">The point to convert.</param>
        public Point PointToLayoutPlane(Point pt)
        {
            Point mousePos;
            try
            {
                // The conversion goes through screen coordinates, so any transform between this
                // editor and the canvas is included. If it throws, for example while the element
                // is not shown, the result is (0, 0).
                mousePos = mLayoutPlaneCanvas.PointFromScreen(PointToScreen(pt));
            }
            catch
            {
                mousePos = new Point(0, 0);
            }
            return mousePos;
        }

        /// <summary>
        /// Gets a point from the LayoutPlane Canvas, in PvLayoutPlaneEditorCoordinates.
        /// </summary>
        /// <param name="pt">The point to convert.</param>
        public Point PointFromLayoutPlane(Point pt)
        {
            // No fallback here: an exception from the screen conversion reaches the caller.
            return PointFromScreen(mLayoutPlaneCanvas.PointToScreen(pt));
        }

        private void mViewBoxParentBorder_MouseMove(object sender, MouseEventArgs e)
        {
            // The pointer position in DIPs relative to the border is turned into meters or feet
            // for the ruler chip. For Cm and Inch the chip keeps its old value, and unknown units
            // throw.
            Point relPoint = e.GetPosition(this.mViewBoxParentBorder);
            switch (hRuler.Unit)
            {
                case Unit.Meter:
                    hRuler.Chip = DipHelper.DipToMeter(relPoint.X);
                    break;

                case Unit.Feet:
                    hRuler.Chip = DipHelper.DipToFeet(relPoint.X);
                    break;

                case Unit.Cm:
                case Unit.Inch:
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            switch (vRuler.Unit)
            {
                case Unit.Meter:
                    vRuler.Chip = DipHelper.DipToMeter(relPoint.Y);
                    break;

                case Unit.Feet:
                    vRuler.Chip = DipHelper.DipToFeet(relPoint.Y);
                    break;

                case Unit.Cm:
                case Unit.Inch:
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            DisplayMousePositionInUnits();
        }

        private void DisplayMousePositionInUnits()
        {
            // Text appears only while DrawChipPosition is set and the scenario shows rulers;
            // otherwise a hint is shown instead.
            if (DrawChipPosition && MountingModelArea.Instance.ScenarioController.ShowRulers)
            {
                double chipPadding = Ruler.ContentPadding;
                switch (hRuler.Unit)
                {
                    case Unit.Feet:
                        // 3.2808399 feet per meter: the padding is converted to feet so it matches
                        // the ruler's unit.
                        chipPadding *= 3.2808399;
                        break;

                    case Unit.Meter:
                    case Unit.Cm:
                    case Unit.Inch:
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }

                double hCountShift = hRuler.CountShift;
                if (hRuler.MinMaxMode)
                {
                    // In min-max mode the ruler's count shift is replaced by its absolute value
                    // minus the padding.
                    hCountShift = (Math.Abs(hCountShift) - chipPadding);
                }
                double vCountShift = vRuler.CountShift;
                if (vRuler.MinMaxMode)
                {
                    vCountShift = (Math.Abs(vCountShift) - chipPadding);
                }
                // Chip divided by zoom plus shift gives the position in plane units. For example,
                // a chip of 2.0 at zoom 2 with a shift of 0.5 gives 1.5.
                double horizontalChipPosition = hRuler.Chip / hRuler.Zoom + hCountShift;
                double verticalChipPosition = vRuler.Chip / vRuler.Zoom + vCountShift;
                // A NaN chip, such as after the pointer leaves the view, shows the out-of-map text
                // instead of coordinates.
                if (double.IsNaN(horizontalChipPosition) || double.IsNaN(verticalChipPosition))
                {
                    this.mMousePosition.Text = Locale.LoadString("cmdOutOfMap");
                    return;
                }
                // Each coordinate is shown with at most two decimals, followed by the current
                // distance unit's abbreviation.
                this.mMousePosition.Text = string.Format("({0}, {1}) {2}",
                    horizontalChipPosition.ToString("0.##"),
                    verticalChipPosition.ToString("0.##"),
                    Units.Instance.MetricOrImperialConverter(Units.DistanceMeters).Abbreviation);
            }
            else
            {
                this.mMousePosition.Text = Locale.LoadString("cmdToggleCurrentMousePos");
            }
        }

        /// <summary>
        /// Handles the MouseLeave event of the mViewBoxParentBorder control.
        /// </summary>
        private void mViewBoxParentBorder_MouseLeave(object sender, MouseEventArgs e)
        {
            // NaN chips hide the ruler pointers; clearing DrawChipPosition switches the label back
            // to its hint.
            hRuler.Chip = vRuler.Chip = Double.NaN;
            DrawChipPosition = false;
        }

        private void OnSliderMouseEnter(object sender, MouseEventArgs e)
        {
            // While the pointer is over the slider, zoom changes re-anchor on the viewport centre;
            // leaving the slider returns to anchoring on the mouse.
            _lastZoomActionWasKeyboard = true;
        }

        private void OnSliderMouseLeave(object sender, MouseEventArgs e)
        {
            _lastZoomActionWasKeyboard = false;
        }

        /// <summary>
        /// Handles the MouseEnter event of the mViewBoxParentBorder control.
        /// </summary>
        private void mViewBoxParentBorder_MouseEnter(object sender, MouseEventArgs e)
        {
            DrawChipPosition = true;
        }

        /// <summary>
        /// Handles the MouseDown event of the mViewBoxParentBorder control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void mViewBoxParentBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The position label is hidden while a button is held and shown again on release.
            DrawChipPosition = false;
        }

        /// <summary>
        /// Handles the MouseUp event of the mViewBoxParentBorder control.
        /// </summary>
        private void mViewBoxParentBorder_MouseUp(object sender, MouseButtonEventArgs e)
        {
            DrawChipPosition = true;
        }
    }
}

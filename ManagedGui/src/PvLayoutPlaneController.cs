/*
 * Holds the editing and display state for one PV layout plane. This includes the selected modules,
 * no-module zones and roof vertices, the tool toggles, the zoom values, and tables that pair view
 * models with the WPF elements that draw them. The static constructor loads the no-module-zone
 * brushes once per process and caches default and highlighted versions keyed by style. The
 * instance constructor wraps each core zone in a view model of matching shape, then subscribes to
 * change events on the plane, its roof vertices and the parent scenario. Plane settings such as
 * tracking mode, setback and insolation-map processing are routed through DoCommand, while
 * display-only properties store a field and raise change notification.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Shapes;
using ManagedCore;
using ManagedGui.MvvmFoundation;
using ManagedGui.ViewModels.Inverters;

namespace ManagedGui {
    public partial class PvLayoutPlaneController : PropertyChangeNotifier<PvLayoutPlaneController> {
        /// <summary>
        /// Public, static and not readonly, so any code can change this value for every controller
        /// at once.
        /// </summary>
        public static int LAYOUT_PLANE_POSITION_PRECISION = 3;

        /// <summary>
        /// Pack URI of the resource dictionary read by the static constructor. The three keys below
        /// are looked up in it with "as" casts, so an entry that is missing or of another type
        /// gives null rather than an exception.
        /// </summary>
        const string NoModuleZoneStylesUri = "/ManagedGui;component/Resources/NoModuleZoneStyles.xaml";
        const string NoModuleZoneFillBrushKey = "NO_MODULE_ZONE_FILL_BRUSH_KEY";
        const string NoModuleZoneStrokeBrushKey = "NO_MODULE_ZONE_STROKE_BRUSH_KEY";
        const string DefaultNoModuleAreaBrushKey = "DEFAULT_NO_MODULE_AREA_BRUSH_KEY";

        /// <summary>
        /// Shared by all controllers and filled once by the static constructor, with exactly two
        /// entries: Default and Highlighted.
        /// </summary>
        static readonly Dictionary<NoModuleAreaStyle, DrawingGroup> cachedNoModuleAreaStyleDrawingGroups
            = new Dictionary<NoModuleAreaStyle, DrawingGroup>();

        /// <summary>
        /// Also filled once per process. The Default brush comes straight from resources, while the
        /// Highlighted brush is built from the highlighted drawing group.
        /// </summary>
        static readonly Dictionary<NoModuleAreaStyle, Brush> cachedNoModuleAreaStyleBrushes
            = new Dictionary<NoModuleAreaStyle, Brush>();

        /// <summary>
        /// An empty rectangle zone with a null scenario. It is assigned as the active zone when no
        /// zone is selected, so ActiveNoModuleZoneViewModel is not left null at construction.
        /// </summary>
        static readonly NoModuleZoneViewModel noZone;

        readonly List<PvModuleViewModel> ModuleGeometryCache = new List<PvModuleViewModel>();
        private readonly MousePowerPosition lastMousePowerPositionDelektedFromControllerClass = new MousePowerPosition();
        /// <summary>
        /// Exposed as LayoutPlaneGeometry. The constructor adds the single closed skyLinePathFigure
        /// to it, so changes to that figure reshape the outline while bindings keep the same
        /// geometry object.
        /// </summary>
        private readonly PathGeometry skyLineGeometry = new PathGeometry();
        private readonly PathFigure skyLinePathFigure;
        private readonly List<PvModuleViewModel> previousSelectionForCache = new List<PvModuleViewModel>();

        private readonly List<NoModuleZoneViewModel> noModuleZoneViewModelsCache
            = new List<NoModuleZoneViewModel>();

        private readonly TwoWayDictionary<NoModuleZoneViewModel, Path> noModuleZoneViewModelsGeometryDictionary
            = new TwoWayDictionary<NoModuleZoneViewModel, Path>();

        private readonly ObservableCollection<NoModuleZoneViewModel> noModuleZoneViewModels
            = new ObservableCollection<NoModuleZoneViewModel>();

        /// <summary>
        /// The keys of this table are what PvModuleControllersInPlane enumerates, so a module that
        /// is in the plane but absent here is not reported as in the plane.
        /// </summary>
        private readonly TwoWayDictionary<PvModuleViewModel, ContentControl> pvModuleControllersAndPowerPositionControlsDictionary
            = new TwoWayDictionary<PvModuleViewModel, ContentControl>();

        private readonly TwoWayDictionary<PvSkylineShadingController, ContentControl>
            skyLineShadingAndControlsDictionary
                = new TwoWayDictionary<PvSkylineShadingController, ContentControl>();

        private readonly TwoWayDictionary<RoofEdgeViewModel, Line> roofEdgeViewModelsAndVisualLinesDictionary
            = new TwoWayDictionary<RoofEdgeViewModel, Line>();

        private readonly TwoWayDictionary<RoofVertexViewModel, ContentControl>
            roofVertexViewModelsAndControlsDictionary
                = new TwoWayDictionary<RoofVertexViewModel, ContentControl>();

        private readonly List<RoofVertexViewModel> roofVertexViewModelsCache
            = new List<RoofVertexViewModel>();

        /// <summary>
        /// Selection collections are exposed directly as observable collections, so views and
        /// handlers can watch them. Adding to or removing from this one triggers
        /// ActiveNoModuleZoneViewModel_OnCollectionChanged.
        /// </summary>
        private readonly ObservableCollection<NoModuleZoneViewModel> selectedNoModuleZoneViewModels
            = new ObservableCollection<NoModuleZoneViewModel>();

        private readonly ObservableCollection<PvModuleViewModel> selectedPvModuleViewModels
            = new ObservableCollection<PvModuleViewModel>();

        private readonly ObservableCollection<RoofVertexViewModel> selectedRoofVertexViewModels
            = new ObservableCollection<RoofVertexViewModel>();

        NoModuleZoneViewModel activeNoModuleZoneViewModel;
        bool addModuleToolBtnActive;
        bool addNoModuleZoneToolBtnActive;
        bool addRoofVertexToolBtnActive;
        RelayCommand<AddNewSkyShadeDoCommand.AddSkyShadeCommandArgs> addSkyShadeCommand;

        Rect backgroundImageApproxBounds;
        Rect backgroundImageBestBounds;
        Geometry byLineGeometry;
        PvModuleViewModel controllerUnderMouse;
        bool currentlyProcessingInsolationColorMap;
        RelayCommand delectPlaneSelectionCommand;
        bool doingRealignBackgroundImage;
        ImageBrush insolationColorMapBrush;
        ModifierKeys keyboardModifierKeys;
        double kwp;

        MousePowerPosition lastMousePowerPosition1 = new MousePowerPosition();
        MakeSelectionAdorner makeSelectionAdorner;

        PvModuleViewModel moduleUnderMouse;
        NoModuleZoneViewModel noModuleZoneUnderMouse;

        RoofVertexViewModel roofVertexUnderMouse;
        Rect smallScreenShotBoundsRelativeToParrentControl;
        Rect smallScreenShotRelativeToEntireScreen;
        bool smallShotAvailable;
        MountingModelArea solarFactsViewBeingHostedInLayoutPlane;

        PvModuleViewModel startingController;
        PvModuleViewModel previousController;

        NoModuleZoneViewModel startingNoModuleZoneViewModel;
        RoofVertexViewModel startingRoofVertexViewModel;
        bool surfaceWallControllerIsCurrentlyFired;

        bool surfaceWallControllerLatch;

        bool surfaceWallPairIsCurrentlyFired;

        bool testIcaEnergy;

        ScenarioSimulator.Suspender testSuspender;

        RelayCommand<Point> zoomToCommand;
        Rect zoomToTargetViewBounds;
        Rect zoomToStartViewBounds;
        bool zoomToInProgress;

        MountingModelController parentMountingModelController_;
        PvSkylineShadingController selectedSkylineShadingController;
        ManagedCore.PvLayoutPlane pvLayoutPlane;
        Rect dragStartBounds;
        Rect dragCurrentBounds;
        bool isDragging;
        PvModule.PvModuleOrientation moduleOrientation = PvModule.PvModuleOrientation.Landscape;
        PvSkylineShadingController skylineShadingControllerUnderMouse;
        Point mouseDownPosition;
        bool isMouseDown;
        Point lastMousePosition;
        int totalNumModules;
        Dictionary<float, Color> tsrfColorLegend;
        /// <summary>
        /// Backing field for SnapEnabled; snapping starts switched on.
        /// </summary>
        bool snapEnabled = true;
        Rect moduleSelectionBoundingRect;
        Rect roofVertexSelectionBoundingRect;
        Rect noModuleZoneSelectionBoundingRect;
        Rect allItemsBoundingRect;
        Rect currentModule_MainCanvasBoundingRect;
        Point skyShadingTopLeftLocation;
        readonly List<PvModuleViewModel> modulesWithOutdatedTexture = new List<PvModuleViewModel>();
        bool disposed;

        /// <summary>
        /// How a module is drawn: plain, or highlighted while the mouse is over it.
        /// </summary>
        [Flags]
        enum VisualState
        {
            Default = 0,
            Highlighted = 1
        }

        /// <summary>
        /// Module fill per visual state. Default is 0, the no-flag value, and only Default and
        /// Highlighted have brushes, so combined or other flag values have no entry.
        /// </summary>
        readonly Dictionary<VisualState, Brush> moduleBackgroundBrushes = new Dictionary<VisualState, Brush>
        {
            { VisualState.Default, Brushes.SteelBlue },
            { VisualState.Highlighted, Brushes.LightSteelBlue }
        };

        /// <summary>
        /// Both start at -1 and have private setters, so only this class can change them.
        /// </summary>
        public double SnapHorizontal { get; private set; } = -1;
        public double SnapVertical { get; private set; } = -1;

        /// <summary>
        /// Runs once, before the first use of the type. If loading the resource dictionary throws,
        /// or the result is not a ResourceDictionary so that indexing it fails, the type cannot be
        /// initialised and every later use of it throws.
        /// </summary>
        static PvLayoutPlaneController() {
            var resources = Application.LoadComponent(new Uri(NoModuleZoneStylesUri, UriKind.Relative)) as ResourceDictionary;
            var fillBrush = resources[NoModuleZoneFillBrushKey] as LinearGradientBrush;
            var strokeBrush = resources[NoModuleZoneStrokeBrushKey] as SolidColorBrush;
            // The 100 by 100 box only fixes proportions. An ImageBrush stretches its image to fill
            // the painted area by default, so the highlighted brush fits a zone of any size.
            var bounds = new Rect(0, 0, 100, 100);

            var areaDrawing = new GeometryDrawing {
                Geometry = new RectangleGeometry(bounds),
                Brush = fillBrush,
                Pen = new Pen(strokeBrush, 1)
            };
            // A white overlay with alpha 40 of 255, about 16 percent opaque. It lightens the zone
            // fill rather than hiding it.
            var highlightDrawing = new GeometryDrawing {
                Geometry = new RectangleGeometry(bounds),
                Brush = new SolidColorBrush(Color.FromArgb(40, 255, 255, 255))
            };

            var defaultGroup = new DrawingGroup();
            defaultGroup.Children.Add(areaDrawing);
            // Both groups hold the same areaDrawing instance. The overlay is added second, so it
            // draws on top of the area.
            var highlightedGroup = new DrawingGroup();
            highlightedGroup.Children.Add(areaDrawing);
            highlightedGroup.Children.Add(highlightDrawing);

            var highlightedBrush = new ImageBrush { ImageSource = new DrawingImage(highlightedGroup) };

            cachedNoModuleAreaStyleDrawingGroups[NoModuleAreaStyle.Default] = defaultGroup;
            cachedNoModuleAreaStyleDrawingGroups[NoModuleAreaStyle.Highlighted] = highlightedGroup;
            cachedNoModuleAreaStyleBrushes[NoModuleAreaStyle.Default] = resources[DefaultNoModuleAreaBrushKey] as Brush;
            cachedNoModuleAreaStyleBrushes[NoModuleAreaStyle.Highlighted] = highlightedBrush;

            // Built after the caches, using an empty RectangleGeometry and a null scenario.
            noZone = new RectangleNoModuleZoneViewModel(new RectangleNoModuleZone(new RectangleGeometry()), null);
        }

        /// <summary>
        /// The subscriptions below give the parent controller, its selected plane, the scenario's
        /// simulator and the core plane references to this instance, so those objects keep it
        /// reachable while the handlers stay attached.
        /// </summary>
        public PvLayoutPlaneController(ManagedCore.PvLayoutPlane plane, MountingModelController parentMountingModelController) {
            pvLayoutPlane = plane;
            parentMountingModelController_ = parentMountingModelController;
            parentMountingModelController_.ParentScenarioController.PropertyChanged += ScenarioControllerOther_PropertyChanged;
            parentMountingModelController_.SelectedLayoutPlane.PropertyChanged += ScenarioController_PropertyChanged;

            parentMountingModelController_.ParentScenarioController.Scenario.Simulator.ResultsStateChangeEvent +=
                ScenarioSimulator_ResultsStateChange;

            // Picks the view model type from each zone's Type value and casts the zone to the
            // matching class. A Type outside the three handled cases throws and aborts
            // construction of the whole controller.
            foreach (var a in plane.NoModuleZones) {
                switch (a.Type) {
                case NoModuleZoneType.Path:
                    noModuleZoneViewModels.Add(
                        new PathNoModuleZoneViewModel((a as PathNoModuleZone),
                            parentMountingModelController_.ParentScenarioController.Scenario));
                    break;
                case NoModuleZoneType.Ellipse:
                    noModuleZoneViewModels.Add(
                        new EllipseNoModuleZoneViewModel((a as EllipseNoModuleZone),
                            parentMountingModelController_.ParentScenarioController.Scenario));
                    break;
                case NoModuleZoneType.Rectangle:
                    noModuleZoneViewModels.Add(
                        new RectangleNoModuleZoneViewModel((a as RectangleNoModuleZone),
                            parentMountingModelController_.ParentScenarioController.Scenario));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
                }
            }
            // The selection collection was just created and nothing has filled it, so this always
            // picks noZone here. It also raises ActiveNoModuleZoneViewModel notification during
            // construction.
            ActiveNoModuleZoneViewModel = selectedNoModuleZoneViewModels.Count > 0 ? selectedNoModuleZoneViewModels[0] : noZone;
            // Handlers are attached only after the loop, so the initial population of
            // noModuleZoneViewModels does not fire ActiveNoModuleZoneViewModels_CollectionChanged.
            // Later zones added to or removed from the core plane arrive through
            // NoModuleZones_OnCollectionChanged.
            selectedNoModuleZoneViewModels.CollectionChanged += ActiveNoModuleZoneViewModel_OnCollectionChanged;
            pvLayoutPlane.NoModuleZones.CollectionChanged += NoModuleZones_OnCollectionChanged;
            noModuleZoneViewModels.CollectionChanged += ActiveNoModuleZoneViewModels_CollectionChanged;

            skyLinePathFigure = new PathFigure();
            // A closed figure joins its last point back to the first, so the outline is always a
            // polygon.
            skyLinePathFigure.IsClosed = true;

            skyLineGeometry.Figures.Add(skyLinePathFigure);
            // Vertices already present get their property handler here. Vertices added later can
            // only be reached through RoofVertices_OnCollectionChanged.
            pvLayoutPlane.RoofVertices.CollectionChanged += RoofVertices_OnCollectionChanged;
            foreach (var rv in pvLayoutPlane.RoofVertices) rv.PropertyChanged += OnRfcItemsPropChanged;
        }


        #region Display Power Properties

        /// <summary>
        /// Notifies on every set, even when the value is unchanged.
        /// </summary>
        public NoModuleZoneViewModel ActiveNoModuleZoneViewModel {
            get => activeNoModuleZoneViewModel;
            set {
                activeNoModuleZoneViewModel = value;
                Notify(p => p.ActiveNoModuleZoneViewModel);
            }
        }

        public bool SnapEnabled {
            get => snapEnabled;
            set {
                snapEnabled = value;
                Notify(p => p.SnapEnabled);
            }
        }

        public double Kwp {
            get => kwp;
            set {
                kwp = value;
                Notify(p => p.Kwp);
            }
        }

        /// <summary>
        /// Besides storing the count, this recomputes Kwp as count times module peak watts divided
        /// by 1000. For example, 20 modules at 350 W give 7000 / 1000 = 7.0. Kwp is notified before
        /// TotalNumModules.
        /// </summary>
        public int TotalNumModules {
            get => totalNumModules;
            set {
                totalNumModules = value;

                double k;
                // Any exception while reading the module rating, such as a null anywhere along the
                // chain, makes Kwp 0 instead of propagating.
                try {
                    k = totalNumModules * (double)parentMountingModelController_.ParentScenarioController.Module
                        .ModulePowerWattPeak / 1000;
                } catch (Exception) {
                    k = 0;
                }

                Kwp = k;
                Notify(p => p.TotalNumModules);
            }
        }

        #endregion

        #region Layout Plane Geometry

        public ObservableCollection<NoModuleZoneViewModel> NoModuleZoneViewModels => noModuleZoneViewModels;

        /// <summary>
        ///     This is the geometry that defines the pv layout plane, which the pv modules live on.
        /// </summary>
        public PathGeometry LayoutPlaneGeometry => skyLineGeometry;

        #endregion

        #region Zoom

        /// <summary>
        /// These start as NaN, which compares unequal to every value including itself, so code that
        /// checks whether they are set must use double.IsNaN.
        /// </summary>
        public double ZoomFactor { get; set; } = Double.NaN;

        public double HorizontalOffset { get; set; } = Double.NaN;

        public double VerticalOffset { get; set; } = Double.NaN;

        #endregion

        #region Module Tracking

        /// <summary>
        /// The getter reads the core plane, but the setter only issues a ModuleTrackingModeCommand
        /// through DoCommand and raises no notification here. A read right after a set shows the
        /// new value only once that command has applied it.
        /// </summary>
        public ModuleTrackingMode ModuleTrackingMode {
            get => pvLayoutPlane.ModuleTrackingMode;
            set => DoCommand.Invoke(new ModuleTrackingModeCommand(value, pvLayoutPlane,
                ParentMountingModelController.ParentScenarioController.Scenario));
        }

        /// <summary>
        /// Same pattern as ModuleTrackingMode: the value goes through a command rather than being
        /// written to the plane.
        /// </summary>
        public double ModuleTrackingRange {
            get => pvLayoutPlane.ModuleTrackingRange;
            set => DoCommand.Invoke(new ModuleTrackingRangeCommand(value, pvLayoutPlane,
                ParentMountingModelController.ParentScenarioController.Scenario));
        }

        #endregion

        #region Selected Items


        /// <summary>
        ///     The list of RoofVertexViewModels currently being selected
        /// </summary>
        public ObservableCollection<RoofVertexViewModel> SelectedRoofVertexViewModels => selectedRoofVertexViewModels;

        /// <summary>
        ///     The list of NoModuleZoneViewModels currently being selected
        /// </summary>
        public ObservableCollection<NoModuleZoneViewModel> SelectedNoModuleZoneViewModels => selectedNoModuleZoneViewModels;

        /// <summary>
        ///     The list of PvModuleViewModels currently being selected
        /// </summary>
        public ObservableCollection<PvModuleViewModel> SelectedPvModuleViewModels => selectedPvModuleViewModels;

        public MountingModelController ParentMountingModelController => parentMountingModelController_;

        /// <summary>
        /// A live view of the module table's keys, so later changes to that table show up in
        /// enumerations that start after them.
        /// </summary>
        public IEnumerable<PvModuleViewModel> PvModuleControllersInPlane =>
            pvModuleControllersAndPowerPositionControlsDictionary.Keys;

        /// <summary>
        /// Passed straight through from the core plane.
        /// </summary>
        public Size3D Size => pvLayoutPlane.Size;

        /// <summary>
        /// The same collection instance as SelectedPvModuleViewModels under a second name, so a
        /// change through either name is seen through both.
        /// </summary>
        public ObservableCollection<PvModuleViewModel> SelectedModuleControllers => selectedPvModuleViewModels;

        #endregion

        #region IndicateInsolationMap

        //a bool indicating whether an insolation color map is currently being processed
        public bool CurrentlyProcessingInsolationColorMap {
            get => currentlyProcessingInsolationColorMap;
            set {
                currentlyProcessingInsolationColorMap = value;
                Notify(p => CurrentlyProcessingInsolationColorMap);
            }
        }


        public ImageBrush InsolationColorMapBrush {
            get => insolationColorMapBrush;
            set {
                insolationColorMapBrush = value;
                Notify(p => InsolationColorMapBrush);
            }
        }

        #endregion

        #region Add Module Tool

        public bool AddModuleToolBtnActive {
            get => addModuleToolBtnActive;
            set {
                addModuleToolBtnActive = value;
                Notify(p => p.AddModuleToolBtnActive);
            }
        }

        #endregion

        #region Add NoModuleZone Tool

        public bool AddNoModuleZoneToolBtnActive {
            get => addNoModuleZoneToolBtnActive;
            set {
                addNoModuleZoneToolBtnActive = value;
                Notify(p => p.AddNoModuleZoneToolBtnActive);
            }
        }

        #endregion

        #region Add RoofVertex Tool

        /// <summary>
        /// Besides storing the flag, this shows or hides roof edges in the hosted view.
        /// solarFactsViewBeingHostedInLayoutPlane must already be assigned when this runs. The
        /// field is written first, so if that call throws, the flag has changed without
        /// notification.
        /// </summary>
        public bool AddRoofVertexToolBtnActive {
            get => addRoofVertexToolBtnActive;
            set {
                addRoofVertexToolBtnActive = value;
                solarFactsViewBeingHostedInLayoutPlane.PvLayoutPlaneEditor.ShowRoofEdges = value;
                Notify(p => p.AddRoofVertexToolBtnActive);
            }
        }

        #endregion

        #region Skyline shading

        /// <summary>
        /// Only code in this assembly can replace the legend; each replacement raises notification.
        /// </summary>
        public Dictionary<float, Color> TsrfColorLegend {
            get => tsrfColorLegend;
            internal set {
                tsrfColorLegend = value;

                Notify(p => p.TsrfColorLegend);
            }
        }


        #endregion

        #region Property Getters/Setters

        /// <summary>
        /// Setting this issues a LayoutPlaneProcessInsolMapCommand against the core plane; reading
        /// returns the plane's current flag.
        /// </summary>
        public bool ProcessInsolMap {
            get => pvLayoutPlane.ProcessInsolMap;
            set => DoCommand.Invoke(new LayoutPlaneProcessInsolMapCommand(value, pvLayoutPlane,
                parentMountingModelController_.ParentScenarioController.Scenario));
        }

        /// <summary>
        /// Routed through MarginSetbackDistanceCommand like the other plane settings, so the getter
        /// reflects the plane rather than the value just passed in.
        /// </summary>
        public double MarginSetbackDistance {
            get => pvLayoutPlane.MarginSetbackDistance;
            set => DoCommand.Invoke(new MarginSetbackDistanceCommand(value, pvLayoutPlane,
                parentMountingModelController_.ParentScenarioController.Scenario));
        }

        #endregion

        /// <summary>
        /// True while the simulator holds a debug hour. Setting true stores the hour currently
        /// selected in the hosted view, and setting false clears it to null. No change notification
        /// is raised from here.
        /// </summary>
        public bool DebugShowHourlyShading {
            get => parentMountingModelController_.ParentScenarioController.Scenario.Simulator.DebugShowHourlyShading
                .HasValue;
            set => parentMountingModelController_.ParentScenarioController.Scenario.Simulator.DebugShowHourlyShading =
                value ? (DateTime?)solarFactsViewBeingHostedInLayoutPlane.GetDebugHourSelected() : null;
        }

    }
}

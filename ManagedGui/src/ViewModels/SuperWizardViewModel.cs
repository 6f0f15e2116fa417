/*
 * Backs a layout wizard that fills a roof plane with a grid of PV module templates and then wires
 * those modules to inverters in a Scenario. Most properties are plain notifying fields bound to
 * the wizard's inputs, while Size, Azimuth and Slope read and write the first layout plane of the
 * Scenario built in the constructor. GenerateModulesFromLayoutParameters reads the roof geometry,
 * module definition, spacing, fill limit and alignment, rebuilds PvModules and resets the row and
 * modules-per-string ranges. It takes a different route when RoofIsRectangular, which the
 * LayoutPlaneGeometry setter derives. StringPvModules runs afterwards, copying the PvModules
 * templates into new inverters on the Scenario.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

using ManagedCore;
using static ManagedCore.ScenarioSimulator;

namespace ManagedGui.ViewModels
{
    /// <summary>
    /// Layout results live in PvModules as detached templates until StringPvModules copies them
    /// into Scenario. The row and per-string min and max properties have no checks in their
    /// setters; they are recalculated by each generation pass.
    /// </summary>
    public class SuperWizardViewModel : ViewModelBase
    {
        private InverterDefinition _inverterDefinition;

        /// <summary>
        /// Starts as an empty PathGeometry holding only _outline. The LayoutPlaneGeometry setter
        /// replaces it and rederives RoofIsRectangular.
        /// </summary>
        private PathGeometry _layoutPlaneGeometry = new PathGeometry();
        /// <summary>
        /// Chooses the branch of GenerateModulesFromLayoutParameters. It is false until the
        /// LayoutPlaneGeometry setter or a direct assignment changes it, so generation before then
        /// takes the irregular branch.
        /// </summary>
        private bool _roofIsRectangular;

        /// <summary>
        /// Fill limits read by generation: _maxNumModules is used under LimitNumModules, and
        /// _maxKwp is converted to a module count under LimitKwp.
        /// </summary>
        private double _maxKwp;
        private int _maxNumModules;
        private int _maxNumberOfModulesPerString = 1;
        /// <summary>
        /// The default temperature range is -40 to 55. Each temperature setter keeps the minimum
        /// from rising above the maximum.
        /// </summary>
        private double _maxTemperature = 55;
        private int _minNumberOfModulesPerString = 1;
        private double _minTemperature = -40;
        private ModuleDefinition _moduleDefinition;
        /// <summary>
        /// Backs NumberOfModulesPerString. After each generation it is clamped into the range from
        /// 1 to the number of generated modules.
        /// </summary>
        private int _moduleStringLength = 1;
        /// <summary>
        /// Zones where modules may not go. Only GeometryNoModuleZoneViewModel entries are used,
        /// both by the LayoutPlaneGeometry setter and when generation rejects grid cells.
        /// </summary>
        public Collection<NoModuleZoneViewModel> mNoModuleZoneViewModels = new Collection<NoModuleZoneViewModel>();
        private ObservableCollection<SystemWarningInfo> _systemWarningInfos = new ObservableCollection<SystemWarningInfo>();
        /// <summary>
        /// Template modules produced by generation. They carry no scenario, string or layout plane
        /// until StringPvModules makes attached copies.
        /// </summary>
        private readonly ObservableCollection<PvModule> _tempModules = new ObservableCollection<PvModule>();

        private readonly ScenarioManagerController _scenarioMgrController;
        private readonly WeatherSummaryViewModel _tempWeatherSummaryViewModel = new WeatherSummaryViewModel();
        private readonly WeatherSummary.WeatherViewModelManager[] _weatherViewModelManagers = new WeatherSummary.WeatherViewModelManager[3];

        private double _horizontalSpacing;
        private Mounting_Path _layoutMode;
        private double _length;
        private PvModuleLimitFillRule _limitFillRule;
        private ModuleHorizontalAlignment _moduleHorizontalAlignment;
        private ModuleVerticalAlignment _moduleVerticalAlignment;
        private PvModule.PvModuleOrientation _orientation;
        private string _scenarioName;
        private double _verticalSpacing;
        private double _width;
        /// <summary>
        /// Closed figure added to the geometry created at construction. Assigning
        /// LayoutPlaneGeometry replaces that geometry, and _outline is not carried into the new
        /// one.
        /// </summary>
        private readonly PathFigure _outline;
        /// <summary>
        /// Set by generation: it is true only when a module or kWp limit cuts the roof grid and
        /// more than one row count remains valid.
        /// </summary>
        private bool _allowEditNumRows;
        /// <summary>
        /// The electrical values below and their error message fields are only stored and announced
        /// by their properties in this class.
        /// </summary>
        private double _idc;
        private string _idcErrorMsg;
        private int _maxNumberOfRows;
        private int _minNumberOfRows;
        private int _numOfInverters;
        private int _numberOfRows;
        private double _pac;
        private string _pacErrorMsg;
        private double _pdc;
        private string _pdcErrorMsg;
        private double _vMax;
        private string _vMaxErrorMsg;
        private double _vMin;
        private string _vMinErrorMsg;
        private double _vocMax;
        private string _vocMaxErrorMsg;

        public Collection<NoModuleZoneViewModel> NoModuleZoneViewModels
        {
            get { return mNoModuleZoneViewModels; }
        }

        /// <summary>
        /// Builds a Shed-type Scenario named with the controller's next automatic name, then asks
        /// the controller again for the name shown in ScenarioName. Row, row-range and inverter
        /// counts start at 1, giving a one-row range before any generation has run.
        /// </summary>
        public SuperWizardViewModel(ScenarioManagerController scenarioMgrController)
        {
            _scenarioMgrController = scenarioMgrController;
            Scenario = new Scenario(_scenarioMgrController.GetNextAutoScenarioName(), ScenarioManager.MountingModelTypes.Shed, _scenarioMgrController.ScenarioManager);
            ScenarioName = _scenarioMgrController.GetNextAutoScenarioName();

            _maxNumberOfRows = 1;
            _minNumberOfRows = 1;
            _numOfInverters = 1;
            _numberOfRows = 1;

            _outline = new PathFigure {IsClosed = true};
            _layoutPlaneGeometry.Figures.Add(_outline);
        }

        public bool RoofIsRectangular
        {
            get { return _roofIsRectangular; }
            set
            {
                _roofIsRectangular = value;
                OnPropertyChanged("RoofIsRectangular");
            }
        }

        public PathGeometry LayoutPlaneGeometry
        {
            get { return _layoutPlaneGeometry; }
            set
            {
                _layoutPlaneGeometry = value;
                if (_layoutPlaneGeometry != null)
                {
                    // A roof counts as rectangular when its filled area equals the area of its
                    // bounding box, with both values truncated to LAYOUT_PLANE_POSITION_PRECISION.
                    // For example, an L-shaped outline of area 60 inside a 10 by 8 box (area 80)
                    // fails this test.
                    RoofIsRectangular =
                        ManagedCore.Utility.Truncate(_layoutPlaneGeometry.GetArea(),
                                                     PvLayoutPlaneController.LAYOUT_PLANE_POSITION_PRECISION) ==
                        ManagedCore.Utility.Truncate(_layoutPlaneGeometry.Bounds.Width*
                                                     _layoutPlaneGeometry.Bounds.Height,
                                                     PvLayoutPlaneController.LAYOUT_PLANE_POSITION_PRECISION);

                    // Any geometry no-module zone with non-zero area forces the irregular path,
                    // even for a rectangular outline. The zone list is read only at assignment
                    // time, so zones added afterwards leave the flag unchanged until the geometry
                    // is set again.
                    if ((mNoModuleZoneViewModels.Count !=
                         0) && (NoModuleZoneViewModels.Any(
                             a =>
                             a is GeometryNoModuleZoneViewModel && ((GeometryNoModuleZoneViewModel) a).Geometry.
                                 GetArea() != 0)))
                    {
                        RoofIsRectangular = false;
                    }
                }
                else
                {
                    // With no geometry, generation falls back to Length and Width from the origin,
                    // which only the rectangular branch supports.
                    RoofIsRectangular = true;
                }
                OnPropertyChanged("LayoutPlaneGeometry");
            }
        }

        public double MinTemperature
        {
            get { return _minTemperature; }
            set
            {
                _minTemperature = value;
                OnPropertyChanged("MinTemperature");
                // Raising the minimum above the maximum drags the maximum up with it. The field is
                // written directly, so the MaxTemperature setter doesn't run and the two setters
                // can't call each other. With a maximum of 55, setting the minimum to 60 leaves
                // both at 60.
                if (_maxTemperature < _minTemperature)
                {
                    _maxTemperature = _minTemperature;
                    OnPropertyChanged("MaxTemperature");
                }
            }
        }

        public double MaxTemperature
        {
            get { return _maxTemperature; }
            set
            {
                _maxTemperature = value;
                OnPropertyChanged("MaxTemperature");
                // This mirrors MinTemperature: lowering the maximum below the minimum pulls the
                // minimum down to the same value.
                if (_minTemperature > _maxTemperature)
                {
                    _minTemperature = _maxTemperature;
                    OnPropertyChanged("MinTemperature");
                }
            }
        }

        private ObservableCollection<PvSkylineShading> _pvSkylineShadings;

        /// <summary>
        /// Assigned without a change notification. It may be null, which
        /// TopLeftAndAllSkyShadesBoundingRect handles.
        /// </summary>
        public ObservableCollection<PvSkylineShading> PvSkylineShadings
        {
            get
            {
                return _pvSkylineShadings;
            }

            set
            {
                _pvSkylineShadings = value;
            }
        }

        /// <summary>
        /// Returns the smallest rectangle containing the origin and the Location of every skyline
        /// shade. For example, shades at (3,4) and (-1,2) give a rectangle from (-1,0) to (3,4);
        /// with no shades or a null list, the result is a zero-size rectangle at the origin.
        /// </summary>
        public Rect TopLeftAndAllSkyShadesBoundingRect
        {
            get
            {
                // Rect is a struct, so Union grows this local value in place. A default Rect is
                // already zero-size at (0,0), which is why the origin is always inside the result.
                var topLeftAndShadesBounds = new Rect();
                topLeftAndShadesBounds.Union(new Point(0,0));

                if(PvSkylineShadings == null)
                {
                    return topLeftAndShadesBounds; 
                }

                foreach (var skyShade in PvSkylineShadings)
                {
                    topLeftAndShadesBounds.Union(skyShade.Location);
                }

                return topLeftAndShadesBounds;
            }
        }

        public ObservableCollection<PvModule> PvModules
        {
            get { return _tempModules; }
        }

        /// <summary>
        /// Read by StringPvModules. A value of zero or less creates no inverters, although the
        /// existing ones are still cleared.
        /// </summary>
        public int NumOfInverters
        {
            get { return _numOfInverters; }
            set
            {
                _numOfInverters = value;
                OnPropertyChanged("NumOfInverters");
            }
        }

        public ModuleDefinition ModuleDefinition
        {
            get { return _moduleDefinition; }
            set
            {
                _moduleDefinition = value;
                OnPropertyChanged("ModuleDefinition");
            }
        }

        public int NumberOfModulesPerString
        {
            get { return _moduleStringLength; }
            set
            {
                _moduleStringLength = value;
                OnPropertyChanged("NumberOfModulesPerString");
            }
        }

        public int MaxNumberOfModulesPerString
        {
            get { return _maxNumberOfModulesPerString; }
            set
            {
                _maxNumberOfModulesPerString = value;
                OnPropertyChanged("MaxNumberOfModulesPerString");
            }
        }

        public int MinNumberOfModulesPerString
        {
            get { return _minNumberOfModulesPerString; }
            set
            {
                _minNumberOfModulesPerString = value;
                OnPropertyChanged("MinNumberOfModulesPerString");
            }
        }

        /// <summary>
        /// The user-facing row count. Under a module or kWp limit, generation clamps it into the
        /// range from MinNumberOfRows to MaxNumberOfRows and uses it to decide how many rows the
        /// grid gets. Otherwise generation overwrites it with the number of rows that fit.
        /// </summary>
        public int NumberOfRows
        {
            get { return _numberOfRows; }
            set
            {
                _numberOfRows = value;
                OnPropertyChanged("NumberOfRows");
            }
        }

        public int MaxNumberOfRows
        {
            get { return _maxNumberOfRows; }
            set
            {
                _maxNumberOfRows = value;
                OnPropertyChanged("MaxNumberOfRows");
            }
        }

        public int MinNumberOfRows
        {
            get { return _minNumberOfRows; }
            set
            {
                _minNumberOfRows = value;
                OnPropertyChanged("MinNumberOfRows");
            }
        }

        public bool AllowEditNumRows
        {
            get { return _allowEditNumRows; }
            set
            {
                _allowEditNumRows = value;
                OnPropertyChanged("AllowEditNumRows");
            }
        }

        public InverterDefinition InverterDefinition
        {
            get { return _inverterDefinition; }
            set
            {
                _inverterDefinition = value;
                OnPropertyChanged("InverterDefinition");
            }
        }

        public ScenarioManagerController ScenarioMgrController
        {
            get { return _scenarioMgrController; }
        }

        private Scenario _scenario;

        /// <summary>
        /// Replaced without a notification. Size, Azimuth, Slope and StringPvModules all act on
        /// whichever Scenario is current when they run.
        /// </summary>
        public Scenario Scenario
        {
            get
            {
                return _scenario;
            }
            set
            {
                _scenario = value;
            }
        }

        /// <summary>
        /// Proxies the first layout plane of the scenario's mounting model, so Size, Azimuth and
        /// Slope each need at least one plane to exist.
        /// </summary>
        public Size3D Size
        {
            get { return Scenario.MountingModel.PvLayoutPlanes[0].Size; }
            set
            {
                Scenario.MountingModel.PvLayoutPlanes[0].Size = value;
                OnPropertyChanged("Size");
            }
        }

        public double Width
        {
            get { return _width; }
            set
            {
                _width = value;
                // Width maps to the plane's Z extent and Length to its X extent, with the other
                // axes kept. Rectangular generation halves these same two axes to find the roof
                // centre when there is no geometry. _width only records values set through this
                // property, so a direct Size change is not reflected in it.
                Size = new Size3D(Size.X, Size.Y, value);
                OnPropertyChanged("Width");
            }
        }

        public double Length
        {
            get { return _length; }
            set
            {
                _length = value;
                Size = new Size3D(value, Size.Y, Size.Z);
                OnPropertyChanged("Length");
            }
        }

        /// <summary>
        /// The gap between module rows. It is used both in the vertical grid pitch and as the edge
        /// margin kept by top, bottom and centre alignment.
        /// </summary>
        public double VerticalSpacing
        {
            get { return _verticalSpacing; }
            set
            {
                _verticalSpacing = value;
                OnPropertyChanged("VerticalSpacing");
            }
        }

        /// <summary>
        /// The gap between module columns, used the same way horizontally as VerticalSpacing.
        /// </summary>
        public double HorizontalSpacing
        {
            get { return _horizontalSpacing; }
            set
            {
                _horizontalSpacing = value;
                OnPropertyChanged("HorizontalSpacing");
            }
        }

        public PvModule.PvModuleOrientation PvModuleOrientation
        {
            get { return _orientation; }
            set
            {
                _orientation = value;
                OnPropertyChanged("PvModuleOrientation");
            }
        }

        /// <summary>
        /// LimitNumModules and LimitKwp cap the module count during generation. Any other value
        /// fills the whole grid that fits the roof.
        /// </summary>
        public PvModuleLimitFillRule LimitFillRule
        {
            get { return _limitFillRule; }
            set
            {
                _limitFillRule = value;
                OnPropertyChanged("LimitFillRule");
            }
        }

        public int MaxNumModules
        {
            get { return _maxNumModules; }
            set
            {
                _maxNumModules = value;
                OnPropertyChanged("MaxNumModules");
            }
        }

        /// <summary>
        /// Only read under LimitKwp, where it becomes floor(MaxKwp / module kWp) modules.
        /// </summary>
        public double MaxKwp
        {
            get { return _maxKwp; }
            set
            {
                _maxKwp = value;
                OnPropertyChanged("MaxKwp");
            }
        }

        public double Azimuth
        {
            get { return Scenario.MountingModel.PvLayoutPlanes[0].Azimuth; }
            set
            {
                Scenario.MountingModel.PvLayoutPlanes[0].Azimuth = value;
                OnPropertyChanged("Azimuth");
            }
        }

        public double Slope
        {
            get { return Scenario.MountingModel.PvLayoutPlanes[0].Slope; }
            set
            {
                Scenario.MountingModel.PvLayoutPlanes[0].Slope = value;
                OnPropertyChanged("Slope");
            }
        }

        public string ScenarioName
        {
            get { return _scenarioName; }
            set
            {
                _scenarioName = value;
                OnPropertyChanged("ScenarioName");
            }
        }

        public WeatherSummaryViewModel WeatherSummaryViewModel
        {
            get { return _tempWeatherSummaryViewModel; }
        }

        public ObservableCollection<SystemWarningInfo> SystemWarningInfo
        {
            get
            {
                return _systemWarningInfos;
            }
            set
            {
                _systemWarningInfos = value;
            }
        }

        /// <summary>
        /// Generation sets this to true only while it writes NumberOfRows and
        /// NumberOfModulesPerString itself, and resets it to false right after each group of
        /// writes.
        /// </summary>
        public bool DoNotUpdateModel { get; set; }

        /// <summary>
        /// The working grid size for the current generation pass. It is separate from the
        /// user-facing NumberOfRows, and both are recomputed from scratch on every call.
        /// </summary>
        private int NumberOfLayoutRows { get; set; }

        private int NumberOfLayoutColumns { get; set; }

        /// <summary>
        /// Alignment is read only by the rectangular branch of generation, after the grid has been
        /// placed.
        /// </summary>
        public ModuleHorizontalAlignment ModuleHorizontalAlignment
        {
            get { return _moduleHorizontalAlignment; }
            set
            {
                _moduleHorizontalAlignment = value;
                OnPropertyChanged("ModuleHorizontalAlignment");
            }
        }

        public ModuleVerticalAlignment ModuleVerticalAlignment
        {
            get { return _moduleVerticalAlignment; }
            set
            {
                _moduleVerticalAlignment = value;
                OnPropertyChanged("ModuleVerticalAlignment");
            }
        }

        /// <summary>
        /// The wizard's layout path: the roof laid out by hand afterwards, or the layout the
        /// wizard generates kept as the design's.
        /// </summary>
        public enum Mounting_Path
        {
            ManualLayoutMode,
            ExistingLayoutMode
        }

        public Mounting_Path LayoutModePath
        {
            get { return _layoutMode; }
            set
            {
                _layoutMode = value;
                OnPropertyChanged("CurrentLayoutMode");
            }
        }

        /// <summary>
        /// Rebuilds PvModules as a grid of template modules. It works out how many columns and rows
        /// fit, trims the grid to any module or kWp limit, places it centred on the roof, and drops
        /// every cell that touches a geometry no-module zone. For rectangular roofs it then aligns
        /// the whole set. Both branches end by resetting the modules-per-string range to [1, module
        /// count].
        /// </summary>
        public void GenerateModulesFromLayoutParameters()
        {
            // Rectangular roofs are filled by grid position alone. Irregular roofs also require
            // each module to lie inside LayoutPlaneGeometry.
            if (RoofIsRectangular)
            {
                try
                {
                    PvModules.Clear();
                    // Without geometry, the roof spans Length across and Width down from the
                    // origin; otherwise the geometry's bounding box is used.
                    var roofWidth = LayoutPlaneGeometry == null ? Length : LayoutPlaneGeometry.Bounds.Width;
                    var roofHeight = LayoutPlaneGeometry == null ? Width : LayoutPlaneGeometry.Bounds.Height;
                    var roofLeft = LayoutPlaneGeometry == null ? 0 : LayoutPlaneGeometry.Bounds.Left;
                    var roofTop = LayoutPlaneGeometry == null ? 0 : LayoutPlaneGeometry.Bounds.Top;
                    var horizSpacing = HorizontalSpacing;
                    var vertSpacing = VerticalSpacing;
                    var moduleDef = ModuleDefinition;
                    // Portrait uses ModuleWidth across and ModuleLength down. Any other
                    // orientation swaps the two.
                    var moduleSize = PvModuleOrientation == PvModule.PvModuleOrientation.Portrait ? new Size(moduleDef.ModuleWidth, moduleDef.ModuleLength) :
                                                                                     new Size(moduleDef.ModuleLength, moduleDef.ModuleWidth);

                    // Columns are the whole cells of module width plus spacing that fit, less one
                    // if the leftover is under two spacings. For example, a roof 10 wide with
                    // 1.6-wide modules and 0.2 spacing has a pitch of 1.8, so 5 columns with 1.0
                    // left over, and all 5 are kept. A roof 9.2 wide leaves only 0.2 over, which
                    // is under 0.4, so it gets 4 columns.
                    NumberOfLayoutColumns = (int) (roofWidth/(moduleSize.Width + horizSpacing));
                    var roofWidthRemainder = roofWidth%(moduleSize.Width + horizSpacing);
                    if (roofWidthRemainder < (horizSpacing*2)) NumberOfLayoutColumns = Math.Max(NumberOfLayoutColumns - 1, 0);

                    // Rows follow the same rule vertically, using module height and vertical
                    // spacing.
                    NumberOfLayoutRows = (int) (roofHeight/(moduleSize.Height + vertSpacing));
                    var roofHeightRemainder = roofHeight%(moduleSize.Height + vertSpacing);
                    if (roofHeightRemainder < (vertSpacing*2)) NumberOfLayoutRows = Math.Max(NumberOfLayoutRows - 1, 0);

                    // Under LimitKwp the cap is the whole number of modules within MaxKwp. For
                    // example, 5 kWp with 250 Wp modules gives 5 / 0.25 = 20.
                    var maxNumModules = MaxNumModules;
                    if (LimitFillRule == PvModuleLimitFillRule.LimitKwp)
                    {
                        var moduleKwp = (double) ModuleDefinition.ModulePowerWattPeak/1000;
                        maxNumModules = (int) (MaxKwp/moduleKwp);
                    }

                    var numRows = NumberOfLayoutRows;
                    var numColumns = NumberOfLayoutColumns;

                    //Check to see if there are too many modules
                    if ((LimitFillRule == PvModuleLimitFillRule.LimitNumModules) ||
                        (LimitFillRule == PvModuleLimitFillRule.LimitKwp))
                    {
                        // A grid with more cells than the cap opens the row selector. For example,
                        // 6 rows by 5 columns (30 cells) with a cap of 20 gives a minimum of
                        // ceil(20/5) = 4 rows and a maximum of min(20, 6) = 6 rows. If both bounds
                        // are equal, there is nothing to choose and the selector stays closed.
                        if ((NumberOfLayoutRows*NumberOfLayoutColumns) > maxNumModules)
                        {
                            //too many modules, unhide Number of Rows selector and set min and max rows
                            AllowEditNumRows = true;
                            MinNumberOfRows = (int) Math.Ceiling((double) maxNumModules/(double) NumberOfLayoutColumns);
                            MaxNumberOfRows = Math.Min(maxNumModules, NumberOfLayoutRows);
                            if (MinNumberOfRows == MaxNumberOfRows)
                            {
                                AllowEditNumRows = false;
                            }

                            //update the vm property to keep the list in a valid range
                            DoNotUpdateModel = true;
                            // Clamps the current row choice into the new range, so a previous
                            // value of 1 becomes 4 in the example above.
                            NumberOfRows = Math.Max(MinNumberOfRows, NumberOfRows);
                            NumberOfRows = Math.Min(MaxNumberOfRows, NumberOfRows);
                            DoNotUpdateModel = false;
                            // The grid then takes the chosen row count and just enough columns for
                            // the cap. With a cap of 20, 4 rows give ceil(20/4) = 5 columns, while
                            // 6 rows give 4 columns, whose 24 cells are cut to 20 during
                            // placement.
                            NumberOfLayoutRows = NumberOfRows;
                            NumberOfLayoutColumns = (int) Math.Ceiling((double) maxNumModules/(double) NumberOfLayoutRows);
                        }
                        else
                        {
                            AllowEditNumRows = false;
                        }
                    }
                    else //don't limit the fill
                    {
                        AllowEditNumRows = false;
                    }

                    // Publishes the final row count. A grid with no columns reports 0 rows.
                    DoNotUpdateModel = true;
                    NumberOfRows = NumberOfLayoutRows;
                    if (NumberOfLayoutColumns == 0) NumberOfRows = 0;
                    DoNotUpdateModel = false;

                    // When the row count isn't editable, its range collapses to the single current
                    // value.
                    if (!AllowEditNumRows)
                    {
                        MinNumberOfRows = MaxNumberOfRows = NumberOfRows;
                    }



                    // An empty grid returns here with PvModules already cleared. The finally block
                    // still runs and leaves MaxNumberOfModulesPerString and
                    // NumberOfModulesPerString at 0.
                    if (NumberOfLayoutRows == 0 || NumberOfLayoutColumns == 0) return;

                    // Block size counts spacing only between modules; for example, 5 columns of
                    // width 1.6 with 0.2 gaps make a block 8.8 wide. blockOffset then places the
                    // block's top-left corner so that the block is centred on the roof.
                    var defaultBlockSize = new Size(
                        (moduleSize.Width*NumberOfLayoutColumns) + (horizSpacing*(NumberOfLayoutColumns - 1)),
                        (moduleSize.Height*NumberOfLayoutRows) + (vertSpacing*(NumberOfLayoutRows - 1)));

                    // Without geometry, the centre comes from the plane Size, halving the X and Z
                    // extents that Length and Width set.
                    var roofCenter = LayoutPlaneGeometry == null
                                         ? new Point(Size.X/2, Size.Z/2)
                                         : new Point(LayoutPlaneGeometry.Bounds.TopLeft.X + (roofWidth/2),
                                                     LayoutPlaneGeometry.Bounds.TopLeft.Y + (roofHeight/2));

                    var blockOffset = new Point(roofCenter.X - (defaultBlockSize.Width/2),
                                                roofCenter.Y - (defaultBlockSize.Height/2));

                    // One grid cell: a module plus the spacing that follows it.
                    var existingModuleAreaSize = new Size(moduleSize.Width + horizSpacing,
                                                          moduleSize.Height + vertSpacing);

                    // Each pass places the grid column by column, top to bottom, and counts placed
                    // modules only under a limit. If zones blocked enough cells that the count
                    // stays below the cap, the grid grows by one column and one row, up to the
                    // full size computed before trimming, and the pass restarts on a cleared list.
                    // blockOffset is not recomputed, so the added columns and rows extend to the
                    // right and downwards.
                    var continueWhile = true;
                    do
                    {
                        var moduleCnt = 0;
                        for (var i = 0; i < NumberOfLayoutColumns; i++)
                        {
                            for (var k = 0; k < NumberOfLayoutRows; k++)
                            {
                                //If the user has requested to limit the Num Modules set have we met the limit?
                                if (((LimitFillRule == PvModuleLimitFillRule.LimitNumModules) ||
                                     (LimitFillRule == PvModuleLimitFillRule.LimitKwp)) &&
                                    (moduleCnt >= maxNumModules))
                                {
                                    // Reaching the cap jumps straight to the alignment step and
                                    // leaves the rest of the grid unplaced.
                                    goto SetModules;
                                }


                                // A module's centre is the block origin plus i or k whole cells
                                // plus half a module. For example, column 2 with a cell width of
                                // 1.8 and a module width of 1.6 sits 2 × 1.8 + 0.8 = 4.4 to the
                                // right of blockOffset.
                                var existingModuleLocation = new Point(blockOffset.X + (i*existingModuleAreaSize.Width) + (0.5*moduleSize.Width),
                                                             blockOffset.Y + (k*existingModuleAreaSize.Height) + (0.5*moduleSize.Height));

                                // Built with no scenario, string or layout plane; StringPvModules
                                // later creates attached copies.
                                var moduleTemp = new PvModule(null, null, moduleDef, existingModuleLocation, PvModuleOrientation, null);

                                var proposedModuleGeometry = new RectangleGeometry(moduleTemp.GetBoundingRect());
                                var containsExistingModule = false;
                                foreach (var existingModuleVm in mNoModuleZoneViewModels)
                                {
                                    if (existingModuleVm is GeometryNoModuleZoneViewModel)
                                    {
                                        // Each geometry zone is tested against the module's
                                        // bounding rectangle with a 0.0001 absolute tolerance.
                                        // Containment in either direction, or any overlap, rejects
                                        // the cell, and the first hit ends the search.
                                        var relation = ((GeometryNoModuleZoneViewModel) existingModuleVm).Geometry.
                                            FillContainsWithDetail(proposedModuleGeometry, 0.0001, ToleranceType.Absolute);
                                        switch (relation)
                                        {
                                            case IntersectionDetail.FullyInside:
                                            case IntersectionDetail.FullyContains:
                                            case IntersectionDetail.Intersects:
                                                containsExistingModule = true;
                                                break;
                                            case IntersectionDetail.NotCalculated:
                                            case IntersectionDetail.Empty:
                                                break;
                                            default:
                                                // Any other result throws, and the catch below turns
                                                // that into an empty module list.
                                                throw new ArgumentOutOfRangeException();
                                        }
                                        if (containsExistingModule)
                                            break;
                                    }
                                }
                                if (!containsExistingModule)
                                {
                                    // Create a template module and add it to the list.
                                    PvModules.Add(moduleTemp);

                                    // Counted only under a limit, so without one moduleCnt stays
                                    // 0.
                                    if (LimitFillRule == PvModuleLimitFillRule.LimitNumModules ||
                                        LimitFillRule == PvModuleLimitFillRule.LimitKwp) moduleCnt++;
                                }
                            }
                        }

                        // Without a limit the grid is already at full size, so the loop ends after
                        // one pass in that case.
                        if(moduleCnt < maxNumModules) //Is there room to add more modules
                        {
                            if((NumberOfLayoutColumns == numColumns) && (NumberOfLayoutRows == numRows))
                            {
                                continueWhile = false;
                            }
                            else
                            {
                                // Each dimension grows by one but never past its untrimmed size.
                                // The loop stops once both reach that size or the cap is met.
                                NumberOfLayoutColumns = Math.Min(numColumns, NumberOfLayoutColumns + 1);
                                NumberOfLayoutRows = Math.Min(numRows, NumberOfLayoutRows + 1);

                                PvModules.Clear();
                            }
                        }
                        else
                        {
                            continueWhile = false; //module count exceeded max allowed
                        }
                    } while (continueWhile);

                //Center the active area in the roof
                SetModules:
                    var moveRect = new Rect();

                    // moveRect becomes the union of all placed modules' bounding boxes. With no
                    // modules it stays a zero-size Rect at the origin, and the shifts below move
                    // nothing.
                    for (var i = 0; i < PvModules.Count; i++)
                    {
                        var currentRect = PvModules[i].GetBoundingRect();
                        if (i == 0)
                        {
                            moveRect = currentRect;
                        }
                        else
                        {
                            moveRect.Union(currentRect);
                        }
                    }

                    //Align modules vertically
                    switch (ModuleVerticalAlignment)
                    {
                        // Top alignment moves the set up until the gap above it equals the
                        // vertical spacing. For example, with roofTop 0, a top edge at 1.5 and
                        // spacing 0.2, the offset is 1.3 and the set's top ends at 0.2. A gap
                        // already at or under the spacing is left alone.
                        case ModuleVerticalAlignment.Top:
                            if ((moveRect.Top - roofTop) > VerticalSpacing)
                            {
                                var offset = (moveRect.Top - roofTop) - VerticalSpacing;
                                foreach (var module in PvModules)
                                {
                                    module.CenterPosition = new Point(module.CenterPosition.X, module.CenterPosition.Y - offset);
                                }
                            }
                            break;
                        case ModuleVerticalAlignment.Center:
                            // Centre alignment sums the gaps above and below and splits them
                            // evenly. For example, a top gap of 0.5 and a bottom gap of 1.5 give a
                            // total of 2.0 and an offset of 0.5 − 1.0 = −0.5, which moves the set
                            // down 0.5 so both gaps become 1.0. Nothing moves unless the total
                            // exceeds two spacings.
                            var totalVertSpace = (moveRect.Top - roofTop) + (roofHeight - (moveRect.Bottom - roofTop));
                            if (totalVertSpace > (VerticalSpacing*2))
                            {
                                var offset = ((moveRect.Top - roofTop) - (totalVertSpace/2));
                                foreach (var module in PvModules)
                                {
                                    module.CenterPosition = new Point(module.CenterPosition.X, module.CenterPosition.Y - offset);
                                }
                            }
                            break;
                        case ModuleVerticalAlignment.Bottom:
                            // Bottom alignment moves the set down until the gap below equals the
                            // vertical spacing, again only when that gap is larger.
                            if ((roofHeight - (moveRect.Bottom - roofTop)) > VerticalSpacing)
                            {
                                var offset = (roofHeight - (moveRect.Bottom - roofTop)) - VerticalSpacing;
                                foreach (var module in PvModules)
                                {
                                    module.CenterPosition = new Point(module.CenterPosition.X, module.CenterPosition.Y + offset);
                                }
                            }
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    //Align modules horizontally
                    switch (ModuleHorizontalAlignment)
                    {
                        // Horizontal alignment applies the same three rules using roofLeft,
                        // roofWidth and HorizontalSpacing.
                        case ModuleHorizontalAlignment.Left:
                            if ((moveRect.Left - roofLeft) > HorizontalSpacing)
                            {
                                var offset = (moveRect.Left - roofLeft) - HorizontalSpacing;
                                foreach (var module in PvModules)
                                {
                                    module.CenterPosition = new Point(module.CenterPosition.X - offset, module.CenterPosition.Y);
                                }
                            }
                            break;
                        case ModuleHorizontalAlignment.Center:
                            var totalHorizSpace = (moveRect.Left - roofLeft) + (roofWidth - (moveRect.Right - roofLeft));
                            if (totalHorizSpace > (HorizontalSpacing*2))
                            {
                                var offset = ((moveRect.Left - roofLeft) - (totalHorizSpace/2));
                                foreach (var module in PvModules)
                                {
                                    module.CenterPosition = new Point(module.CenterPosition.X - offset, module.CenterPosition.Y);
                                }
                            }
                            break;
                        case ModuleHorizontalAlignment.Right:
                            if ((roofWidth - (moveRect.Right - roofLeft)) > HorizontalSpacing)
                            {
                                var offset = (roofWidth - (moveRect.Right - roofLeft)) - HorizontalSpacing;
                                foreach (var module in PvModules)
                                {
                                    module.CenterPosition = new Point(module.CenterPosition.X + offset, module.CenterPosition.Y);
                                }
                            }
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
                catch (Exception)
                {
                    // Any exception during layout, such as one from a null ModuleDefinition,
                    // leaves PvModules empty instead of propagating.
                    PvModules.Clear();
                }
                finally
                {
                    //Set the Min and Max modules per string sliders
                    MinNumberOfModulesPerString = 1;
                    // This runs on every exit, including the early return and the catch. The
                    // per-string range becomes 1 to the module count, and the current value is
                    // clamped into it: 7 with 5 modules becomes 5, and any value with 0 modules
                    // becomes 0.
                    MaxNumberOfModulesPerString = PvModules.Count;

                    //update the vm property to keep the list in a valid range
                    DoNotUpdateModel = true;
                    // These writes are bracketed by DoNotUpdateModel, so the flag is set while
                    // their change notifications are raised.
                    NumberOfModulesPerString = Math.Max(MinNumberOfModulesPerString, NumberOfModulesPerString);
                    NumberOfModulesPerString = Math.Min(MaxNumberOfModulesPerString, NumberOfModulesPerString);
                    DoNotUpdateModel = false;
                }
            }

            else //Irregular Roof
            {
                try
                {
                    PvModules.Clear();
                    // The irregular branch reads the geometry's bounds with no fallback. A null
                    // LayoutPlaneGeometry raises an exception here, which the catch turns into an
                    // empty list.
                    var roofWidth = LayoutPlaneGeometry.Bounds.Width;
                    var roofHeight = LayoutPlaneGeometry.Bounds.Height;
                    var roofLeft = LayoutPlaneGeometry.Bounds.Left;
                    var roofTop = LayoutPlaneGeometry.Bounds.Top;
                    var horizSpacing = HorizontalSpacing;
                    var vertSpacing = VerticalSpacing;
                    var moduleDef = ModuleDefinition;
                    var moduleSize = PvModuleOrientation == PvModule.PvModuleOrientation.Portrait ? new Size(moduleDef.ModuleWidth, moduleDef.ModuleLength) :
                                                                                     new Size(moduleDef.ModuleLength, moduleDef.ModuleWidth);

                    // Grid size, the fill cap and the row range follow the same rules as the
                    // rectangular branch.
                    NumberOfLayoutColumns = (int)(roofWidth / (moduleSize.Width + horizSpacing));
                    var roofWidthRemainder = roofWidth % (moduleSize.Width + horizSpacing);
                    if (roofWidthRemainder < (horizSpacing * 2)) NumberOfLayoutColumns = Math.Max(NumberOfLayoutColumns - 1, 0);

                    NumberOfLayoutRows = (int)(roofHeight / (moduleSize.Height + vertSpacing));
                    var roofHeightRemainder = roofHeight % (moduleSize.Height + vertSpacing);
                    if (roofHeightRemainder < (vertSpacing * 2)) NumberOfLayoutRows = Math.Max(NumberOfLayoutRows - 1, 0);

                    var maxNumModules = MaxNumModules;
                    if (LimitFillRule == PvModuleLimitFillRule.LimitKwp)
                    {
                        var moduleKwp = (double)ModuleDefinition.ModulePowerWattPeak / 1000;
                        maxNumModules = (int)(MaxKwp / moduleKwp);
                    }

                    var numRows = NumberOfLayoutRows;
                    var numColumns = NumberOfLayoutColumns;

                    //Check to see if there are too many modules
                    if ((LimitFillRule == PvModuleLimitFillRule.LimitNumModules) ||
                        (LimitFillRule == PvModuleLimitFillRule.LimitKwp))
                    {
                        if ((NumberOfLayoutRows * NumberOfLayoutColumns) > maxNumModules)
                        {
                            //too many modules, unhide Number of Rows selector and set min and max rows
                            AllowEditNumRows = true;
                            MinNumberOfRows = (int)Math.Ceiling((double)maxNumModules / (double)NumberOfLayoutColumns);
                            MaxNumberOfRows = Math.Min(maxNumModules, NumberOfLayoutRows);
                            if (MinNumberOfRows == MaxNumberOfRows)
                            {
                                AllowEditNumRows = false;
                            }

                            //update the vm property to keep the list in a valid range
                            DoNotUpdateModel = true;
                            NumberOfRows = Math.Max(MinNumberOfRows, NumberOfRows);
                            NumberOfRows = Math.Min(MaxNumberOfRows, NumberOfRows);
                            DoNotUpdateModel = false;
                            NumberOfLayoutRows = NumberOfRows;
                            NumberOfLayoutColumns = (int)Math.Ceiling((double)maxNumModules / (double)NumberOfLayoutRows);
                        }
                        else
                        {
                            AllowEditNumRows = false;
                        }
                    }
                    else //don't limit the fill
                    {
                        AllowEditNumRows = false;
                    }

                    DoNotUpdateModel = true;
                    NumberOfRows = NumberOfLayoutRows;
                    if (NumberOfLayoutColumns == 0) NumberOfRows = 0;
                    DoNotUpdateModel = false;

                    if (!AllowEditNumRows)
                    {
                        MinNumberOfRows = MaxNumberOfRows = NumberOfRows;
                    }



                    if (NumberOfLayoutRows == 0 || NumberOfLayoutColumns == 0) return;

                    var defaultBlockSize = new Size(
                        (moduleSize.Width * NumberOfLayoutColumns) + (horizSpacing * (NumberOfLayoutColumns - 1)),
                        (moduleSize.Height * NumberOfLayoutRows) + (vertSpacing * (NumberOfLayoutRows - 1)));

                    // The grid is centred on the bounding box of the outline, not on its filled
                    // area.
                    var roofCenter = new Point(LayoutPlaneGeometry.Bounds.TopLeft.X + (roofWidth / 2), LayoutPlaneGeometry.Bounds.TopLeft.Y + (roofHeight / 2));
                    var blockOffset = new Point(roofCenter.X - (defaultBlockSize.Width / 2), roofCenter.Y - (defaultBlockSize.Height / 2));

                    var existingModuleAreaSize = new Size(moduleSize.Width + horizSpacing, moduleSize.Height + vertSpacing);

                    var continueWhile = true;
                    do
                    {
                        var moduleCnt = 0;
                        for (var i = 0; i < NumberOfLayoutColumns; i++)
                        {
                            for (var k = 0; k < NumberOfLayoutRows; k++)
                            {
                                //If the user has requested to limit the Num Modules set have we met the limit?
                                if (((LimitFillRule == PvModuleLimitFillRule.LimitNumModules) ||
                                     (LimitFillRule == PvModuleLimitFillRule.LimitKwp)) &&
                                    (moduleCnt >= maxNumModules))
                                {
                                    goto SetModules;
                                }


                                var existingModuleLocation = new Point(blockOffset.X + (i * existingModuleAreaSize.Width) + (0.5 * moduleSize.Width),
                                                             blockOffset.Y + (k * existingModuleAreaSize.Height) + (0.5 * moduleSize.Height));

                                var moduleTemp = new PvModule(null, null, moduleDef, existingModuleLocation, PvModuleOrientation, null);
                                var proposedModuleGeometry = new RectangleGeometry(moduleTemp.GetBoundingRect());

                                // A cell is kept only if the outline's fill fully contains the
                                // module rectangle, and only then are the no-module zones checked.
                                if (LayoutPlaneGeometry.FillContains(proposedModuleGeometry))
                                {
                                    var containsExistingModule = false;
                                    foreach (var existingModuleVm in mNoModuleZoneViewModels)
                                    {
                                        if (existingModuleVm is GeometryNoModuleZoneViewModel)
                                        {
                                            var relation = ((GeometryNoModuleZoneViewModel)existingModuleVm).Geometry.
                                                FillContainsWithDetail(proposedModuleGeometry, 0.0001, ToleranceType.Absolute);
                                            switch (relation)
                                            {
                                                case IntersectionDetail.FullyInside:
                                                case IntersectionDetail.FullyContains:
                                                case IntersectionDetail.Intersects:
                                                    containsExistingModule = true;
                                                    break;
                                                case IntersectionDetail.NotCalculated:
                                                case IntersectionDetail.Empty:
                                                    break;
                                                default:
                                                    throw new ArgumentOutOfRangeException();
                                            }
                                            if (containsExistingModule)
                                                break;
                                        }
                                    }
                                    if (!containsExistingModule)
                                    {
                                        // Create a template module and add it to the list.
                                        PvModules.Add(moduleTemp);

                                        if (LimitFillRule == PvModuleLimitFillRule.LimitNumModules ||
                                            LimitFillRule == PvModuleLimitFillRule.LimitKwp) moduleCnt++;
                                    }
                                }
                            }
               
                        }
                        // Growth follows the same rule as the rectangular branch. Cells outside
                        // the outline count as blocked too, so they can also make the grid grow.
                        if (moduleCnt < maxNumModules) //Is there room to add more modules
                        {
                            if ((NumberOfLayoutColumns == numColumns) && (NumberOfLayoutRows == numRows))
                            {
                                continueWhile = false;
                            }
                            else
                            {
                                NumberOfLayoutColumns = Math.Min(numColumns, NumberOfLayoutColumns + 1);
                                NumberOfLayoutRows = Math.Min(numRows, NumberOfLayoutRows + 1);

                                PvModules.Clear();
                            }
                        }
                        else
                        {
                            continueWhile = false; //module count exceeded max allowed
                        }
                    } while (continueWhile);

                // Irregular roofs skip alignment: modules keep their grid positions, and the empty
                // block only marks the jump target.
                SetModules: { }
                }
                catch (Exception)
                {
                    PvModules.Clear();
                }
                finally
                {
                    //Set the Min and Max modules per string sliders
                    MinNumberOfModulesPerString = 1;
                    // Resets the per-string range the same way as the rectangular branch, on every
                    // exit from this branch.
                    MaxNumberOfModulesPerString = PvModules.Count;

                    //update the vm property to keep the list in a valid range
                    DoNotUpdateModel = true;
                    NumberOfModulesPerString = Math.Max(MinNumberOfModulesPerString, NumberOfModulesPerString);
                    NumberOfModulesPerString = Math.Min(MaxNumberOfModulesPerString, NumberOfModulesPerString);
                    DoNotUpdateModel = false;
                }
            }
        }

        /// <summary>
        /// Replaces every inverter in Scenario with NumOfInverters new ones, each holding one
        /// string on its first DC connection, and copies the PvModules templates into those strings
        /// in list order. Nothing changes when InverterDefinition is null. With no modules, or no
        /// inverters requested, the scenario is left with no inverters.
        /// </summary>
        public void StringPvModules()
        {
            if(null == InverterDefinition) return;

            Scenario.PvInverters.Clear();
            if ((PvModules.Count > 0) && (NumOfInverters > 0))
            {
                for (var inv = 0; inv < NumOfInverters; inv++)
                {
                    var pvInverter = new PvInverter(InverterDefinition, Scenario);
                    // Index 0 requires each new inverter to have a DC connection. All of this
                    // inverter's modules go into this single string.
                    pvInverter.PvInverterDcConnections[0].PvStrings.Add(new PvString(Scenario));
                    Scenario.PvInverters.Add(pvInverter);
                }

                // Shares are split as evenly as integers allow. For example, 11 modules on 3
                // inverters give each inverter 3, and the 2 left over give the first two inverters
                // one extra each: 4, 4 and 3.
                var avgModules = PvModules.Count/NumOfInverters;
                var evenlyDistributedModuleCounts = new System.Collections.Generic.Dictionary<int, int>(NumOfInverters);
                for (var inv = 0; inv < NumOfInverters; inv++)
                {
                    evenlyDistributedModuleCounts[inv] = avgModules;
                }

                var counter = 0;
                // Starts from the first module not covered by the even shares and hands one extra
                // to each inverter in turn.
                for(var i = avgModules*NumOfInverters;i < PvModules.Count;i++)
                {
                    evenlyDistributedModuleCounts[counter++]++;
                }

                var invCnt = 0;
                var mdlCnt = 0;
                // Modules are taken in PvModules order, so each inverter receives a consecutive
                // run of the generated grid. When an inverter's share is used up, the next
                // inverter starts. With more inverters than modules, the later shares are 0 and
                // those inverters keep an empty string.
                foreach(var module in PvModules)
                {
                    if(mdlCnt >= evenlyDistributedModuleCounts[invCnt])
                    {
                        invCnt++;
                        mdlCnt = 0;
                    }

                    // Each template becomes a new module attached to the scenario, the target
                    // string and the first layout plane, keeping its definition, centre and
                    // orientation. The templates themselves remain in PvModules.
                    var pvModule = new PvModule(Scenario, Scenario.PvInverters[invCnt].PvInverterDcConnections[0].PvStrings[0],
                                (ModuleDefinition) module.ModuleDefinition, module.CenterPosition,
                                module.Orientation,
                                Scenario.MountingModel.PvLayoutPlanes[0]);

                    Scenario.PvInverters[invCnt].PvInverterDcConnections[0].PvStrings[0].PvModules.Add(pvModule);
                    mdlCnt++;
                }
            }
        }

        public string IdcErrorMsg
        {
            get { return _idcErrorMsg; }
            set
            {
                _idcErrorMsg = value;
                OnPropertyChanged("IdcErrorMsg");
            }
        }

        public string PacErrorMsg
        {
            get { return _pacErrorMsg; }
            set
            {
                _pacErrorMsg = value;
                OnPropertyChanged("PacErrorMsg");
            }
        }

        public string PdcErrorMsg
        {
            get { return _pdcErrorMsg; }
            set
            {
                _pdcErrorMsg = value;
                OnPropertyChanged("PdcErrorMsg");
            }
        }

        public string VMaxErrorMsg
        {
            get { return _vMaxErrorMsg; }
            set
            {
                _vMaxErrorMsg = value;
                OnPropertyChanged("VMaxErrorMsg");
            }
        }

        public string VMinErrorMsg
        {
            get { return _vMinErrorMsg; }
            set
            {
                _vMinErrorMsg = value;
                OnPropertyChanged("VMinErrorMsg");
            }
        }

        public string VocMaxErrorMsg
        {
            get { return _vocMaxErrorMsg; }
            set
            {
                _vocMaxErrorMsg = value;
                OnPropertyChanged("VocMaxErrorMsg");
            }
        }

        /// <summary>
        /// Pac, Pdc, Idc, VMax, VocMax and VMin, like the error messages above, are only stored and
        /// announced here. Nothing in this class computes or checks them.
        /// </summary>
        public double Pac
        {
            get { return _pac; }
            set
            {
                _pac = value;
                OnPropertyChanged("Pac");
            }
        }

        public double Pdc
        {
            get { return _pdc; }
            set
            {
                _pdc = value;
                OnPropertyChanged("Pdc");
            }
        }

        public double Idc
        {
            get { return _idc; }
            set
            {
                _idc = value;
                OnPropertyChanged("Idc");
            }
        }

        public double VMax
        {
            get { return _vMax; }
            set
            {
                _vMax = value;
                OnPropertyChanged("VMax");
            }
        }

        public double VocMax
        {
            get { return _vocMax; }
            set
            {
                _vocMax = value;
                OnPropertyChanged("VocMax");
            }
        }

        public double VMin
        {
            get { return _vMin; }
            set
            {
                _vMin = value;
                OnPropertyChanged("VMin");
            }
        }
    }
}

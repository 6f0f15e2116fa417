using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using ManagedCore;
using ManagedGui.ViewModels.Inverters;

namespace ManagedGui
{
    /// <summary>
    /// View model of a no-module zone on the layout plane: the zone, its selection, the preview
    /// shift while it is dragged, its annotation adorner and the modules it overlaps.
    /// </summary>
    public abstract class NoModuleZoneViewModel : PropertyChangeNotifier<NoModuleZoneViewModel>
    {
        private readonly NoModuleZone mNoModuleZone;
        private readonly Scenario mScenario;
        private bool mIsSelected;
        private Point mShiftAmount;
        private readonly List<PvModuleViewModel> mOverlappedModules = new List<PvModuleViewModel>();

        protected NoModuleZoneViewModel(NoModuleZone noModuleZone, Scenario scenario)
        {
            mNoModuleZone = noModuleZone;
            mScenario = scenario;
            mNoModuleZone.PropertyChanged += NoModuleZone_PropertyChanged;
        }

        public NoModuleZone NoModuleZone
        {
            get { return mNoModuleZone; }
        }

        public Scenario Scenario
        {
            get { return mScenario; }
        }

        public NoModuleZoneType Type
        {
            get { return mNoModuleZone.Type; }
        }

        public string Name
        {
            get { return mNoModuleZone.Name; }
            set { DoCommand.Invoke(new RenameNoModuleZoneCommand(mScenario, mNoModuleZone, value)); }
        }

        public Point Center
        {
            get { return mNoModuleZone.Center; }
            set { mNoModuleZone.Center = value; }
        }

        public double Width
        {
            get { return mNoModuleZone.Width; }
            set { DoCommand.Invoke(new NoModuleZoneWidthCommand(mNoModuleZone, value, mScenario)); }
        }

        public double Height
        {
            get { return mNoModuleZone.Height; }
            set { DoCommand.Invoke(new NoModuleZoneHeightCommand(mNoModuleZone, value, mScenario)); }
        }

        public bool IsSelected
        {
            get { return mIsSelected; }
            set
            {
                mIsSelected = value;
                Notify(x => x.IsSelected);
            }
        }

        /// <summary>
        /// The offset at which the zone is drawn from its center while it is dragged.
        /// </summary>
        public Point ShiftAmount
        {
            get { return mShiftAmount; }
            set
            {
                mShiftAmount = value;
                Notify(x => x.ShiftAmount);
                Notify(x => x.PosRelOrigin);
                OnZoneChanged("ShiftAmount");
            }
        }

        /// <summary>
        /// The position the zone's center is dragged to: the center plus the shift.
        /// </summary>
        public Point PosRelOrigin
        {
            get { return new Point(Center.X + mShiftAmount.X, Center.Y + mShiftAmount.Y); }
            set { ShiftAmount = new Point(value.X - Center.X, value.Y - Center.Y); }
        }

        public Adorner AnnotationAdorner { get; set; }

        public List<PvModuleViewModel> OverlappedModules
        {
            get { return mOverlappedModules; }
        }

        private void NoModuleZone_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Bounds":
                    Notify(x => x.Center);
                    Notify(x => x.Width);
                    Notify(x => x.Height);
                    Notify(x => x.PosRelOrigin);
                    break;
                case "Name":
                    Notify(x => x.Name);
                    break;
            }
            OnZoneChanged(e.PropertyName);
        }

        protected virtual void OnZoneChanged(string propertyName)
        {
        }
    }

    /// <summary>
    /// A zone drawn from a WPF geometry.
    /// </summary>
    public abstract class GeometryNoModuleZoneViewModel : NoModuleZoneViewModel
    {
        protected GeometryNoModuleZoneViewModel(GeometryNoModuleZone noModuleZone, Scenario scenario) : base(noModuleZone, scenario) { }

        /// <summary>
        /// The zone's geometry, moved by the drag's shift while the zone is dragged.
        /// </summary>
        public Geometry Geometry
        {
            get
            {
                Geometry geometry = ((GeometryNoModuleZone)NoModuleZone).Geometry;
                if (ShiftAmount == new Point())
                    return geometry;
                geometry = geometry.Clone();
                geometry.Transform = new TranslateTransform(ShiftAmount.X, ShiftAmount.Y);
                return geometry;
            }
        }

        protected override void OnZoneChanged(string propertyName)
        {
            Notify(x => ((GeometryNoModuleZoneViewModel)x).Geometry);
        }
    }

    public class RectangleNoModuleZoneViewModel : GeometryNoModuleZoneViewModel
    {
        public RectangleNoModuleZoneViewModel(RectangleNoModuleZone noModuleZone, Scenario scenario) : base(noModuleZone, scenario) { }
    }

    public class EllipseNoModuleZoneViewModel : GeometryNoModuleZoneViewModel
    {
        public EllipseNoModuleZoneViewModel(EllipseNoModuleZone noModuleZone, Scenario scenario) : base(noModuleZone, scenario) { }
    }

    public class PathNoModuleZoneViewModel : GeometryNoModuleZoneViewModel
    {
        private Geometry mClipGeometry;

        public PathNoModuleZoneViewModel(PathNoModuleZone noModuleZone, Scenario scenario) : base(noModuleZone, scenario) { }

        /// <summary>
        /// The geometry the zone is clipped to when drawn (the layout plane's outline).
        /// </summary>
        public Geometry ClipGeometry
        {
            get { return mClipGeometry; }
            set
            {
                mClipGeometry = value;
                Notify(x => ((PathNoModuleZoneViewModel)x).ClipGeometry);
            }
        }
    }
}

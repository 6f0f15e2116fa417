/*
 * Models zones as WPF geometries that can be written to XML through the abstract base type and
 * that report changes through INotifyPropertyChanged. NoModuleZone defines what every zone offers:
 * a name that raises PropertyChanged, a fixed shape tag, a center and size, and a bounding
 * rectangle. GeometryNoModuleZone holds the Geometry and answers GetBoundingRect from it. The
 * ellipse zone maps its center and size straight onto its EllipseGeometry, so the geometry is the
 * only place the shape is stored. Center, Width and Height are marked XmlIgnore because they are
 * derived from the geometry, so only the name and geometry go to XML.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Media;
using System.Windows;
using System.ComponentModel;

namespace ManagedCore
{
    /// <summary>
    /// XmlSerializer only handles derived types it is told about, so every concrete zone and
    /// geometry type is listed here; this covers a zone serialized through NoModuleZone and its
    /// Geometry property serialized through the abstract Geometry type.
    /// </summary>
    [XmlInclude((typeof(PathGeometry)))]
    [XmlInclude(typeof(RectangleGeometry))]
    [XmlInclude(typeof(PathNoModuleZone))]
    [XmlInclude(typeof(EllipseGeometry))]
    [XmlInclude(typeof(RectangleNoModuleZone))]
    [XmlInclude(typeof(EllipseNoModuleZone))]
    public abstract class NoModuleZone : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for Name; it stays null until a name is assigned.
        /// </summary>
        string _name;
        
        [XmlIgnore]
        public abstract Point Center { get; set; }

        [XmlIgnore]
        public abstract double Width { get; set; }

        [XmlIgnore]
        public abstract double Height { get; set; }

        /// <summary>
        /// Each derived zone returns a constant tag, so callers can branch on the shape without
        /// type checks; being get-only, XmlSerializer does not write it.
        /// </summary>
        public abstract NoModuleZoneType Type { get; }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                // The event fires after the new value is stored, so handlers read the new name,
                // and it fires even when the value is unchanged.
                this.OnPropertyChanged("Name");
            }
        }

        public abstract Rect GetBoundingRect();

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The event is copied to a local before the null check, so a handler removed between
            // the check and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }
    }

    public abstract class GeometryNoModuleZone : NoModuleZone
    {
       
        private Geometry _geometry;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor on the derived zones; with it,
        /// Geometry stays null until deserialization or a caller sets it.
        /// </summary>
        public GeometryNoModuleZone() { }

        protected GeometryNoModuleZone(Geometry geometry)
        {
            this.Geometry = geometry;
        }

        public Geometry Geometry
        {
            get
            {
                return _geometry;
            }
            set
            {
                _geometry = value;
            }
        }

        /// <summary>
        /// The rectangle is the axis-aligned bounds of whatever geometry is held, so it follows
        /// every change made through Center, Width or Height; with no geometry set this throws
        /// NullReferenceException.
        /// </summary>
        public override Rect GetBoundingRect()
        {
            return Geometry.Bounds;
        }
    }

    [Serializable]
    public class PathNoModuleZone : GeometryNoModuleZone
    {
        public PathNoModuleZone() { }

        public PathNoModuleZone(PathGeometry geometry)
            : base(geometry)
        { }

        [XmlIgnore]
        public override double Height
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public override NoModuleZoneType Type
        {
            get
            {
                return NoModuleZoneType.Path;
            }
        }
        
        [XmlIgnore]
        public override Point Center
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        [XmlIgnore]
        public override double Width
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
    }

    [Serializable]
    public class EllipseNoModuleZone : GeometryNoModuleZone
    {
        public EllipseNoModuleZone() { }

        public EllipseNoModuleZone(EllipseGeometry geometry)
            : base(geometry)
        { }

        [XmlIgnore]
        public override double Height
        {
            get
            {
                // Width and Height are diameters, so each is stored as half its value in a radius:
                // setting Height to 10 sets RadiusY to 5, and reading it back gives 10. If
                // Geometry is not an EllipseGeometry, the as-cast gives null and the access throws
                // NullReferenceException.
                return ((Geometry as EllipseGeometry).RadiusY) * 2;
            }
            set
            {
                (Geometry as EllipseGeometry).RadiusY = value / 2;
                // Listeners are notified under the name "Bounds" rather than "Height", because any
                // size or center change moves the bounding rectangle.
                OnPropertyChanged("Bounds");
            }
        }

        public override NoModuleZoneType Type
        {
            get
            {
                return NoModuleZoneType.Ellipse;
            }
        }
        
        [XmlIgnore]
        public override Point Center
        {
            get
            {
                return (Geometry as EllipseGeometry).Center;
            }
            set
            {
                (Geometry as EllipseGeometry).Center = value;
                // Changing the center moves the whole ellipse and leaves both radii as they are.
                OnPropertyChanged("Bounds");
            }
        }

        [XmlIgnore]
        public override double Width
        {
            get
            {
                return (Geometry as EllipseGeometry).RadiusX * 2;
            }
            set
            {
                (Geometry as EllipseGeometry).RadiusX = value / 2;
                // Same halving as Height: setting Width to 8 sets RadiusX to 4.
                OnPropertyChanged("Bounds");
            }
        }
    }
}

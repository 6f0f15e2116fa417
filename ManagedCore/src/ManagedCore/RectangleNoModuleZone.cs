using System;
using System.Xml.Serialization;
using System.Windows.Media;
using System.Windows;

namespace ManagedCore
{
    /// <summary>
    /// Rectangle zone, the sibling of the path and ellipse zones. Width, Height and Center are those
    /// of the geometry's Rect; setting Width or Height keeps the center where it is.
    /// </summary>
    [Serializable]
    public class RectangleNoModuleZone : GeometryNoModuleZone
    {
        public RectangleNoModuleZone() { }

        public RectangleNoModuleZone(RectangleGeometry geometry)
            : base(geometry)
        { }

        private RectangleGeometry RectangleGeometry
        {
            get
            {
                return Geometry as RectangleGeometry;
            }
        }

        [XmlIgnore]
        public override double Height
        {
            get
            {
                return RectangleGeometry.Rect.Height;
            }
            set
            {
                Point center = Center;
                RectangleGeometry.Rect = new Rect(RectangleGeometry.Rect.X, center.Y - value / 2, RectangleGeometry.Rect.Width, value);
                OnPropertyChanged("Bounds");
            }
        }

        public override NoModuleZoneType Type
        {
            get
            {
                return NoModuleZoneType.Rectangle;
            }
        }

        [XmlIgnore]
        public override Point Center
        {
            get
            {
                Rect rect = RectangleGeometry.Rect;
                return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            }
            set
            {
                Rect rect = RectangleGeometry.Rect;
                RectangleGeometry.Rect = new Rect(value.X - rect.Width / 2, value.Y - rect.Height / 2, rect.Width, rect.Height);
                OnPropertyChanged("Bounds");
            }
        }

        [XmlIgnore]
        public override double Width
        {
            get
            {
                return RectangleGeometry.Rect.Width;
            }
            set
            {
                Point center = Center;
                RectangleGeometry.Rect = new Rect(center.X - value / 2, RectangleGeometry.Rect.Y, value, RectangleGeometry.Rect.Height);
                OnPropertyChanged("Bounds");
            }
        }
    }
}

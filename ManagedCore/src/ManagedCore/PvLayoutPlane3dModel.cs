using System.Windows.Media.Media3D;

namespace ManagedCore
{
  /// <summary>
  /// For graphical representation of PvLayoutPlane in 3d
  /// </summary>
  public class PvLayoutPlane3dModel
  {
    #region Private fields
    private Model3DGroup model3d;
    #endregion Private fields

    #region Constructors
    public PvLayoutPlane3dModel(Model3DGroup typicalModel)
    {
      // Each plane clones the shared template, so its transforms and faces can change on their
      // own.
      model3d = typicalModel.Clone();
    }
    #endregion Constructors

    #region Public properties

    /// <summary>
    /// The plane's model: its faces under PlaneOnlyScaleTransform, placed by TransformGroup.
    /// </summary>
    public Model3DGroup PlaneModel3DGroup
    {
      get { return model3d; }
    }

    /// <summary>
    /// Translation to the plane's center, then tilt about the center, then azimuth rotation. Models
    /// placed on the plane (modules) share it, so their own transforms stay in plane coordinates.
    /// </summary>
    public Transform3DGroup TransformGroup
    {
      get { return (Transform3DGroup)model3d.Transform; }
    }

    public TranslateTransform3D TranslateTransform
    {
      get { return TransformGroup.Children[0] as TranslateTransform3D; }
    }

    public RotateTransform3D TiltRotateTransform
    {
      get { return TransformGroup.Children[1] as RotateTransform3D; }
    }

    public RotateTransform3D AzimuthRotateTransform
    {
      get { return TransformGroup.Children[2] as RotateTransform3D; }
    }

    /// <summary>
    /// Scales the unit-size faces to the plane's size; it applies to the faces only.
    /// </summary>
    public ScaleTransform3D PlaneOnlyScaleTransform
    {
      get { return PlaneOnlyModel3DGroup.Transform as ScaleTransform3D; }
    }

    public GeometryModel3D ActualTopFaceGeometry
    {
      get { return PlaneOnlyModel3DGroup.Children[0] as GeometryModel3D; }
    }

    public GeometryModel3D ActualBottomFaceGeometry
    {
      get { return PlaneOnlyModel3DGroup.Children[1] as GeometryModel3D; }
    }
    #endregion Public properties

    private Model3DGroup PlaneOnlyModel3DGroup
    {
      get { return model3d.Children[0] as Model3DGroup; }
    }
  }
}

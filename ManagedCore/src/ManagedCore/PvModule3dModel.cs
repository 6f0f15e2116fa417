/*
 * Pairs a PvModule with its own copy of a shared 3D model group and exposes that copy's transforms
 * and top-face material by fixed child positions. Transform accessors expect a Transform3DGroup
 * holding scale, Y rotation and translation at indices 1 to 3.
 */
using System.Windows.Media.Media3D;

namespace ManagedCore
{
  /// <summary>
  /// For graphical representation of PvModule in 3d
  /// </summary>
  public class PvModule3dModel
  {
    #region Private fields
    private Model3DGroup model3d;
    private PvModule module;
    #endregion Private fields

    #region Constructors
    public PvModule3dModel(PvModule associatedModule)
    {
      // Cloning lets each module change its scale or brush without altering the shared source or
      // other modules.
      model3d = Mounting3dModel.PvModuleModel3dGroupSource.Clone();
      module = associatedModule;
    }
    #endregion Constructors

    #region Public properties

    public PvModule AssociatedModule
    {
      get { return module; }
    }

    public Model3DGroup Model3DGroup
    {
      get { return model3d; }
    }

    public ScaleTransform3D ScaleTransform
    {
      get { return ((Transform3DGroup)model3d.Transform).Children[1] as ScaleTransform3D; }
    }

    public RotateTransform3D YAxisRotateTransform
    {
      get { return ((Transform3DGroup)model3d.Transform).Children[2] as RotateTransform3D; }
    }

    public TranslateTransform3D TranslateTransform
    {
      get { return ((Transform3DGroup)model3d.Transform).Children[3] as TranslateTransform3D; }
    }

    public GeometryModel3D TopFaceGeometry
    {
      get { return model3d.Children[0] as GeometryModel3D; }
    }

    public System.Windows.Media.Brush MaterialBrush
    {
      set
      {
        // Expects a MaterialGroup whose first child is a DiffuseMaterial; any other layout throws
        // NullReferenceException.
        MaterialGroup materials = TopFaceGeometry.Material as MaterialGroup;
        DiffuseMaterial diffuseMaterial = materials.Children[0] as DiffuseMaterial;
        diffuseMaterial.Brush = value;
      }
    }
    #endregion Public properties
  }
}

/*
 * Keeps a 3D model's position on a layout plane as an offset from the plane's corner, and keeps
 * that offset when the plane is resized. The abstract base holds the shared transforms and the
 * resize handler, while each subclass supplies the transforms, the corner point and the raise and
 * lower step. Callers move models with TranslateXZRelativeToOrigin and read PosRelativeToOrigin,
 * which is re-announced after each move or resize.
 */
using System.ComponentModel;
using System.Windows.Media.Media3D;
using ManagedCore;
using _3DTools;

namespace ManagedGui
{
    /// <summary>
    /// A viewmodel for a ModuleAssemblyUi. Keeps track of the model's height.
    /// </summary>
    public abstract class ModelControllerUiTransform : PropertyChangeNotifier<ModelControllerUiTransform>
    {
        /// <summary>
        /// Subclasses use a fixed step on offset Y, so a raise followed by a push returns the model
        /// to its height.
        /// </summary>
        public abstract void RaiseUpHeight();
        public abstract void PushDownHeight();
        protected abstract void UpdateTranslateOrigin();

        /// <summary>
        /// Filled by the subclass constructor; the base never creates these, so every member that
        /// reads them relies on the subclass having set them.
        /// </summary>
        protected Transform3DGroup mTransformGroup;
        protected TranslateTransform3D mTranslateTransform;
        protected ScaleTransform3D mScaleTransform;
        protected Point3D mTranslateOrigin;
        readonly PvLayoutPlane mLayoutPlane;

        /// <summary>
        /// The plane holds this object through the event handler until UnregisterNotifications is
        /// called, so that call is needed when the transform is discarded.
        /// </summary>
        protected ModelControllerUiTransform(PvLayoutPlane plane)
        {
            plane.PropertyChanged += HandlePvLayoutPlaneChange;
            mLayoutPlane = plane;
        }

        public void UnregisterNotifications()
        {
            mLayoutPlane.PropertyChanged -= HandlePvLayoutPlaneChange;
        }

        public Transform3DGroup TransformGroup
        {
            get { return mTransformGroup; }
        }

        public TranslateTransform3D TranslateTransform
        {
            get { return mTranslateTransform; }            
        }

        /// <summary>
        /// Only X and Z change, so a raise or push on Y survives moves.
        /// </summary>
        public void TranslateXZRelativeToOrigin(double x, double z)
        {
            mTranslateTransform.OffsetX = mTranslateOrigin.X + x;
            mTranslateTransform.OffsetZ = mTranslateOrigin.Z + z;
            this.Notify(_ => _.PosRelativeToOrigin);
        }

        /// <summary>
        /// A new point each time, computed as offset minus origin on all three axes.
        /// </summary>
        public Point3D PosRelativeToOrigin
        {
            get { return new Point3D(mTranslateTransform.OffsetX - mTranslateOrigin.X, mTranslateTransform.OffsetY - mTranslateOrigin.Y, mTranslateTransform.OffsetZ - mTranslateOrigin.Z); }
        }

        void HandlePvLayoutPlaneChange(object sender, PropertyChangedEventArgs e)
        {
            string propname = e.PropertyName;
            if (PropertyChangeNotifier<PvLayoutPlane>.IsProperty(propname, _ => _.Size))
            {
                // Displacements are captured before the origin changes; for example, with plane
                // size X 10 the origin X is -5 and an offset of -2 gives 3, and after growing to
                // 20 the origin is -10 and the offset becomes -7.
                double xDisplacementRelativeToOrigin = mTranslateTransform.OffsetX - mTranslateOrigin.X;
                double yDisplacementRelativeToOrigin = mTranslateTransform.OffsetY - mTranslateOrigin.Y;
                double zDisplacementRelativeToOrigin = mTranslateTransform.OffsetZ - mTranslateOrigin.Z;

                // Any plane property other than Size is ignored.
                UpdateTranslateOrigin();
                mTranslateTransform.OffsetX = mTranslateOrigin.X + xDisplacementRelativeToOrigin;
                mTranslateTransform.OffsetY = mTranslateOrigin.Y + yDisplacementRelativeToOrigin;
                mTranslateTransform.OffsetZ = mTranslateOrigin.Z + zDisplacementRelativeToOrigin;

                this.Notify(_ => _.PosRelativeToOrigin);
            }
        }
    }

    public class ModuleUiTransform : ModelControllerUiTransform
    {
        /// <summary>
        /// UpdateTranslateOrigin must run before any offset is set, because both later lines read
        /// mTranslateOrigin.
        /// </summary>
        public ModuleUiTransform(PvModule3dModel pvModule3dModel)
            : base(pvModule3dModel.AssociatedModule.PvLayoutPlane)
        {
            mPvModule3DViewModel = pvModule3dModel;
            // The module's own model carries its scale, rotation and offset; the element that
            // shows it adds none, so each applies once.
            mTransformGroup = new Transform3DGroup();
            mScaleTransform = pvModule3dModel.ScaleTransform;
            mRotateTransform = pvModule3dModel.YAxisRotateTransform;
            mTranslateTransform = pvModule3dModel.TranslateTransform;
            UpdateTranslateOrigin();
            // The unit model takes the module's landscape size (the rotation turns it to
            // portrait), sits on the plane's top and at the module's centre.
            PvModule module = pvModule3dModel.AssociatedModule;
            mScaleTransform.ScaleX = (double)module.ModuleDefinition.ModuleLength;
            mScaleTransform.ScaleY = (double)module.ModuleDefinition.ModuleHeight;
            mScaleTransform.ScaleZ = (double)module.ModuleDefinition.ModuleWidth;
            // Places the model on the plane's top, half the plane's Y size above its centre.
            mTranslateTransform.OffsetY = mTranslateOrigin.Y;
            // The module's 2D centre Y becomes the 3D Z axis.
            TranslateXZRelativeToOrigin(module.CenterPosition.X, module.CenterPosition.Y);
        }

        /// <summary>
        /// Portrait turns the model -90 degrees about Y and any other value resets to 0, so
        /// repeated calls do not add up.
        /// </summary>
        public void SetOrientation(PvModule.PvModuleOrientation orientation)
        {
            if (orientation == PvModule.PvModuleOrientation.Portrait)
                mRotateTransform.Rotation = new AxisAngleRotation3D(MathUtils.YAxis, -90);
            else
                mRotateTransform.Rotation = new AxisAngleRotation3D(MathUtils.YAxis, 0);
        }

        /// <summary>
        /// The step is a fifth of the module height; for a height of 0.04 the model rises by 0.008.
        /// </summary>
        public override void RaiseUpHeight()
        {
            PvModule pvmodel = mPvModule3DViewModel.AssociatedModule;
            mTranslateTransform.OffsetY += pvmodel.ModuleDefinition.ModuleHeight * 0.2;
        }

        public override void PushDownHeight()
        {
            PvModule pvmodel = mPvModule3DViewModel.AssociatedModule;
            mTranslateTransform.OffsetY -= pvmodel.ModuleDefinition.ModuleHeight * 0.2;
        }

        /// <summary>
        /// The corner at negative X and Z on the plane's top, taken from the plane's current Size.
        /// </summary>
        protected override void UpdateTranslateOrigin()
        {
            PvLayoutPlane layoutPlane = mPvModule3DViewModel.AssociatedModule.PvLayoutPlane;
            mTranslateOrigin = new Point3D(-layoutPlane.Size.X / 2, layoutPlane.Size.Y / 2, -layoutPlane.Size.Z / 2);
        }

        PvModule3dModel mPvModule3DViewModel;
        RotateTransform3D mRotateTransform;
    }

    public class ShadingUiTransform : ModelControllerUiTransform
    {
        public ShadingUiTransform(PvSkylineShading3dModel pvSkylineShading3dModel)
            : base(pvSkylineShading3dModel.AssociatedPvShading.PvLayoutPlane)
        {
            mPvSkyline3DViewModel = pvSkylineShading3dModel;
            // The cast throws if the model's group transform is not a Transform3DGroup.
            mTransformGroup = (Transform3DGroup)pvSkylineShading3dModel.Model3DGroup.Transform;
            mScaleTransform = pvSkylineShading3dModel.ScaleTransform;
            mTranslateTransform = pvSkylineShading3dModel.TranslateTransform;
            UpdateTranslateOrigin();
            mTranslateTransform.OffsetY = mTranslateOrigin.Y;
            TranslateXZRelativeToOrigin(pvSkylineShading3dModel.AssociatedPvShading.Location.X, pvSkylineShading3dModel.AssociatedPvShading.Location.Y);
        }

        public PvSkylineShading3dModel Shading3dModel
        {
            get { return mPvSkyline3DViewModel; }
        }

        /// <summary>
        /// A fixed step of 0.2 regardless of the shading model's size.
        /// </summary>
        public override void RaiseUpHeight()
        {
            mTranslateTransform.OffsetY += 0.2;
        }

        public override void PushDownHeight()
        {
            mTranslateTransform.OffsetY -= 0.2;
        }

        protected override void UpdateTranslateOrigin()
        {
            PvLayoutPlane layoutPlane = mPvSkyline3DViewModel.AssociatedPvShading.PvLayoutPlane;
            // Same corner as the module version, shifted by fixed amounts in X and Z.
            mTranslateOrigin = new Point3D(-layoutPlane.Size.X / 2 + 0.328125, layoutPlane.Size.Y / 2, -layoutPlane.Size.Z / 2 + -0.46875);
        }

        PvSkylineShading3dModel mPvSkyline3DViewModel;
    }
}

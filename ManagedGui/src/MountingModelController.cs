/*
 * Abstract controller that keeps a WPF 3D scene in step with a mounting model and the PV module
 * view models of its scenario. The constructor builds the main camera, aims it from the plane size
 * and session latitude, creates one PvLayoutPlaneController per layout plane, and subscribes to
 * scenario and selected-plane changes. SyncToGuiViewArea builds the visual tree once. Each layout
 * plane gets a model element and a container whose transform is the plane's. Module elements go
 * into those containers and are tracked by view model. Collection-change handlers then add or
 * remove module elements one by one, a full sync clears and rebuilds them, and Dispose removes the
 * subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;

using ManagedCore;
using ManagedGui.ViewModels.Inverters;
using BelroVel;
using UsefulStuff.Extensions;
using _3DTools;

namespace ManagedGui
{
    /// <summary>
    /// Base class for any controller of a mounting model (eg shed roof, lean-to, etc.)
    /// </summary>
    public abstract class MountingModelController : PropertyChangeNotifier<MountingModelController>
    {
        // Properties - all virtual and overridden by child classes

        public abstract double SelectedLayoutPlaneSlope { get; set; }

        /// <summary>
        /// Raised through Notify whenever the selected layout plane's Azimuth changes.
        /// </summary>
        public abstract double ModelAzimuth { get; set; }

        /// <summary>
        /// Used as the key into PvLayoutPlaneControllers and subscribed in the constructor and
        /// unsubscribed in Dispose, so it has to return the same plane both times.
        /// </summary>
        public abstract PvLayoutPlane SelectedLayoutPlane { get; }

        /// <summary>
        /// Read by lookDirectionFromLatitude, which uses only its X and Z to size the camera
        /// distance.
        /// </summary>
        public abstract Size3D LayoutPlaneSize { get; set; }

        /// <summary>
        /// Notified together with LayoutPlaneSize and LayoutPlaneLength when the selected plane's
        /// Size changes.
        /// </summary>
        public abstract Size3D LayoutPlaneWidth { get; set; }

        public abstract Size3D LayoutPlaneLength { get; set; }

        // Members
        bool disposed_;
        /// <summary>
        /// Supplies Scene and PvLayoutPlanes, and is disposed and nulled in Dispose.
        /// </summary>
        protected Mounting3dModel mModel;
        /// <summary>
        /// Stays null until the first SyncToGuiViewArea; a non-null value makes later syncs reuse
        /// the tree instead of rebuilding it.
        /// </summary>
        ModelVisual3D mTopVisualModel;
        ScenarioController mParentScenarioController;

        PerspectiveCamera mMainViewPerspectiveCam;

        /// <summary>
        /// Filled in the constructor with one controller per plane of the model; the plane keys and
        /// controllers are disposed together.
        /// </summary>
        Dictionary<PvLayoutPlane, PvLayoutPlaneController> PvLayoutPlaneControllers;
        /// <summary>
        /// Filled only by the first SyncToGuiViewArea, so an empty dictionary means no GUI has been
        /// built, and module syncing returns early.
        /// </summary>
        Dictionary<PvLayoutPlane, ContainerUIElement3D> PvLayoutPlaneModelContainerUis;
        /// <summary>
        /// Holding a view model as a key here means this controller is subscribed to its
        /// PropertyChanged; ClearModuleModelUis and RemoveModuleModelUi rely on that to
        /// unsubscribe.
        /// </summary>
        Dictionary<PvModuleViewModel, ModelUIElement3D> PvModuleModelUis;

        /// <summary>
        /// Set only by SyncToGuiViewArea; both export methods dereference it, so they need a prior
        /// sync.
        /// </summary>
        MountingModelArea GuiMountingModelViewArea;

        // Methods
        protected override void Dispose(bool disposing)
        {
            // Makes a second Dispose a no-op.
            if(!disposed_)
            {
                disposed_ = true;
                // Managed members are released only on an explicit Dispose, not from a finalizer
                // path.
                if(disposing)
                {
                    mParentScenarioController.PropertyChanged -= refreshModuleModelUis;
                    // Unsubscribed before the model and planes are disposed below.
                    SelectedLayoutPlane.PropertyChanged -= selectedLayoutPlane_PropertyChanged;
                    mParentScenarioController = null;

                    // Dispose of members
                    mModel.Dispose();
                    mModel = null;
                    mMainViewPerspectiveCam = null;
                    GuiMountingModelViewArea = null;
                    mTopVisualModel = null;
                    // Disposes both each plane key and its plane controller.
                    foreach (KeyValuePair<PvLayoutPlane, PvLayoutPlaneController> kvp in PvLayoutPlaneControllers)
                    {
                        kvp.Key.Dispose();
                        kvp.Value.Dispose();
                    }
                    PvLayoutPlaneControllers.Clear();
                    // Only the plane keys are disposed in this loop; the WPF containers are just
                    // dropped by Clear.
                    foreach (KeyValuePair<PvLayoutPlane, ContainerUIElement3D> kvp in PvLayoutPlaneModelContainerUis)
                    {
                        kvp.Key.Dispose();
                    }
                    PvLayoutPlaneModelContainerUis.Clear();
                    // Detaches the PropertyChanged handler from every tracked module view model.
                    ClearModuleModelUis();
                }
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Get the current layout picture as an image with the given width and height.
        /// </summary>
        public BitmapEncoder ExportLayoutViewAsImage(int width, int height)
        {
            BitmapEncoder encoder = GuiMountingModelViewArea.ExportLayoutViewAsImage(width, height);
            return encoder;
        }

        public BitmapEncoder ExportLayoutViewLegendAsImage(int width, int height)
        {
            BitmapEncoder encoder = GuiMountingModelViewArea.ExportLayoutViewLegendAsImage(width, height);
            return encoder;
        }

        /// <summary>
        /// The overrides of SelectedLayoutPlane and LayoutPlaneSize are called from this base
        /// constructor, so they must work before the derived constructor body runs.
        /// </summary>
        public MountingModelController(Mounting3dModel model, ScenarioController parentScenarioController)
        {
            PvLayoutPlaneControllers = new Dictionary<PvLayoutPlane, PvLayoutPlaneController>();
            PvLayoutPlaneModelContainerUis = new Dictionary<PvLayoutPlane, ContainerUIElement3D>();
            PvModuleModelUis = new Dictionary<PvModuleViewModel, ModelUIElement3D>();

            this.mModel = model;
            this.mParentScenarioController = parentScenarioController;
            // The camera must exist first, because lookDirectionFromLatitude reads its FieldOfView
            // and indexes the two children of its transform group.
            mainViewCameraSetup();
            lookDirectionFromLatitude();

            foreach (PvLayoutPlane layoutPlane in mModel.PvLayoutPlanes)
            {
                PvLayoutPlaneControllers.Add(layoutPlane, new PvLayoutPlaneController(layoutPlane, this));
            }

            // Both handlers are removed again in Dispose.
            this.ParentScenarioController.PropertyChanged += refreshModuleModelUis;
            this.SelectedLayoutPlane.PropertyChanged += selectedLayoutPlane_PropertyChanged;
        }

        #region Properties
        /// <summary>
        /// Throws KeyNotFoundException if the selected plane is not one of the model's planes.
        /// </summary>
        public PvLayoutPlaneController SelectedPvLayoutPlaneController
        {
            get { return PvLayoutPlaneControllers[SelectedLayoutPlane]; }
        }

        public Mounting3dModel Model
        {
            get { return mModel; }
        }

        public ScenarioController ParentScenarioController
        {
            get { return mParentScenarioController; }
        }

        public Camera MainViewCamera
        {
            get { return mMainViewPerspectiveCam; }
        }

        public ModelVisual3D TopVisualModel { get { return mTopVisualModel; } }
        #endregion

        #region Gui Functions

        /// <summary>
        /// The first call builds the visual tree; later calls move the existing tree to the given
        /// area.
        /// </summary>
        public void SyncToGuiViewArea(MountingModelArea mountinModelGuiArea)
        {
            GuiMountingModelViewArea = mountinModelGuiArea;

            Viewport3D viewport = GuiMountingModelViewArea.MainViewPort3D;

            if (mTopVisualModel == null)
            {
                viewport.Children.Clear();

                mTopVisualModel = new ModelVisual3D();
                // The model's scene content is shown directly, and the per-plane elements are
                // added as children.
                mTopVisualModel.Content = mModel.Scene;

                PvLayoutPlaneModelContainerUis.Clear();
                foreach (PvLayoutPlane layoutPlane in Model.PvLayoutPlanes)
                {
                    PvLayoutPlane3dModel layoutPlane3DModel = layoutPlane.LayoutPlane3dModel;

                    // Layout plane model
                    ModelUIElement3D modelUi = new ModelUIElement3D();
                    modelUi.Model = layoutPlane3DModel.PlaneModel3DGroup;

                    mTopVisualModel.Children.Add(modelUi);

                    // Ui element container for PV module models
                    ContainerUIElement3D containerUi = new ContainerUIElement3D();
                    // Modules are added to this container, so their own transforms are applied
                    // relative to the plane's transform.
                    containerUi.Transform = layoutPlane3DModel.TransformGroup;
                    PvLayoutPlaneModelContainerUis.Add(layoutPlane, containerUi);

                    mTopVisualModel.Children.Add(containerUi);

                    // PV Module models
                    PvLayoutPlaneControllers[layoutPlane].SyncToGuiViewArea(mountinModelGuiArea);
                 }

                // Runs only after every plane container exists, since module elements are looked
                // up by plane.
                SyncPvModuleUiToModel();

                GuiMountingModelViewArea.MainViewPort3D.Children.Add(TopVisualModel);
            }
            else
            {
                viewport.Children.Clear();
                // A visual can have only one parent, so the tree is detached from the previous
                // viewport before being added to this one.
                Viewport3DVisual oldParent = VisualTreeHelper.GetParent(mTopVisualModel) as Viewport3DVisual;
                if (oldParent != null)
                {
                    oldParent.Children.Remove(mTopVisualModel);
                }
                viewport.Children.Add(mTopVisualModel);
                // Plane controllers are re-synced to the new area even though the tree is reused.
                foreach (PvLayoutPlaneController c in PvLayoutPlaneControllers.Values)
                {
                    c.SyncToGuiViewArea(mountinModelGuiArea);
                }
                SyncPvModuleUiToModel();
            }
        }

        /// <summary>
        /// Only tells each plane controller to release; the tree and the area reference are kept
        /// for the next sync to reuse.
        /// </summary>
        public void ReleaseGuiViewArea(MountingModelArea mountinModelGuiArea)
        {
            foreach (PvLayoutPlane layoutPlane in Model.PvLayoutPlanes)
            {
                PvLayoutPlaneControllers[layoutPlane].ReleaseGuiViewArea();
            }
        }

        /// <summary>
        /// Syncs up the visual module objects in the 3D viewporte with the module
        /// objects in the model
        /// </summary>
        public void SyncPvModuleUiToModel()
        {
            // Before the first SyncToGuiViewArea there are no containers to fill.
            if (PvLayoutPlaneModelContainerUis.Count == 0)
            {
                return;
            }

            // ClearModuleModelUis drops the tracking and handlers but leaves elements in the
            // containers, which is why each container's children are cleared next.
            ClearModuleModelUis();
            // Throws KeyNotFoundException if the scenario's mounting model has a plane that was
            // not built into a container.
            foreach (PvLayoutPlane layoutPlane in ParentScenarioController.Scenario.MountingModel.PvLayoutPlanes)
            {
                ContainerUIElement3D containerUi = PvLayoutPlaneModelContainerUis[layoutPlane];
                containerUi.Children.Clear();
            }

            foreach (PvModuleViewModel moduleController in ParentScenarioController.PvModuleViewModels)
            {
                // Passing false skips the per-module plane-controller notification; each plane's
                // editor is updated once in the loop below instead.
                AddModuleModelUi(moduleController, false);
            }

            foreach (PvLayoutPlane layoutPlane in ParentScenarioController.Scenario.MountingModel.PvLayoutPlanes)
            {
                PvLayoutPlaneControllers[layoutPlane].UpdatePvModuleUiInEditor();
                PvLayoutPlaneControllers[layoutPlane].UpdateRoofVerticesUiInEditor();
            }
        }

        /// <summary>
        /// Only Add and Remove are handled; other actions leave the scene unchanged. For example,
        /// an added inverter with 2 DC connections of 3 strings of 10 modules each gives 60
        /// AddModuleModelUi calls.
        /// </summary>
        public void OnInverterViewModelCollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (PvInverterViewModel inverterController in e.NewItems)
                    {
                        foreach (PvInverterDcConnectionViewModel dcConnectionController in inverterController.Children)
                        {
                            foreach (PvStringViewModel stringController in dcConnectionController.Children)
                            {
                                foreach (PvModuleViewModel moduleController in stringController.Children)
                                {
                                    AddModuleModelUi(moduleController, true);
                                }
                            }
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (PvInverterViewModel inverterController in e.OldItems)
                    {
                        foreach (PvInverterDcConnectionViewModel dcConnectionController in inverterController.Children)
                        {
                            foreach (PvStringViewModel stringController in dcConnectionController.Children)
                            {
                                foreach (PvModuleViewModel moduleController in stringController.Children)
                                {
                                    RemoveModuleModelUi(moduleController, true);
                                }
                            }
                        }
                    }
                    break;
            }
        }

        void AddModuleModelUi(PvModuleViewModel moduleViewModel, bool newModelAdded)
        {
            PvLayoutPlane layoutPlane = moduleViewModel.PvModule.PvLayoutPlane;

            // Returns quietly when the module's plane has no container yet.
            if (!PvLayoutPlaneModelContainerUis.ContainsKey(layoutPlane))
            {
                // Collection hasn't been initialised yet
                return;
            }

            ContainerUIElement3D containerUi = PvLayoutPlaneModelContainerUis[layoutPlane];

            ModelUIElement3D modelUi = new ModelUIElement3D();
            // The element shares the module's Model3DGroup and the view model's TransformGroup, so
            // later changes to either show without rebuilding the element.
            modelUi.Model = moduleViewModel.PvModule.PvModule3dModel.Model3DGroup;
            modelUi.Transform = moduleViewModel.UiTransform.TransformGroup;

            containerUi.Children.Add(modelUi);

            // Dictionary.Add throws ArgumentException if the same view model is added twice
            // without being removed first.
            PvModuleModelUis.Add(moduleViewModel, modelUi);

            // Incremental adds notify the plane controller; a full sync passes false.
            if (newModelAdded)
            {
                PvLayoutPlaneController controller = this.PvLayoutPlaneControllers[layoutPlane];
                controller.AddPvModuleModelToUi(moduleViewModel);
            }

            // The handler is removed in RemoveModuleModelUi, in a full sync and on dispose.
            moduleViewModel.PropertyChanged += moduleViewModel_PropertyChanged;
        }

        /// <summary>
        /// Removes only handlers and tracking; callers must clear container children themselves.
        /// </summary>
        void ClearModuleModelUis()
        {
            foreach (PvModuleViewModel moduleViewModel in PvModuleModelUis.Keys)
            {
                moduleViewModel.PropertyChanged -= moduleViewModel_PropertyChanged;
            }
            PvModuleModelUis.Clear();
        }

        void RemoveModuleModelUi(PvModuleViewModel moduleViewModel, bool notifyControllers)
        {
            // A module that was never added, for example before the first sync, is ignored.
            if (!PvModuleModelUis.ContainsKey(moduleViewModel))
            {
                return;
            }

            ModelUIElement3D modelUi = PvModuleModelUis[moduleViewModel];
            // Clears the shared Model3DGroup and TransformGroup from the element before it is
            // dropped.
            modelUi.Model = null;
            modelUi.Transform = null;

            PvModuleModelUis.Remove(moduleViewModel);

            // The container is found from the module's current plane, so the module must still be
            // on the plane it was added under.
            ContainerUIElement3D conatinerUi = PvLayoutPlaneModelContainerUis[moduleViewModel.PvModule.PvLayoutPlane];
            conatinerUi.Children.Remove(modelUi);

            if (notifyControllers)
            {
                PvLayoutPlaneController layoutPlaneController = PvLayoutPlaneControllers[moduleViewModel.PvModule.PvLayoutPlane];
                layoutPlaneController.RemoveModuleFromUi(moduleViewModel);
            }

            moduleViewModel.PropertyChanged -= moduleViewModel_PropertyChanged;
        }

        /// <summary>
        /// Handles module-level collection changes; only Add and Remove are acted on.
        /// </summary>
        public void OnPvModulesControllersCollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (PvModuleViewModel moduleController in e.NewItems)
                    {
                        AddModuleModelUi(moduleController, true);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (PvModuleViewModel moduleController in e.OldItems)
                    {
                        RemoveModuleModelUi(moduleController, true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Reacts only to CenterPosition and Orientation. Either way, the bounding rectangles are
        /// refreshed on the selected plane's controller, whatever plane the module is on.
        /// </summary>
        void moduleViewModel_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            if (PropertyChangeNotifier<PvModuleViewModel>.IsProperty(e.PropertyName, x => x.CenterPosition))
            {
                // Need to update the UI as the CenterPosition property changes when
                // rotating through different orientations. Rotating creates an offset
                // in the transforms and so we need to refresh it
                PvModuleViewModel module = (PvModuleViewModel)sender;
                // The module's X and Y centre values are passed as the X and Z of the scene
                // translation.
                module.UiTransform.TranslateXZRelativeToOrigin(module.PvModule.CenterPosition.X, module.PvModule.CenterPosition.Y);

                this.SelectedPvLayoutPlaneController.RefreshModuleSelectionBoundingRect();
                this.SelectedPvLayoutPlaneController.RefreshAllItemsBoundingRect();
            }
            else if (PropertyChangeNotifier<PvModuleViewModel>.IsProperty(e.PropertyName, x => x.Orientation))
            {
                // PvModule.UpdateCenterPoint() updates CenterPt on the model and causes
                // all the z values to change - so no translation is needed here
                PvModuleViewModel module = (PvModuleViewModel)sender;
                module.UiTransform.SetOrientation(module.Orientation);
                this.SelectedPvLayoutPlaneController.RefreshModuleSelectionBoundingRect();
                this.SelectedPvLayoutPlaneController.RefreshAllItemsBoundingRect();
            }
        }

        /// <summary>
        /// Forwards the plane's property changes as this controller's own notifications.
        /// </summary>
        void selectedLayoutPlane_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            if (PropertyChangeNotifier<PvLayoutPlane>.IsProperty(e.PropertyName, x => x.Slope))
            {
                Notify(x => x.SelectedLayoutPlaneSlope);
            }
            else if (PropertyChangeNotifier<PvLayoutPlane>.IsProperty(e.PropertyName, x => x.Azimuth))
            {
                Notify(x => x.ModelAzimuth);
            }
            else if (PropertyChangeNotifier<PvLayoutPlane>.IsProperty(e.PropertyName, x => x.Size))
            {
                // A size change moves the camera again so the resized plane stays in view.
                lookDirectionFromLatitude();
                Notify(x => x.LayoutPlaneSize);
                Notify(x => x.LayoutPlaneWidth);
                Notify(x => x.LayoutPlaneLength);
            }
        }

        void refreshModuleModelUis(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of PvInverterViewModels triggers a full rebuild of module elements.
            if (PropertyChangeNotifier<ScenarioController>.IsProperty(e.PropertyName, x => x.PvInverterViewModels))
            {
                SyncPvModuleUiToModel();
            }
        }

        /// <summary>
        /// Unlike the other collection handlers, Reset here triggers a full SyncPvModuleUiToModel.
        /// </summary>
        public void OnPvStringViewModelsChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (PvStringViewModel stringController in e.NewItems)
                    {
                        foreach (PvModuleViewModel moduleController in stringController.Children)
                        {
                            AddModuleModelUi(moduleController, true);
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (PvStringViewModel stringController in e.OldItems)
                    {
                        foreach (PvModuleViewModel moduleController in stringController.Children)
                        {
                            RemoveModuleModelUi(moduleController, true);
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    SyncPvModuleUiToModel();
                    break;

            }
        }
        #endregion

        #region Camera Functions

        void mainViewCameraSetup()
        {
            // The position and look direction set here are replaced by lookDirectionFromLatitude,
            // which the constructor calls next; the field of view of 50 degrees stays.
            mMainViewPerspectiveCam = new PerspectiveCamera(new Point3D(-6.73846, 4.11186, 8.71814), new Vector3D(6.9125, -2.23519, -8.83897), new Vector3D(0, 1, 0), 50);

            // Two rotations: a tilt about the layout plane centre and a turn
            Transform3DGroup cameraTransform = new Transform3DGroup();
            // Both rotations start at zero angle so the group holds two children in a fixed order;
            // lookDirectionFromLatitude replaces them by index 0 and 1.
            RotateTransform3D tiltRotation = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(1, 0, 0), 0));
            RotateTransform3D turnRotation = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(1, 0, 0), 0));
            cameraTransform.Children.Add(tiltRotation);
            cameraTransform.Children.Add(turnRotation);
            mMainViewPerspectiveCam.Transform = cameraTransform;
        }

        /// <summary>
        /// Places the camera so the whole layout plane is in view, looking from the
        /// side facing the equator for the session's latitude.
        /// </summary>
        void lookDirectionFromLatitude()
        {
            Size3D planeSize = LayoutPlaneSize;
            double maxDimension = Math.Max(planeSize.X, LayoutPlaneSize.Z);
            // Distance at which half the largest plane side fills half the field of view. Example:
            // X 10, Z 6 and FOV 50 give max 10 and tan(25°) ≈ 0.466, so viewDistance ≈ 10.72 and
            // cameraDistance ≈ 15.72.
            double viewDistance = maxDimension / 2.0 / Math.Tan(MathUtils.DegreesToRadians(mMainViewPerspectiveCam.FieldOfView / 2.0));
            double cameraDistance = viewDistance + maxDimension / 2.0;

            // Throws InvalidCastException if the parent session is not an MgSession.
            float latitude = ((MgSession)mParentScenarioController.ParentScenarioManagerController.ScenarioManager.ParentSession).Latitude;
            // A latitude of exactly 0 counts as northern.
            bool northernHemisphere = latitude >= 0f;

            // In the northern case the camera sits at +cameraDistance on Z and looks back toward Z
            // = 0, at the plane's height above ground; in the southern case it is mirrored.
            Point3D position = new Point3D(0, SelectedLayoutPlane.DistanceAboveGround, northernHemisphere ? cameraDistance : -cameraDistance);
            Vector3D lookDirection = new Vector3D(0, 0, northernHemisphere ? -cameraDistance : cameraDistance);
            mMainViewPerspectiveCam.Position = position;
            mMainViewPerspectiveCam.LookDirection = lookDirection;

            // Tilt is ±10 degrees about X around the plane's centre; the turn is -40 degrees about
            // Y around the origin, since no centre is set on it.
            AxisAngleRotation3D tilt = new AxisAngleRotation3D(MathUtils.XAxis, northernHemisphere ? -10 : 10);
            AxisAngleRotation3D turn = new AxisAngleRotation3D(MathUtils.YAxis, -40);

            // Depends on the two-child group built in mainViewCameraSetup; the casts would give
            // null for any other structure.
            Transform3DGroup cameraTransform = mMainViewPerspectiveCam.Transform as Transform3DGroup;
            RotateTransform3D tiltRotation = cameraTransform.Children[0] as RotateTransform3D;
            tiltRotation.Rotation = tilt;
            tiltRotation.CenterX = SelectedLayoutPlane.CenterPt.X;
            tiltRotation.CenterY = SelectedLayoutPlane.CenterPt.Y;
            tiltRotation.CenterZ = SelectedLayoutPlane.CenterPt.Z;

            RotateTransform3D turnRotation = cameraTransform.Children[1] as RotateTransform3D;
            turnRotation.Rotation = turn;
        }
        #endregion
    }
}

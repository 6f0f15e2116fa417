using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Xml.Serialization;

namespace ManagedCore
{
    /// <summary>
    /// Base of the mounting models: the scenario's layout planes and the 3D scene they are shown
    /// in. The shared module, flat-mount and scene models come from 3dmodels3.xaml and are frozen,
    /// so each user clones what it changes.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(ShedRoofMountingModel))]
    public abstract class Mounting3dModel : PropertyChangeNotifier<Mounting3dModel>
    {
        internal static readonly Model3DGroup PvModuleModel3dGroupSource;
        internal static readonly Model3DGroup _flatMount;
        private static readonly Model3DGroup _scene;

        protected List<PvLayoutPlane> mPvLayoutPlanes = new List<PvLayoutPlane>();
        protected Scenario mParentScenario;

        static Mounting3dModel()
        {
            var resourceDictionary = Application.LoadComponent(new Uri("/ManagedCore;component/3dmodels3.xaml", UriKind.Relative)) as ResourceDictionary;
            PvModuleModel3dGroupSource = resourceDictionary["PvModuleModel"] as Model3DGroup;
            PvModuleModel3dGroupSource.Freeze();
            _flatMount = resourceDictionary["FlatMountModel"] as Model3DGroup;
            _flatMount.Freeze();
            _scene = resourceDictionary["Scene"] as Model3DGroup;
            _scene.Freeze();
        }

        /// <summary>
        /// Parameterless constructor for the XML serializer; UpdateMissingDeserializeParams
        /// attaches the scenario afterwards.
        /// </summary>
        protected Mounting3dModel() { }

        protected Mounting3dModel(Scenario parentScenario)
        {
            mParentScenario = parentScenario;
        }

        [XmlIgnore]
        public Scenario ParentScenario
        {
            get { return mParentScenario; }
        }

        [XmlArray("MultiPvLayoutPlanes")]
        public List<PvLayoutPlane> PvLayoutPlanes
        {
            get { return mPvLayoutPlanes; }
        }

        /// <summary>
        /// The lights the layout planes and modules are shown under.
        /// </summary>
        [XmlIgnore]
        public Model3DGroup Scene
        {
            get { return _scene; }
        }

        [XmlIgnore]
        public abstract double MaxPlaneWidth { get; }

        [XmlIgnore]
        public abstract double MaxPlaneHeight { get; }

        /// <summary>
        /// Restores the links XML deserialization leaves out: the parent scenario, and each layout
        /// plane's parent and 3D model.
        /// </summary>
        public virtual void UpdateMissingDeserializeParams(Scenario parentScenario)
        {
            mParentScenario = parentScenario;
            foreach (PvLayoutPlane layoutPlane in mPvLayoutPlanes)
            {
                layoutPlane.UpdateMissingDeserializeParams(this);
            }
        }
    }
}

/*
 * Gives each shading its own copy of the flat-mount template model and exposes pieces of that copy
 * by fixed position: the scale transform at child 1 and the translate transform at child 3 of its
 * Transform3DGroup, and the top face as the group's first child.
 */
using System.Windows.Media.Media3D;

namespace ManagedCore
{
    public class PvSkylineShading3dModel
    {
        private PvSkylineShading m_shading;
        private Model3DGroup m_pvshading3Dmodel;

        public PvSkylineShading3dModel(PvSkylineShading associatedPvShading)
        {
            // Cloning keeps changes to this shading's transforms off the shared template.
            this.m_pvshading3Dmodel = Mounting3dModel._flatMount.Clone();
            this.m_shading = associatedPvShading;
        }

        public PvSkylineShading AssociatedPvShading
        {
            get
            {
                return this.m_shading;
            }
        }

        public Model3DGroup Model3DGroup
        {
            get
            {
                return this.m_pvshading3Dmodel;
            }
        }

        public ScaleTransform3D ScaleTransform
        {
            get
            {
                // If Transform is not a Transform3DGroup, tg is null and the next line throws.
                Transform3DGroup tg = this.m_pvshading3Dmodel.Transform as Transform3DGroup;
                return tg.Children[1] as ScaleTransform3D;
            }
        }

        public TranslateTransform3D TranslateTransform
        {
            get
            {
                Transform3DGroup tg = this.m_pvshading3Dmodel.Transform as Transform3DGroup;
                return tg.Children[3] as TranslateTransform3D;
            }
        }

        public GeometryModel3D TopFaceGeometry
        {
            get
            {
                return this.m_pvshading3Dmodel.Children[0] as GeometryModel3D;
            }
        }
    }
}

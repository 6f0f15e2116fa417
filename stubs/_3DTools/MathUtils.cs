// Stands in for MathUtils of the 3DTools library (namespace _3DTools): only the members that
// ManagedGui calls (DegreesToRadians, XAxis, YAxis).
using System;
using System.Windows.Media.Media3D;

namespace _3DTools
{
    public static class MathUtils
    {
        // Properties rather than static fields, so the class loads where PresentationCore
        // (Vector3D) is missing and DegreesToRadians still runs.
        public static Vector3D XAxis { get { return new Vector3D(1, 0, 0); } }

        public static Vector3D YAxis { get { return new Vector3D(0, 1, 0); } }

        public static double DegreesToRadians(double degrees)
        {
            return degrees * (Math.PI / 180.0);
        }
    }
}

namespace ManagedCore.Resources
{
    /// <summary>
    /// Names of the 3D model resources this assembly ships: the layout-plane model dictionary and
    /// the key of the model in it.
    /// </summary>
    internal static class ManagedCore
    {
        internal const string LayoutPlane3dModelXaml = "/ManagedCore;component/Resources/LayoutPlane3dModel.xaml";
        internal const string Model = "Model";
    }
}

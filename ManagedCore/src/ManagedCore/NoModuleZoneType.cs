
namespace ManagedCore
{
    /// <summary>
    /// This enum defines the possible no-module zone shapes
    /// </summary>
    public enum NoModuleZoneType
    {
        /// <summary>
        /// Values are explicit, so reordering members keeps stored numbers stable.
        /// </summary>
        Path = 0,
        Ellipse = 1,
        Rectangle = 2
    }
}


namespace ManagedCore
{
    /// <summary>
    /// This enum defines the possible module tracking settings.
    /// </summary>
    public enum ModuleTrackingMode
    {
        /// <summary>
        /// Each DisplayString ResourceKey names the resource string shown for this mode; renaming a
        /// member leaves its shown text unchanged.
        /// </summary>
        [DisplayString(ResourceKey = "ManagedGui:Resources:IDS_Fixed")]
        Fixed = 0,
        [DisplayString(ResourceKey = "ManagedGui:Resources:IDS_OneAxis")]
        OneAxis = 1,
        [DisplayString(ResourceKey = "ManagedGui:Resources:IDS_TwoAxis")]
        TwoAxis = 2
    }
}

using ManagedCore;

namespace ManagedGui
{
    /// <summary>
    /// Distance marks location, up or down gauge.
    /// </summary>
    public enum MarksLocation
    {
        /// <summary>
        /// Displayed on side of top or left.
        /// </summary>
        Up,

        /// <summary>
        /// Displayed on side of bottom or right.
        /// </summary>
        Down
    }
}

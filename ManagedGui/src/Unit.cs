using ManagedCore;
using ManagedLocale;

namespace ManagedGui
{
    /// <summary>
    /// Unit of distance values shown onscreen.
    /// </summary>
    public enum Unit
    {
        /// <summary>
        /// Centimeter
        /// </summary>
        Cm,
        /// <summary>
        /// Inch
        /// </summary>
        Inch,
        /// <summary>
        /// Feet
        /// </summary>
        Feet,
        /// <summary>
        /// Meter
        /// </summary>
        Meter
    }
}

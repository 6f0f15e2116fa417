using System.Windows;

namespace ManagedGui.ViewModels
{
    /// <summary>
    /// The major dimension of a string array.
    /// Horizontal or vertical PV modules in a string.
    /// </summary>
    public enum StringOrientation
    {
        /// <summary>
        /// A string consists of Horizaontal placed modules
        /// </summary>
        Horizontal,
        /// <summary>
        /// A string consists of vertically placed modules
        /// </summary>
        Vertical
    }
}

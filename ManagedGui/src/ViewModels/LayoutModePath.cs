using System.Windows;

namespace ManagedGui.ViewModels
{
    /// <summary>
    /// Layout mode of a string.
    /// </summary>
    public enum LayoutModePath
    {
        /// <summary>
        /// Automatic mode
        /// </summary>
        Auto,
        /// <summary>
        /// Manual mode
        /// </summary>
        Manual,
    }
}

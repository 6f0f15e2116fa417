using ManagedCore;
using PvDesignerLogging;

namespace ManagedGui
{
    /// <summary>
    /// Categorying the links in current language
    /// </summary>
    public enum LinkCategory
    {
        /// <summary>
        /// Default value of the enum, used when no category is set.
        /// </summary>
        None,
        Welcome,
        Design,
        Layout,
    }
}

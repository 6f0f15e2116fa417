using System.Windows.Controls;

namespace ManagedGui
{
    /// <summary>
    /// The grid the GUI's main areas (the root, the layout area) are built on.
    /// </summary>
    public class ViewAreaGrid : Grid
    {
    }
}

using System.Windows.Controls;

namespace ManagedGui
{
    /// <summary>
    /// The layout editor's scroll viewer: it scrolls (by offset, zoom and wheel) but shows no
    /// scroll bars.
    /// </summary>
    public class LooklessScrollViewer : ScrollViewer
    {
        public LooklessScrollViewer()
        {
            HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
            VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
        }
    }
}

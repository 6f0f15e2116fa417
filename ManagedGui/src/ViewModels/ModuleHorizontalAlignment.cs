using ManagedCore;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows;
using Syncfusion.Windows.Tools.Controls;

namespace ManagedGui.ViewModels
{
    /// <summary>
    /// Horizontal direction within a cell or buffer zone where a module is placed
    /// </summary>
    public enum ModuleHorizontalAlignment
    {
        /// <summary>
        /// Align module to the left edge of the cell or buffer zone
        /// </summary>
        [DisplayString(ResourceKey = "ManagedGui:Resources:IDS_Left")]
        Left,
        /// <summary>
        /// Align module to the center of the cell or buffer zone
        /// </summary>
        [DisplayString(ResourceKey = "ManagedGui:Resources:IDS_Center")]
        Center,
        /// <summary>
        /// Align module to the right edge of the cell or buffer zone
        /// </summary>
        [DisplayString(ResourceKey = "ManagedGui:Resources:IDS_Right")]
        Right
    }
}

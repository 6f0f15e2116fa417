using ManagedCore;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows;
using Syncfusion.Windows.Tools.Controls;

namespace ManagedGui.ViewModels
{
    /// <summary>
    /// Vertical direction within a cell or buffer zone where a module is placed.
    /// </summary>
    public enum ModuleVerticalAlignment
    {
        /// <summary>
        /// Align module to the top edge of the cell or buffer zone
        /// </summary>
        [DisplayString(ResourceKey = "ManagedGui:Resources:IDS_Top")]
        Top,
        /// <summary>
        /// Align module to the center of the cell or buffer zone
        /// </summary>
        [DisplayString(ResourceKey = "ManagedGui:Resources:IDS_Center")]
        Center,
        /// <summary>
        /// Align module to the bottom edge of the cell or buffer zone
        /// </summary>
        [DisplayString(ResourceKey = "ManagedGui:Resources:IDS_Bottom")]
        Bottom
    }
}

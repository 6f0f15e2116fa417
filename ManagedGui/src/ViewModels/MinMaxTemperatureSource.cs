using System.Linq;
using System.Windows;

namespace ManagedGui.ViewModels
{
    /// <summary>
    /// The possible source when calculateing the min and max temperature historically
    /// </summary>
    public enum MinMaxTemperatureSource
    {
        /// <summary>
        /// Min and max temperatures are obtained from Meteonorm
        /// </summary>
        Meteonorm,
        /// <summary>
        /// Min and max temperatures are given by a custom method
        /// </summary>
        Custom
    }
}

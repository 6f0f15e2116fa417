using System.Linq;
using System.Windows;

namespace ManagedGui.ViewModels
{
    /// <summary>
    /// The possible source of meteo data.
    /// </summary>
    public enum WeatherDataSource
    {
        /// <summary>
        /// Meteo data are obtained by Meteonorm software
        /// </summary>
        Meteonorm = 0,
        /// <summary>
        /// Meteo data are inported from EPW
        /// </summary>
        Epw = 1,
    }
}

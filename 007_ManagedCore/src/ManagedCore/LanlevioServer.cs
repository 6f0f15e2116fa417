using System;
using System.Net;

namespace ManagedCore
{
    public class LanlevioServer
    {
        /// <summary>
        /// The server machine name.
        /// </summary>
        public const string REMOTE_DNS_NAME = "www.pvdataserver.example";

        /// <summary>
        /// The level at which our weather data is stored.
        /// </summary>
        public const string WEATHER_DATA_ROOT_PATH = "PV_Designer_Weather_Data";

        /// <summary>
        /// An artificial file, representing the entire downloadable server file structure.
        /// </summary>
        public static readonly Uri EquipmentDataWEBUri = new Uri("http://" + REMOTE_DNS_NAME + "/" + "Equipment_Data");

        /// <summary>
        /// A file-like entity for the server weather data tree.
        /// </summary>
        public static readonly Uri WeatherDataWEBUri = new Uri("http://" + REMOTE_DNS_NAME + "/" + WEATHER_DATA_ROOT_PATH);

        /// <summary>
        /// The URL for the Meteonorm webpage.
        /// </summary>
        public static readonly Uri MeteonormWEBUri = new Uri("http://www.meteonorm.com");

        /// <summary>
        /// Returns a folder notionally pointing to the configured remote weather data store on the server.
        /// </summary>
        public static readonly Uri MeteonormDataWEBUri = new Uri("http://" + REMOTE_DNS_NAME + "/" + WEATHER_DATA_ROOT_PATH + "/" + "METEONORM" + "/");

        /// <summary>
        /// This will return true is we'll be able to reach out to
        /// the remote host.
        /// </summary>
        public static bool IsAvailiable()
        {
            // Only DNS resolution is tried and no connection is made, so true does not show the
            // server will answer. Any exception gives false.
            try
            {
                IPHostEntry ientry = Dns.GetHostEntry(REMOTE_DNS_NAME);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}

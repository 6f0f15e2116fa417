using System;
using System.Configuration;
using System.Net;

namespace ManagedCore
{
    public class LanlevioServer
    {
        /// <summary>
        /// The server machine name (app setting "LanlevioServer.REMOTE_DNS_NAME").
        /// </summary>
        public static readonly string REMOTE_DNS_NAME = Setting("REMOTE_DNS_NAME", "www.pvdataserver.example");

        /// <summary>
        /// The level at which our weather data is stored.
        /// </summary>
        public const string WEATHER_DATA_ROOT_PATH = "PV_Designer_Weather_Data";

        /// <summary>
        /// The server folder of the equipment data; it ends in '/' so relative file names resolve inside it.
        /// </summary>
        public static readonly Uri EquipmentDataWEBUri = new Uri(Setting("EquipmentDataWEBUri", "http://" + REMOTE_DNS_NAME + "/" + "Equipment_Data/"));

        /// <summary>
        /// The server folder of the weather data tree; it ends in '/' so relative file names resolve inside it.
        /// </summary>
        public static readonly Uri WeatherDataWEBUri = new Uri(Setting("WeatherDataWEBUri", "http://" + REMOTE_DNS_NAME + "/" + WEATHER_DATA_ROOT_PATH + "/"));

        /// <summary>
        /// The URL for the Meteonorm webpage.
        /// </summary>
        public static readonly Uri MeteonormWEBUri = new Uri(Setting("MeteonormWEBUri", "http://www.meteonorm.com"));

        /// <summary>
        /// Returns a folder notionally pointing to the configured remote weather data store on the server.
        /// </summary>
        public static readonly Uri MeteonormDataWEBUri = new Uri(Setting("MeteonormDataWEBUri", "http://" + REMOTE_DNS_NAME + "/" + WEATHER_DATA_ROOT_PATH + "/" + "METEONORM" + "/"));

        /// <summary>
        /// The app setting "LanlevioServer.&lt;name&gt;" of the program's configuration file, else the
        /// address given.
        /// </summary>
        private static string Setting(string name, string defaultValue)
        {
            return ConfigurationManager.AppSettings["LanlevioServer." + name] ?? defaultValue;
        }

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

using System.IO;

namespace ManagedGui
{
    /// <summary>
    /// Where the weather data and the Meteonorm data live on this machine. Every folder ends with
    /// a separator and is created when missing; callers append file names and subfolders.
    /// </summary>
    public static class LocalStations
    {
        private const string MeteonormChecksumFile = "MeteonormChecksum.txt";

        /// <summary>
        /// The weather station index (regions, states and stations as the XML that WeatherManager
        /// reads), fetched from the weather source's folder into PathToWeatherData.
        /// </summary>
        public const string WeatherIndexFile = "index.xml";

        private static string Folder(string name)
        {
            string dir = Path.Combine(MgPath.ApplicationDataDir, name);
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            return dir + Path.DirectorySeparatorChar;
        }

        public static string PathToWeatherData()
        {
            return Folder("Weather Data");
        }

        /// <summary>
        /// The Meteonorm data the program reads.
        /// </summary>
        public static string PathToLocalMeteonorm()
        {
            return Folder("Meteonorm");
        }

        /// <summary>
        /// Where a Meteonorm update is downloaded to before it is copied over the local data.
        /// </summary>
        public static string PathToFromLanlevioMeteonorm()
        {
            return Folder("Meteonorm Download");
        }

        public static string PathToLocalMeteonormChecksum()
        {
            return PathToLocalMeteonorm();
        }

        public static string PathToDownloadedMeteonormChecksum()
        {
            return PathToFromLanlevioMeteonorm();
        }

        public static string FileForLocalMeteonormChecksum()
        {
            return MeteonormChecksumFile;
        }

        public static string FileForDownloadedMeteonormChecksum()
        {
            return MeteonormChecksumFile;
        }
    }
}

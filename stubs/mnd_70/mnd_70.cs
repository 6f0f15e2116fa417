// Stand-in for the Meteonorm data library "mnd_70" (namespace mnd_70), which is not in the tree
// and which no package can replace: it read hourly weather and temperature data from the
// Meteonorm database files. This plain stand-in has no database, so every call answers with
// error code 1 ("pvd database doesn't exist or open") in the place the caller reads it.
namespace mnd_70
{
    public static class mnd_class1
    {
        /// <summary>Temperature result: fd[0] is the error code, fd[1] and fd[2] the two temperatures.</summary>
        public class pa3
        {
            public float[] fd = new float[3];
        }

        /// <summary>Hourly result: rows 1 to 4 hold direct normal, diffuse, temperature and wind for
        /// 8760 hours; fd[0, 8761] is the error code.</summary>
        public class f8762_6s
        {
            public float[,] fd = new float[6, 8762];
        }
    }

    public static class mnd_module1
    {
        private const int ErrorNoDatabase = 1;

        public static object get_ttx_pvd(float lat, float lon, float altitude, float timezone, int tilt, string dataPath, bool flag, int source)
        {
            var result = new mnd_class1.pa3();
            result.fd[0] = ErrorNoDatabase;
            return result;
        }

        public static object get_meteo_pvd(float lat, float lon, float altitude, float timezone, int tilt, string dataPath, bool flag, int source)
        {
            var result = new mnd_class1.f8762_6s();
            result.fd[0, 8761] = ErrorNoDatabase;
            return result;
        }
    }
}

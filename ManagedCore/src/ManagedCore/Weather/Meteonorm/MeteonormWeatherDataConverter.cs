/*
 * Turns a latitude, longitude and time zone into a year of hourly solar and weather records, or a
 * two-value temperature result, by calling the mnd_70 module with data read from the folder given
 * at construction. Both public methods first fetch an altitude for the point from a web service,
 * and pass it to the module with the path. They read a numeric error code from the result, log
 * codes 1 to 12, and throw on any other nonzero code. Results are kept in three static
 * dictionaries keyed by invariant-culture strings, so every instance shares them for the life of
 * the process.
 */
namespace ManagedCore.Weather.Meteonorm
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Xml.Linq;
    using global::ManagedCore;
    using global::ManagedCore.Weather.WeatherDataReader;
    using mnd_70;
    using ManagedLocale;

    public class MeteonormWeatherDataConverter
    {
        /// <summary>
        /// Immutable event argument that carries one integer, set once in the constructor and read
        /// back through Value.
        /// </summary>
        public class IntEventArgs : EventArgs
        {
            private readonly int _value;

            public IntEventArgs( int value )
            {
                this._value = value;
            }

            public int Value
            {
                get
                {
                    return this._value;
                }
            }
        }

        /// <summary>
        /// Hourly weather results, keyed by GetFullKey. Entries are added only when the module
        /// reports error code 0.
        /// </summary>
        private static readonly Dictionary<string, WeatherData> Cache = new Dictionary<string, WeatherData>();

        /// <summary>
        /// Two-value temperature results, keyed by GetFullKey. Entries are added only on error code
        /// 0.
        /// </summary>
        private static readonly Dictionary<string, float[]> Cache2 = new Dictionary<string, float[]>();

        /// <summary>
        /// Altitudes keyed by GetLocationKey, which ignores time zone. One lookup serves both
        /// public methods for the same point.
        /// </summary>
        private static readonly Dictionary<string, float> Cache3 = new Dictionary<string, float>();

        /// <summary>
        /// Folder passed unchanged to every module call. It is fixed per instance, while the caches
        /// are not, so two instances with different paths share cached results for the same key.
        /// </summary>
        private readonly string _dataPath;

        public MeteonormWeatherDataConverter( string dataPath )
        {
            this._dataPath = dataPath;
        }

        /// <summary>
        /// Returns the altitude for a point, or -999 when it cannot be had. The -999 result is
        /// never cached, so a later call for the same point asks the service again.
        /// </summary>
        private float GetAltitude( float lat, float lon )
        {
            var key = this.GetLocationKey( lat, lon );
            if ( Cache3.ContainsKey( key ) )
            {
                return Cache3[key];
            }

            try
            {
                var request = ( System.Net.HttpWebRequest )WebRequest.Create( String.Format( GoogleLocationServiceTypes.UrlFormat, lon, lat, GoogleLocationServiceTypes.ApiKey, -1, true ) );
                // Timeout is in milliseconds, so a slow service costs at most about one second
                // before the catch below returns -999.
                request.Timeout = 1000;
                using ( var response = ( System.Net.HttpWebResponse )request.GetResponse() )
                using ( var responseStream = response.GetResponseStream() )
                {
                    if ( responseStream == null )
                    {
                        return -999;
                    }

                    using ( var reader = new StreamReader( responseStream ) )
                    {
                        var document = XDocument.Load( reader );
                        // Walks the result, status and value elements in turn. If any of them is
                        // missing, the chained call throws, and the catch turns that into -999.
                        var element = document
                            .Element( GoogleLocationServiceTypes.ElementResult )
                            .Element( GoogleLocationServiceTypes.ElementStatus )
                            .Element( GoogleLocationServiceTypes.ElementValue );
                        var value = element.Value;
                        if ( String.Compare( GoogleLocationServiceTypes.StatusOk, value, StringComparison.InvariantCultureIgnoreCase ) == 0 )
                        {
                            return -999;
                        }

                        // Only a value that parses as a float in invariant culture reaches the
                        // cache. A parse failure throws and ends in the catch.
                        var altitude = Single.Parse( value, CultureInfo.InvariantCulture );
                        Cache3.Add( key, altitude );
                        return altitude;
                    }
                }
            }
            catch ( Exception )
            {
                return -999;
            }
        }

        /// <summary>
        /// Returns the second and third numbers of the module's result as a two-element array. The
        /// first number is the error code. On a cache hit, the stored array itself is returned, so
        /// any change a caller makes to it is seen by later calls with the same key.
        /// </summary>
        public float[] GetTemperatures( float lat, float lng, float timezone )
        {
            var key = this.GetFullKey( lat, lng, timezone );
            if ( Cache2.ContainsKey( key ) )
            {
                return Cache2[key];
            }

            var data = new float[2];
            // The literal arguments 0, true and 1 are the same as in GetWeatherData. The altitude
            // may be -999 when the lookup fails.
            var data1 = mnd_70.mnd_module1.get_ttx_pvd( lat, lng, this.GetAltitude( lat, lng ), timezone, 0, this._dataPath, true, 1 );

            var data2 = ( mnd_class1.pa3 )data1;

            // The module returns the error code as the first float. It is truncated to int before
            // the switch.
            var errorCode = ( int )data2.fd[0];
            switch ( errorCode )
            {
                case 1:
                    Logger.WriteLine( "Error: pvd database doesn't exist or open" );
                    break;
                case 2:
                    Logger.WriteLine( "Error: localtation is empty" );
                    break;
                case 3:
                    Logger.WriteLine( "Error: lat value is out of range (-90.01, +90.01)" );
                    break;
                case 4:
                    Logger.WriteLine( "Error: lon value is out of range (-180.1, +180.1)" );
                    break;
                case 5:
                    Logger.WriteLine( "Error: altitude value is out of range (-400, +8900)" );
                    break;
                case 6:
                    Logger.WriteLine( "Error: timezone value is out of range (-13.01, +14.01)" );
                    break;
                case 7:
                    Logger.WriteLine( "Error: t_year is out of range [2001-" + DateTime.Now.Year );
                    break;
                case 8:
                    Logger.WriteLine( "Error: cur_tilt is out of range (0, +90)" );
                    break;
                case 9:
                    Logger.WriteLine( "Error: t_source is out of range 1, 2" );
                    break;
                case 10:
                    Logger.WriteLine( "Error:  8762_6s.pvd file doesn't exist in current locaton" );
                    break;
                case 11:
                    Logger.WriteLine( "Error: table PVOUT doesn't exist or empty in PVD database" );
                    break;
                case 12:
                    Logger.WriteLine( "Error: apply for PV Module  - Unknown Technology " );
                    break;
                // Codes 1 to 12 are only logged, and their data is returned but not cached. Any
                // code outside 0 to 12 throws, and nothing is cached.
                default:
                    throw new Exception( "Unknown error code received on simulation" );
                case 0:
                    break;
            }

            // Values are copied even when the code is 1 to 12, so the caller gets whatever the
            // module left there.
            data[0] = data2.fd[1];
            data[1] = data2.fd[2];
            if ( errorCode == 0 )
            {
                Cache2.Add( key, data );
            }
            return data;
        }

        /// <summary>
        /// Builds a key such as "47.5-8.25" for lat 47.5 and lon 8.25. Invariant culture keeps the
        /// decimal point the same on every machine locale.
        /// </summary>
        private string GetLocationKey( float lat, float lon )
        {
            return String.Format( "{0}-{1}", lat.ToString( CultureInfo.InvariantCulture ), lon.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Same as GetLocationKey plus the time zone, so lat 47.5, lon 8.25, zone 1 gives
        /// "47.5-8.25-1". Equal inputs in different zones get separate cache entries.
        /// </summary>
        private string GetFullKey( float lat, float lon, float timeZone )
        {
            return String.Format( "{0}-{1}-{2}", lat.ToString( CultureInfo.InvariantCulture ), lon.ToString( CultureInfo.InvariantCulture ), timeZone.ToString( CultureInfo.InvariantCulture ) );
        }

        /// <summary>
        /// Returns one WeatherData holding an hourly record for each hour of 2001. It reads rows 1
        /// to 4 of the module's two-dimensional result and takes the error code from row 0.
        /// </summary>
        public WeatherData GetWeatherData( float lat, float lng, float timezone )
        {
            var key = this.GetFullKey( lat, lng, timezone );
            if ( Cache.ContainsKey( key ) )
            {
                return Cache[key];
            }

            var data1 = mnd_70.mnd_module1.get_meteo_pvd( lat, lng, this.GetAltitude( lat, lng ), timezone, 0, this._dataPath, true, 1 );
            var data2 = ( mnd_class1.f8762_6s )data1;

            // The error code sits in row 0 at column 8761, past the 8760 hourly columns that the
            // loop below reads.
            var errorCode = ( int )data2.fd[0, 8761];
            switch ( errorCode )
            {
                case 1:
                    Logger.WriteLine( "Error: pvd database doesn't exist or open" );
                    break;
                case 2:
                    Logger.WriteLine( "Error: localtation is empty" );
                    break;
                case 3:
                    Logger.WriteLine( "Error: lat value is out of range (-90.01, +90.01)" );
                    break;
                case 4:
                    Logger.WriteLine( "Error: lon value is out of range (-180.1, +180.1)" );
                    break;
                case 5:
                    Logger.WriteLine( "Error: altitude value is out of range (-400, +8900)" );
                    break;
                case 6:
                    Logger.WriteLine( "Error: timezone value is out of range (-13.01, +14.01)" );
                    break;
                case 7:
                    Logger.WriteLine( "Error: t_year is out of range [2001-" + DateTime.Now.Year );
                    break;
                case 8:
                    Logger.WriteLine( "Error: cur_tilt is out of range (0, +90)" );
                    break;
                case 9:
                    Logger.WriteLine( "Error: t_source is out of range 1, 2" );
                    break;
                case 10:
                    Logger.WriteLine( "Error:  8762_6s.pvd file doesn't exist in current locaton" );
                    break;
                case 11:
                    Logger.WriteLine( "Error: table PVOUT doesn't exist or empty in PVD database" );
                    break;
                case 12:
                    Logger.WriteLine( "Error: apply for PV Module  - Unknown Technology " );
                    break;
                default:
                    throw new Exception( "Unknown error code received on simulation" );
                case 0:
                    break;
            }

            // Labels come from the locale tables, so the cached object carries the strings of the
            // locale active at the first call for its key.
            var data = new WeatherData
                {
                    DataType = Locale.LoadString("Mapping.SolarData"),
                    Longitude = lng,
                    Latitude = lat,
                    Source = Locale.LoadString("Mapping.SolarAndTempData"),
                    Name = Locale.LoadString("Location.Other.Meteonorm"),
                    TimeZone = timezone,
                };
            var record = 0;
            // 2001 is not a leap year, so the loop runs 8760 times and record goes from 0 to 8759.
            // The first pass, at 1 January 00:00, yields Month 1, Day 1, Hour 1 from column 0. The
            // last pass, at 31 December 23:00, yields Hour 24 from column 8759.
            for ( var date = new DateTime( 2001, 1, 1 ); date < new DateTime( 2002, 1, 1 ); date = date.AddHours( 1 ) )
            {
                var rec = new WeatherData.SmyRecord
                    {
                        Year = 2001,
                        Month = date.Month,
                        Day = date.Day,
                        Hour = date.Hour + 1,
                        Diffuse = data2.fd[2, record],
                        DirectNormal = data2.fd[1, record],
                        Temperature = data2.fd[3, record],
                        Wind = data2.fd[4, record]
                    };
                // The column index moves in step with the hour, so each record reads the column
                // that matches its own date.
                record++;
                data.AddRecord( rec );
            }
            // A result that carries an error code of 1 to 12 is still returned, but it is left out
            // of the cache so that a later call asks the module again.
            if ( errorCode == 0 )
            {
                Cache.Add( key, data );
            }
            return data;
        }
    }
}

/*
 * Holds the hourly weather records of one site, keyed by month, day and hour, and turns them into
 * year-long hourly series of insolation, temperature and wind speed. Records arrive through
 * AddRecord or the SymRecords setter and are read back with GetRecord. Each Get...Hourly method
 * builds an MgSunYear from the session's location and GetRecordYears. It then fills each day's
 * intervals from the sunrise hour onward, shifting the hour by the gap between this data's
 * TimeZone and the session's. GetRecordYears caches its array on the first call, so records added
 * later do not change the years used.
 */
using System;
using System.Linq;

using BelroVel;
using SunYear;
using PvEngineInterface;

namespace ManagedCore.Weather.WeatherDataReader
{
    public class WeatherData
    {
        /// <summary>
        /// LimitYear substitutes this year for any record year outside 1900 to 2010.
        /// </summary>
        public const int DEFAULT_YEAR = 2007;
        public const int MAJOR_VERSION = 1;
        public const int MINOR_VERSION = 1;
        /// <summary>
        /// Both intervals are passed unchanged to every MgSunYear built here.
        /// </summary>
        public const int DAY_INTERVAL = 1;
        public const int TIME_INTERVAL = 60;

        /// <summary>
        /// One hourly observation; Hour is 1-based here, since lookups use t + 1 and
        /// ComputeInsolation receives Hour - 1.
        /// </summary>
        public struct SmyRecord
        {
            private int _year;
            private int _day;
            private float _diffuse;
            private float _directNormal;
            private int _hour;
            private int _month;
            private float _temperature;
            private float _wind;

            public int Year { get { return _year; } set { _year = value; } }
            public int Day { get { return _day; } set { _day = value; } }
            public float Diffuse { get { return _diffuse; } set { _diffuse = value; } }
            public float DirectNormal { get { return _directNormal; } set { _directNormal = value; } }
            public int Hour { get { return _hour; } set { _hour = value; } }
            public int Month { get { return _month; } set { _month = value; } }
            public float Temperature { get { return _temperature; } set { _temperature = value; } }
            public float Wind { get { return _wind; } set { _wind = value; } }
        }

        public WeatherData()
        {
            _version = new Version(MAJOR_VERSION, MINOR_VERSION);
            _recordsByDateTimeMapping = new SerializableDictionary<int, SmyRecord>();
        }

        /// <summary>
        /// Keyed by toKey(Month, Day, Hour); AddRecord ignores Year, so a site holds at most one
        /// record per calendar hour.
        /// </summary>
        private SerializableDictionary<int, SmyRecord> _recordsByDateTimeMapping;
        Version _version;
        /// <summary>
        /// Cache for GetRecordYears; it stays null until that method first runs.
        /// </summary>
        int[] _recordYears;

        private string _dataType;
        public string DataType
        {
            get
            {
                return _dataType;
            }
            set
            {
                _dataType = value;
            }
        }

        private string _source;
        public string Source
        {
            get
            {
                return _source;
            }
            set
            {
                _source = value;
            }
        }

        private string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        private float _longitude;
        public float Longitude
        {
            get
            {
                return _longitude;
            }
            set
            {
                _longitude = value;
            }
        }

        private float _latitude;
        public float Latitude
        {
            get
            {
                return _latitude;
            }
            set
            {
                _latitude = value;
            }
        }

        private float _timeZone;
        public float TimeZone
        {
            get
            {
                return _timeZone;
            }
            set
            {
                _timeZone = value;
            }
        }

        public string Version
        {
            get
            {
                return _version.ToString();
            }
            // The string is parsed by System.Version, so a value it cannot parse throws; the
            // getter returns the same dotted form, for example "1.1" for the defaults.
            set
            {
                _version = new Version(value);
            }
        }

        public SerializableDictionary<int, SmyRecord> SymRecords
        {
            get
            {
                return _recordsByDateTimeMapping;
            }
            set
            {
                _recordsByDateTimeMapping = value;
            }
        }

        protected int LimitYear(int year)
        {
            // For example, 1850 becomes DEFAULT_YEAR while 1995 is kept.
            if (year < 1900 || year > 2010)
                return DEFAULT_YEAR;
            else
                return year;
        }

        public int[] GetRecordYears()
        {
            if (_recordYears != null)
            {
                return _recordYears;
            }
            // The array has one slot per month; a month with no record at day 1, hour 1 keeps year
            // 0.
            _recordYears = new int[MgSunYear<float>.COUNT_MONTHS];

            for (int month = 0; month < _recordYears.Length; month++)
            {
                SmyRecord r;
                // The first record of each month decides that month's year; for month index 0 the
                // key is 1*10000 + 1*100 + 1 = 10101.
                if (_recordsByDateTimeMapping.TryGetValue(((month + 1) * 10000) + (1 * 100) + 1, out r))
                {
                    _recordYears[month] = LimitYear(r.Year);
                }
            }
            return _recordYears;
        }

        /// <summary>
        /// For every interval of every day, the method finds the matching weather hour and asks
        /// InsolationUtil.ComputeInsolation for the insolation on a surface with the given tilt,
        /// azimuth and tracking mode.
        /// </summary>
        public MgSunYear<ISunDayInsolationIntervalItem> GetHourlyInsolation(Session session, double azimuth, double tilt, ModuleTrackingMode mode, double trackingLimit)
        {
            MgSunYear<ISunDayInsolationIntervalItem> sunYear = new MgSunYear<ISunDayInsolationIntervalItem>(session.Latitude, session.Longitude, session.TimeZone,
                GetRecordYears(), DAY_INTERVAL, TIME_INTERVAL);

            for (int mi = 0; mi < sunYear.Months.Length; mi++)
            {
                ISunMonth<ISunDayInsolationIntervalItem> month = sunYear.Months[mi];
                for (int di = 0; di < month.Days.Length; di++)
                {
                    ISunDay<ISunDayInsolationIntervalItem> day = month.Days[di];
                    int sr = day.SunRiseHour;
                    for (int tj = 0; tj < day.Intervals.Length; tj++)
                    {
                        // Intervals count hours from sunrise. For example, sunrise 6, interval 2,
                        // data zone -5 and session zone -7 give t = 6 + 2 + 2 = 10, so the record
                        // for hour 11 is read.
                        int t = sr + tj;
                        int d = di;
                        // compensate for diffs in timezone...
                        t += (int)(TimeZone - session.TimeZone);
                        // A shift past midnight moves to the neighbouring day but never across a
                        // month; on the first or last day of a month the day index is clamped and
                        // only the hour wraps.
                        if (t < 0)
                        {
                            d--;
                            d = Math.Max(d, 0);
                            t += 24;
                        }
                        if (t > 23)
                        {
                            d++;
                            d = Math.Min(d, SunYearUtil.DaysInMonth((SunYearUtil.Months)mi) - 1);
                            t -= 24;
                        }
                        // This forces the month, day and hour indices into the record grid of 12
                        // months, 31 days and 24 hours before the lookup.
                        if (mi < 0 || mi > 11 || d < 0 || d > 30 || t < 0 || t > 23)
                        {
                            mi = Math.Max(0, mi);
                            mi = Math.Min(11, mi);
                            d = Math.Max(0, d);
                            d = Math.Min(30, d);
                            t = Math.Max(0, t);
                            t = Math.Min(23, t);
                        }
                        // Indices are 0-based and record keys 1-based, so each gets one added.
                        SmyRecord r = GetRecord(mi + 1, d + 1, t + 1);
                        float diffuse = r.Diffuse;
                        float dirNormal = r.DirectNormal;

                        // The date passed in comes from the record itself, with Hour converted
                        // back to 0-based; the tracking mode goes in as its integer value.
                        ISunDayInsolationIntervalItem item = InsolationUtil.ComputeInsolation(session.Longitude, session.Latitude, TimeZone,
                            tilt, azimuth, r.Year, r.Month, r.Day, r.Hour - 1,
                            dirNormal, diffuse, 0.2f, day.SunRise, day.SunSet, day.SunRiseHour, day.SunSetHour,
                            (int)(mode), (float)trackingLimit);
                        day.Intervals[tj] = item;
                    }
                }
            }

            return sunYear;
        }

        public void AddRecord(SmyRecord record)
        {
            _recordsByDateTimeMapping.Add(toKey(record.Month, record.Day, record.Hour), record);
        }

        private static int toKey(int a, int b, int c)
        {
            // Packs the three parts into decimal digits: (3, 15, 7) gives 31507; parts b and c
            // must stay below 100 for keys to stay distinct.
            return a * 10000 + b * 100 + c;
        }

        public SmyRecord GetRecord(int month, int day, int hour)
        {
            SmyRecord r;
            // The found flag is ignored, so a missing hour does not throw, and the caller gets
            // whatever TryGetValue leaves in the record.
            _recordsByDateTimeMapping.TryGetValue(toKey(month, day, hour), out r);
            return r;
        }

        /// <summary>
        /// Uses the same walk, time-zone shift, day wrap and clamping as GetHourlyInsolation, but
        /// stores each record's Temperature directly.
        /// </summary>
        public MgSunYear<float> GetHourlyTemperature(Session session)
        {
            MgSunYear<float> sunYear = new MgSunYear<float>(session.Latitude, session.Longitude, session.TimeZone,
                GetRecordYears(), DAY_INTERVAL, TIME_INTERVAL);
            for (int mi = 0; mi < sunYear.Months.Length; mi++)
            {
                ISunMonth<float> month = sunYear.Months[mi];
                for (int di = 0; di < month.Days.Length; di++)
                {
                    ISunDay<float> day = month.Days[di];
                    int sr = day.SunRiseHour;
                    for (int tj = 0; tj < day.Intervals.Length; tj++)
                    {
                        int t = sr + tj;
                        int d = di;
                        // compensate for diffs in timezone...
                        t += (int)(TimeZone - session.TimeZone);
                        if (t < 0)
                        {
                            d--;
                            d = Math.Max(d, 0);
                            t += 24;
                        }
                        if (t > 23)
                        {
                            d++;
                            d = Math.Min(d, SunYearUtil.DaysInMonth((SunYearUtil.Months)mi) - 1);
                            t -= 24;
                        }
                        if (mi < 0 || mi > 11 || d < 0 || d > 30 || t < 0 || t > 23)
                        {
                            mi = Math.Max(0, mi);
                            mi = Math.Min(11, mi);
                            d = Math.Max(0, d);
                            d = Math.Min(30, d);
                            t = Math.Max(0, t);
                            t = Math.Min(23, t);
                        }

                        SmyRecord r = GetRecord(mi + 1, d + 1, t + 1);
                        day.Intervals[tj] = r.Temperature;
                    }
                }
            }

            return sunYear;
        }

        /// <summary>
        /// Uses the same walk, time-zone shift and day wrap as the other two series and stores each
        /// record's Wind value in its interval.
        /// </summary>
        public MgSunYear<float> GetHourlyWindSpeed(Session session)
        {
            MgSunYear<float> sunYear = new MgSunYear<float>(session.Latitude, session.Longitude, session.TimeZone,
                GetRecordYears(), DAY_INTERVAL, TIME_INTERVAL);
            for (int mi = 0; mi < sunYear.Months.Length; mi++)
            {
                ISunMonth<float> month = sunYear.Months[mi];
                for (int di = 0; di < month.Days.Length; di++)
                {
                    ISunDay<float> day = month.Days[di];
                    int sr = day.SunRiseHour;
                    for (int tj = 0; tj < day.Intervals.Length; tj++)
                    {
                        int t = sr + tj;
                        int d = di;
                        // compensate for diffs in timezone...
                        t += (int)(TimeZone - session.TimeZone);
                        if (t < 0)
                        {
                            d--;
                            d = Math.Max(d, 0);
                            t += 24;
                        }
                        if (t > 23)
                        {
                            d++;
                            d = Math.Min(d, SunYearUtil.DaysInMonth((SunYearUtil.Months)mi) - 1);
                            t -= 24;
                        }

                        SmyRecord r = GetRecord(mi + 1, d + 1, t + 1);
                        day.Intervals[tj] = r.Wind;
                    }
                }
            }

            return sunYear;
        }
    }
}

/*
 * Holds bit flags for date and time formatting and a list of numeric unit kinds. The flags are
 * assigned once when the type loads and combine with bitwise OR.
 */
namespace BelroVel
{
	public class MgLocale
	{
		public static int FMT_SHORT_DATE;

		public static int FMT_LONG_DATE;

		public static int FMT_TIME_MARKER;

		public static int FMT_USE_24HOUR;

		public static int FMT_NO_SECONDS;

		public static int DEFAULT_DATE_FLAGS;

		public static int DEFAULT_TIME_FLAGS;

		public static int DEFAULT_DATE_TIME_FLAGS;

		public enum NumericUnits
		{
			Units_None,
			Units_Degrees,
			Units_Degrees_Latitude,
			Units_Degrees_Longitude,
			Units_Percent,
			Units_Numbered_List,
			Units_KM
		}

		public MgLocale()
		{
		}

		static MgLocale()
		{
			FMT_NO_SECONDS = 1024;
			FMT_USE_24HOUR = 512;
			FMT_TIME_MARKER = 256;
			FMT_LONG_DATE = 2;
			FMT_SHORT_DATE = 1;
			DEFAULT_DATE_FLAGS = 1;
			// 1536 is 512 | 1024 (24-hour, no seconds), and 1537 adds the short-date bit.
			DEFAULT_TIME_FLAGS = 1536;
			DEFAULT_DATE_TIME_FLAGS = 1537;
		}
	}
}

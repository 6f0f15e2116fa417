/*
 * Holds twelve MgSunMonth grids, January first, together with the day and time intervals they were
 * built with.
 */
namespace BelroVel
{
	public class MgSunYear<T> : SunYear.ISunYear<T>
	{
		public static int COUNT_MONTHS = 12;

		private MgSunMonth<T>[] mMonths;

		private int mDayInterval;

		private int mTimeInterval;

		public virtual SunYear.ISunMonth<T>[] Months
		{
			get
			{
				SunYear.ISunMonth<T>[] result = mMonths;
				return result;
			}
		}

		public virtual int DayInterval
		{
			get
			{
				int result = mDayInterval;
				return result;
			}
		}

		public virtual int TimeInterval
		{
			get
			{
				int result = mTimeInterval;
				return result;
			}
		}

		/// <summary>
		/// year supplies the year of each month by index and needs at least twelve entries. A year
		/// divisible by 4 gives February an extra day.
		/// </summary>
		public unsafe MgSunYear(float latitude, float longitude, float timeZone, int[] year, int dayInterval, int timeInterval)
		{
			this.mMonths = new MgSunMonth<T>[12];
			for (int i = 0; i < 12; i++)
			{
				this.mMonths[i] = new MgSunMonth<T>((SunYearUtil.Months)i, latitude, longitude, timeZone, year[i], dayInterval, timeInterval);
			}
			this.mDayInterval = dayInterval;
			this.mTimeInterval = timeInterval;
		}

		/// <summary>
		/// Builds every month with MgSunMonth's common year, so February gets no extra day.
		/// </summary>
		public MgSunYear(float latitude, float longitude, float timeZone, int dayInterval, int timeInterval)  {
			this.mMonths = new MgSunMonth<T>[12];
			for (int i = 0; i < 12; i++)
			{
				this.mMonths[i] = new MgSunMonth<T>((SunYearUtil.Months)i, latitude, longitude, timeZone, dayInterval, timeInterval);
			}
			this.mDayInterval = dayInterval;
			this.mTimeInterval = timeInterval;
		}
	}
}

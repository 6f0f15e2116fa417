using System;

namespace BelroVel
{
	public class MgSunMonth<T> : SunYear.ISunMonth<T>
	{
		private SunYearUtil.Months mMonth;

		private MgSunDay<T>[] mDays;

		private int mLeftOverDaysInMonth;

		private int mDayInterval;

		/// <summary>
		/// A year that is not a leap year, for months built without a year of their own.
		/// </summary>
		private const int COMMON_YEAR = 2001;

		/// <summary>
		/// The month's days (February has 29 when year is divisible by 4, the leap rule SolarPos
		/// uses) in slots of dayInterval days; the last slot also takes the leftover days. Each
		/// slot is one day whose sunrise and sunset are those of the slot's middle day, with one
		/// interval of timeInterval minutes for each part of the hours from the sunrise hour to the
		/// sunset hour, and none when the sun does not rise.
		/// </summary>
		public unsafe MgSunMonth(SunYearUtil.Months month, float latitude, float longitude, float timeZone, int year, int dayInterval, int timeInterval)
		{
			int daysInMonth = SunYearUtil.DaysInMonth(month);
			if (month == SunYearUtil.Months.February && year % 4 == 0)
			{
				daysInMonth++;
			}
			mMonth = month;
			mDayInterval = dayInterval;
			mLeftOverDaysInMonth = daysInMonth % dayInterval;
			mDays = new MgSunDay<T>[daysInMonth / dayInterval];
			double* sunn = stackalloc double[8];
			for (int d = 0; d < mDays.Length; d++)
			{
				InsolationUtil.SolarPos(year, (int)month + 1, d * dayInterval + 1 + dayInterval / 2, 12, 0.0, latitude, longitude, timeZone, sunn);
				float sunRise = (float)Math.Max(sunn[4], 0.0);
				float sunSet = (float)Math.Min(sunn[5], 23.999);
				int sunRiseHour = (int)sunRise;
				int sunSetHour = (int)sunSet;
				int countIntervals = sunSet > sunRise ? (sunSetHour - sunRiseHour + 1) * 60 / timeInterval : 0;
				mDays[d] = new MgSunDay<T>(sunRise, sunSet, sunRiseHour, sunSetHour, countIntervals);
			}
		}

		/// <summary>
		/// The same for a month of a year that is not a leap year.
		/// </summary>
		public MgSunMonth(SunYearUtil.Months month, float latitude, float longitude, float timeZone, int dayInterval, int timeInterval)
			: this(month, latitude, longitude, timeZone, COMMON_YEAR, dayInterval, timeInterval)
		{
		}

		public virtual SunYear.ISunDay<T>[] Days
		{
			get
			{
				SunYear.ISunDay<T>[] result = mDays;
				return result;
			}
		}

		public virtual int LeftOverDays
		{
			get
			{
				int result = mLeftOverDaysInMonth;
				return result;
			}
		}

		public virtual int ActualDaysInMonth
		{
			get
			{
				int result = SunYearUtil.DaysInMonth(mMonth);
				return result;
			}
		}

		/// <summary>
		/// Every day slot covers mDayInterval days, and the last slot also absorbs the leftover
		/// days. For example, interval 4 with 3 left over makes the last slot count 7.
		/// </summary>
		public virtual int GetTotalDaysInDayInterval(int d)
		{
			int days = mDayInterval;
			if (d == mDays.Length - 1)
			{
				days += mLeftOverDaysInMonth;
			}
			int result = days;
			return result;
		}
	}
}

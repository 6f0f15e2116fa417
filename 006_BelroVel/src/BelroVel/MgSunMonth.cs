namespace BelroVel
{
	public class MgSunMonth<T> : SunYear.ISunMonth<T>
	{
		private SunYearUtil.Months mMonth;

		private MgSunDay<T>[] mDays;

		private int mLeftOverDaysInMonth;

		private int mDayInterval;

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

/*
 * Numbers the months 0..11, with NUM_MONTHS as the count, and gets each month's length from
 * NativeModule by that number.
 */
namespace BelroVel
{
	public class SunYearUtil
	{
		public enum Months
		{
			January,
			February,
			March,
			April,
			May,
			June,
			July,
			August,
			September,
			October,
			November,
			December,
			NUM_MONTHS
		}

		public SunYearUtil()
		{
		}

		public static int DaysInMonth(SunYearUtil.Months month)
		{
			int days = NativeModule.DaysInMonth((int)month);
			return days;
		}
	}
}

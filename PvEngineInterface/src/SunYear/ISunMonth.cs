namespace SunYear
{
    public interface ISunMonth<T>
    {
        /// <summary>
        /// Entries may each stand for several calendar days when the year's DayInterval exceeds
        /// one, so Length can be smaller than the calendar month.
        /// </summary>
        ISunDay<T>[] Days { get; }

        /// <summary>
        /// Number of (leftover) days that should go into the Days array
        /// during the month.  If the value is -1, then this month is in a regular year and
        /// it should have N * 24/DayInterval number of days.
        /// </summary>
        int LeftOverDays { get; }

        /// <summary>
        /// Gets the total day under the day interval at index d after 
        /// taking into account the leap year.
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        int GetTotalDaysInDayInterval(int d);

        /// <summary>
        /// Actual number of days in Days array (after taking into account of
        /// leap year and day interval).
        /// </summary>
        int ActualDaysInMonth { get; }
    }
}

namespace SunYear
{
    public interface ISunYear<T>
    {
        /// <summary>
        /// One entry per month.
        /// </summary>
        ISunMonth<T>[] Months { get; }

        /// <summary>
        /// How many 24 hour period is represented in one day
        /// </summary>
        int DayInterval { get; }

        /// <summary>
        /// How many time interval is represented in one "day"
        /// </summary>
        int TimeInterval { get; }
    }
}

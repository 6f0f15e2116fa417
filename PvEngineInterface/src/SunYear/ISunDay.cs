namespace SunYear
{
    public interface ISunDay<T>
    {
        /// <summary>
        /// time of sunrise in seconds since midnight
        /// </summary>
        float SunRise { get; }

        /// <summary>
        /// time of sunset in seconds since midnight
        /// </summary>
        float SunSet { get; }

        /// <summary>
        /// SunRiseHour and SunSetHour give whole hours, while SunRise and SunSet are in seconds
        /// since midnight.
        /// </summary>
        int SunRiseHour { get; }

        int SunSetHour { get; }

        /// <summary>
        /// Length is set by the year's TimeInterval.
        /// </summary>
        T[] Intervals { get; }  
    }
}

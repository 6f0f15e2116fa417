namespace ManagedCore.Weather.WeatherDataModels
{
    /// <summary>
    /// Element and attribute names of the weather station index file, read alongside the "State",
    /// "Station" and "Name" names that State and Station use.
    /// </summary>
    public static class WEATHER
    {
        public const string REGION = "Region";
        public const string STATE = "State";
        public const string NAME = "Name";
    }
}

namespace ManagedCore.Weather.Meteonorm
{
    /// <summary>
    /// Settings of the altitude web service that MeteonormWeatherDataConverter asks: the request URL
    /// format (filled with longitude, latitude, ApiKey, -1, true), its key, and the names in the
    /// XML reply. The service's address, key and reply format are not part of this program, so all
    /// start empty: the request then fails and the converter takes its -999 altitude path.
    /// </summary>
    public static class GoogleLocationServiceTypes
    {
        public static string UrlFormat { get; set; } = string.Empty;
        public static string ApiKey { get; set; } = string.Empty;
        public static string ElementResult { get; set; } = string.Empty;
        public static string ElementStatus { get; set; } = string.Empty;
        public static string ElementValue { get; set; } = string.Empty;
        public static string StatusOk { get; set; } = string.Empty;
    }
}

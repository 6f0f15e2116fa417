namespace ManagedCore
{
    /// <summary>
    /// This enum defines the possible construction unit systems.
    /// </summary>
    public enum UnitSystem
    {
        /// <summary>
        /// Explicit values keep stored settings meaning the same if members move.
        /// </summary>
        Imperial = 0,
        Metric = 1
    }
}

namespace ManagedCore
{
    /// <summary>
    /// This enum defines the possible unit types.
    /// </summary>
    public enum UnitType
    {
        Distance = 0,
        Angle = 1,
        Temperature = 2,
        /// <summary>
        /// None comes last at 3, so zero means Distance.
        /// </summary>
        None = 3
    }
}

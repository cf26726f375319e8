namespace BelveZa.Concrete.Library.Enums
{
    /// <summary>
    /// How to include effect of confiment for columns (ref. EN1992-1-1 6.2.4(4))
    /// </summary>
    public enum ConfinedReinforcementForCompressionMethod
    {
        /// <summary>
        /// Auto leaves the choice to the calculation, while True and False force the result.
        /// </summary>
        Auto,
        True,
        False
    }
}

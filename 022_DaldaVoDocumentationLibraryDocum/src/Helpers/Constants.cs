namespace DaldaVo.Documentation.Library.Documentation.Helpers
{
    /// <summary>
    /// Sizes shared by the table height estimates.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// Points added for each table row (borders and padding), the 0.75 the other tables use.
        /// </summary>
        internal const double LineHeightPadding = 0.75;
    }
}

namespace DaldaVo.DataModels.DeprecatedDataModels.V10.LoadCombinations
{
    /// <summary>
    /// data model for a load case and its factor within a load combination
    /// </summary>
    internal class LoadCaseAndFactor
    {
        /// <summary>
        /// Refers to a load case by its name, so it must match a LoadCase Name exactly.
        /// </summary>
        public string LoadCase { get; set; }

        /// <summary>
        /// Multiplier on the load case; null when the file omits it.
        /// </summary>
        public double? Factor { get; set; }
    }
}

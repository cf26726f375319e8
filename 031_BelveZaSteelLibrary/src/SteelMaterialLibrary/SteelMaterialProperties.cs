namespace BelveZa.Steel.Material.Library
{
    /// <summary>
    /// Material constants of structural steel, EN 1993-1-1 3.2.6 (SI units).
    /// </summary>
    public static class SteelMaterialProperties
    {
        /// <unit name="Pa"/>
        public const double YoungsModulus = 210e9;
        /// <unit name="-"/>
        public const double PoissonsRatio = 0.3;
        /// <unit name="kg/m³"/>
        public const double Density = 7850;
    }
}

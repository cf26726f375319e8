using BelveZa.Concrete.Library.Enums;

namespace BelveZa.Concrete.Library.NationalAnnex.NONA.Section8_3_MandrelDiameters
{
    /// <summary>
    /// Table NA.8.1N(c) - Minimum mandrel diameters for bar bends (and for anchorages and loops in sheets and mats)
    /// </summary>
    internal static class TableNA8_1N_c
    {
        private static readonly SortedDictionary<double, double> _b500NC = new()
        {
            { 6, 16 },
            { 8, 20 },
            { 10, 25 },
            { 12, 32 },
            { 14, 40 },
            { 16, 50 },
            { 20, 80 },
            { 25, 125 },
            { 32, 160 },
        };

        private static readonly SortedDictionary<double, double> _b500NA = new()
        {
            { 5, 25 },
            { 6, 32 },
            { 7, 32 },
            { 8, 40 },
            { 10, 50 },
            { 11, 50 },
            { 12, 63 },
        };

        /// <summary>
        /// Returns minimum mandrel diameter in meters for given nominal bar diameter (meters) and steel class.
        /// Only ClassA and ClassC are supported; other values return NaN.
        /// </summary>
        internal static double GetMinimumMandrelDiameter(double nominelDiameter, ReinforcingSteelClass steelClass)
        {
            // Class C bars use the first table and Class A bars the second.
            var table =
                steelClass == ReinforcingSteelClass.ClassC ? _b500NC :
                steelClass == ReinforcingSteelClass.ClassA ? _b500NA :
                null;

            if (table == null) return double.NaN;

            // Convert meters → mm and round to avoid floating-point mismatch
            double diameterMm = Math.Round(nominelDiameter * 1000, 6);

            // Rounds up to the next tabulated diameter. Example: 9 mm in class C maps to the 10 mm
            // row and gives 0.025 m.
            var match = table.FirstOrDefault(item => item.Key >= diameterMm);
            // A default pair has key 0, meaning the diameter is larger than the largest table
            // entry; NaN is returned.
            if (match.Key == 0) return double.NaN;

            return match.Value / 1000;
        }
    }
}

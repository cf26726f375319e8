/*
 * Static price lookup per concrete grade key, where "Custom" shares the C30 price; a key outside
 * the table makes the indexer throw KeyNotFoundException.
 */
namespace PolyOptimization.Data
{
    public static class PriceData
    {
        public static Dictionary<string, double> ConcretePrices = new Dictionary<string, double>
        {
            { "C16", 850.0 },
            { "C20", 950.0 },
            { "C25", 1050.0 },
            { "C30", 1250.0 },
            { "C35", 1350.0 },
            { "C40", 1450.0 },
            { "Custom", 1250.0 }
        };

        public static double ReinforcementPrice = 6000;
    }
}

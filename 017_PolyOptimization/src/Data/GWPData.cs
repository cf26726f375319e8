/*
 * Static lookup of GWP figures per concrete grade key, with "Custom" mapped to the same figure as
 * C30, plus one figure for reinforcement.
 */
namespace PolyOptimization.Data
{
    public static class GWPData
    {
        public static Dictionary<string, double> ConcreteGWP = new Dictionary<string, double>
        {
            { "C16", 200.0 },
            { "C20", 227.0 },
            { "C25", 253.0 },
            { "C30", 294.0 },
            { "C35", 311.0 },
            { "C40", 441.0 },
            { "Custom", 294.0 }
        };

        public static double ReinforcementGWP = 684;
    }
}

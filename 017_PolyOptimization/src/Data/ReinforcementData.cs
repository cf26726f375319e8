/*
 * Holds a single static density figure for reinforcement.
 */
namespace PolyOptimization.Data
{
    public static class ReinforcementData
    {
        public static double ReinforcementDensity = 7850;
    }
}

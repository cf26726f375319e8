/*
 * Reinforcement material by name, Young's modulus, yield strength and type; all four start null.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete
{
    internal class ReinforcementMaterial
    {
        public string Name { get; set; }
        public double? YoungsModulus { get; set; }
        public double? YieldStrength { get; set; }

        public ReinforcementType? Type { get; set; }
    }
}

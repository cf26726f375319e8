/*
 * Stores a reinforcement grade by value, with name, Young's modulus, yield strength and type, and
 * serves both longitudinal bars and stirrups.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete
{
    internal class ReinforcementMaterial
    {
        public string? Name { get; set; }
        public double? YoungsModulus { get; set; }
        public double? YieldStrength { get; set; }
        public ReinforcementType? Type { get; set; }
    }
}

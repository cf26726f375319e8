/*
 * Describes reinforcement steel by name, Young's modulus, yield strength and type; each value is
 * nullable.
 */
namespace DaldaVo.DataModels.Concrete
{
    public class ReinforcementMaterial
    {
        public string? Name { get; set; }
        public double? YoungsModulus { get; set; }
        public double? YieldStrength { get; set; }

        public ReinforcementType? Type { get; set; }
    }
}

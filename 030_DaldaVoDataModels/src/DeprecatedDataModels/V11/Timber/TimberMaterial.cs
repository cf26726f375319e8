/*
 * Stores a timber grade by value, with its name, type, strengths, stiffnesses and densities.
 * Bending and shear strength each have a general value plus separate edge and flat values suffixed
 * LVL. Young's modulus and shear modulus each appear as a plain value and as a characteristic one.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Timber
{
    internal class TimberMaterial
    {
        public string? Name { get; set; }
        public TimberType? Type { get; set; }
        public double? CharacteristicBendingStrength { get; set; }
        public double? CharacteristicEdgeBendingStrengthLVL { get; set; }
        public double? CharacteristicFlatBendingStrengthLVL { get; set; }
        public double? CharacteristicShearStrength { get; set; }
        public double? CharacteristicEdgeShearStrengthLVL { get; set; }
        public double? CharacteristicFlatShearStrengthLVL { get; set; }
        public double? YoungsModulus { get; set; }
        public double? CharacteristicYoungsModulus { get; set; }
        public double? ShearModulus { get; set; }
        public double? CharacteristicShearModulus { get; set; }
        public double? MeanDensity { get; set; }
        public double? CharacteristicDensity { get; set; }
        public double? CharacteristicTensileStrength { get; set; }
        public double? CharacteristicCompressionStrength { get; set; }
    }
}

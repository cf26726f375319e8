/*
 * A timber grade's name and type, plus its strength, stiffness and density values, all nullable.
 * Bending and shear each have a general strength beside separate edge and flat values marked LVL.
 * Young's and shear moduli are each stored as both a plain and a characteristic value.
 */
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Timber;

internal class TimberMaterial
{
    public string? Name { get; set; } = null;
    public TimberType? Type { get; set; }= null;
    public double? CharacteristicBendingStrength { get; set; } = null;
    public double? CharacteristicEdgeBendingStrengthLVL { get; set; } = null;
    public double? CharacteristicFlatBendingStrengthLVL { get; set; } = null;
    public double? CharacteristicShearStrength { get; set; } = null;
    public double? CharacteristicEdgeShearStrengthLVL { get; set; } = null;
    public double? CharacteristicFlatShearStrengthLVL { get; set; } = null;
    public double? YoungsModulus { get; set; } = null;
    public double? CharacteristicYoungsModulus { get; set; } = null;
    public double? ShearModulus { get; set; } = null;
    public double? CharacteristicShearModulus { get; set; } = null;
    /// <summary>
    /// Density is kept as both a mean and a characteristic value.
    /// </summary>
    public double? MeanDensity { get; set; } = null;
    public double? CharacteristicDensity { get; set; } = null;
    public double? CharacteristicTensileStrength { get; set; } = null;
    public double? CharacteristicCompressionStrength { get; set; } = null;
}

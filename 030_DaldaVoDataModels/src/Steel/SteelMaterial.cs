/*
 * A named steel grade with Young's modulus and yield stress.
 */
namespace DaldaVo.DataModels.Steel;

public class SteelMaterial
{
    #region Properties

    public string? Name { get; set; }
    public double? YoungsModulus { get; set; }
    public double? YieldStress { get; set; }

    #endregion
}

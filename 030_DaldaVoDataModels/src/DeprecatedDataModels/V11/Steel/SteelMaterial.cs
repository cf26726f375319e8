/*
 * Stores a steel grade by value, with a name, Young's modulus and yield stress, so a file carries
 * the numbers itself.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Steel
{
    internal class SteelMaterial
    {
        public string? Name { get; set; }
        public double? YoungsModulus { get; set; }
        public double? YieldStress { get; set; }
    }
}

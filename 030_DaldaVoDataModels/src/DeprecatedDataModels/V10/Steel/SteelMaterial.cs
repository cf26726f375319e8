/*
 * Names a steel grade and holds its Young's modulus and yield stress.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Steel
{
    internal class SteelMaterial
    {
        public string Name { get; set; }

        public double? YoungsModulus { get; set; }

        public double? YieldStress { get; set; }
    }
}

/*
 * Stirrup material, spacing and diameter; Material stays null until it is assigned.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete
{
    internal class Stirrups
    {
        public ReinforcementMaterial Material { get; set; }
        public double? Spacing { get; set; }
        public double? Diameter { get; set; }
    }
}

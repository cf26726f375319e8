/*
 * Holds a stirrup set with its own ReinforcementMaterial, separate from the longitudinal bars'
 * material, plus spacing and diameter.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete
{
    internal class Stirrups
    {
        public ReinforcementMaterial? Material { get; set; }
        public double? Spacing { get; set; }
        public double? Diameter { get; set; }
    }
}

/*
 * Stirrup material, spacing and diameter; on a new instance all three are null.
 */
namespace DaldaVo.DataModels.Concrete
{
    public class Stirrups
    {
        public ReinforcementMaterial? Material { get; set; }
        public double? Spacing { get; set; }
        public double? Diameter { get; set; }
    }
}

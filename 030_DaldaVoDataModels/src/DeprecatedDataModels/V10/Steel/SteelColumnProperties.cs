/*
 * Pairs an optional steel section name with an optional steel grade.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Steel
{
    internal class SteelColumnProperties
    {
        public string? SectionName { get; set; }

        public SteelMaterial? SteelGrade { get; set; }
    }
}

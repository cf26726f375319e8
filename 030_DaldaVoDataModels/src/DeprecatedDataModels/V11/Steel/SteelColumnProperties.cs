/*
 * Names a steel section by string and stores a full SteelMaterial object as its grade.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Steel
{
    internal class SteelColumnProperties
    {
        public string? SectionName { get; set; }
        public SteelMaterial? SteelGrade { get; set; }
    }
}

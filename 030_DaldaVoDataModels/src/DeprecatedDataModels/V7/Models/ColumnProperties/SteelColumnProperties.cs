namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Models.ColumnProperties;

using DaldaVo.DataModels.DeprecatedDataModels.V7.Models.Materials.Steel;

/// <summary>
/// A steel column given by its section name and steel grade.
/// </summary>
internal class SteelColumnProperties : ColumnProperties
{
    public string SectionName { get; set; } = "HE300B";

    public SteelGrade SteelGrade { get; set; } = StandardSteelGrade.S355;
}

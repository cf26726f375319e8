namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models.ColumnProperties;

using DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Materials.Timber;

/// <summary>
/// A timber column given by its section and timber grade.
/// </summary>
internal class TimberColumnProperties : ColumnProperties
{
    public string SectionName { get; set; } = "195x195";

    public TimberGrade TimberGrade { get; set; } = StandardTimberGrade.C24;
}

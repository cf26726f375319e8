/*
 * A steel column's section name and its steel grade.
 */
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Steel;

internal class SteelColumnProperties
{
    public string? SectionName { get; set; } = null;
    public SteelMaterial? SteelGrade { get; set; } = null;
}

/*
 * A timber column's section name and its timber material grade.
 */
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Timber;

internal class TimberColumnProperties
{
    public string? SectionName { get; set; }
    public TimberMaterial? TimberGrade { get; set; } = null;
}

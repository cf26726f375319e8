/*
 * A steel column: a section name plus a steel material object.
 */
namespace DaldaVo.DataModels.Steel;

public class SteelColumnProperties
{
    #region Properties

    public string? SectionName { get; set; }
    public SteelMaterial? SteelGrade { get; set; }

    #endregion
}

/*
 * A timber column: a section name plus a timber material object.
 */
namespace DaldaVo.DataModels.Timber;

public class TimberColumnProperties
{
    #region Properties

    public string? SectionName { get; set; }
    public TimberMaterial? TimberGrade { get; set; }

    #endregion
}

/*
 * Names a timber section by string and stores a full TimberMaterial object as its grade.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Timber
{
    internal class TimberColumnProperties
    {
        public string? SectionName { get; set; }
        public TimberMaterial? TimberGrade { get; set; }
    }
}

/*
 * Pairs an optional timber section name with an optional timber grade.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Timber
{
    internal class TimberColumnProperties
    {
        public string? SectionName { get; set; }

        public TimberMaterial? TimberGrade { get; set; }
    }
}

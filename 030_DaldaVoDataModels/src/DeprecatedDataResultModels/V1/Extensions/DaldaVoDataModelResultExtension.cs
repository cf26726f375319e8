/*
 * Builds a V1 result from the Results model by copying the six fields V1 has by name, nulls
 * included. Fields that V1 lacks are not carried over.
 */
namespace DaldaVo.DataModels.DeprecatedDataResultModels.V1.Extensions
{
    internal static class DaldaVoDataModelResultExtension
    {
        /// <summary>
        /// The receiver is dereferenced directly, so calling this on a null model throws a
        /// NullReferenceException.
        /// </summary>
        internal static DaldaVoDataModelResult ToV1(this Results.DaldaVoDataModelResult dataModel)
        {
            return new DaldaVoDataModelResult()
            {
                DeflectionUtilization = dataModel.DeflectionUtilization,
                FireUtilization = dataModel.FireUtilization,
                ULSUtilization = dataModel.ULSUtilization,
                CrackWidthUtilization = dataModel.CrackWidthUtilization,
                StressInRebarsUtilization = dataModel.StressInRebarsUtilization,
                SectionChecksIsOk = dataModel.SectionChecksIsOk,

            };

        }
    }
}

/*
 * Converts a current result into the deprecated V2 result model by copying matching fields.
 */
namespace DaldaVo.DataModels.Results
{
    internal static class DaldaVoDataModelResultExtension
    {
        internal static DeprecatedDataResultModels.V2.DaldaVoDataModelResult ToV2(this DaldaVoDataModelResult dataModel)
        {
            // Only the six utilization values and the section check flag are copied. The load
            // combination results, load case results and error messages are not set. A null
            // dataModel throws a NullReferenceException on its first access.
            return new DeprecatedDataResultModels.V2.DaldaVoDataModelResult()
            {
                DeflectionUtilization = dataModel.DeflectionUtilization,
                FireUtilization = dataModel.FireUtilization,
                ULSUtilization = dataModel.ULSUtilization,
                ALSUtilization = dataModel.ALSUtilization,
                CrackWidthUtilization = dataModel.CrackWidthUtilization,
                StressInRebarsUtilization = dataModel.StressInRebarsUtilization,
                SectionChecksIsOk = dataModel.SectionChecksIsOk,
            };
        }
    }
}

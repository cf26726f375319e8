/*
 * Serializes a calculation result as a versioned results string: V1, V2 and V3 map to versions 1,
 * 2 and 3. A null type returns null, and any other value throws.
 */
using DaldaVo.Connector.Enums;
using DaldaVo.DataModels.Services;
using DaldaVo.Library.Adapters;
using DaldaVo.Library.Models.Results;

namespace DaldaVo.DesktopUI.API
{
    internal static class DaldaVoResultExtensions
    {
        internal static string ConvertToResults(this DaldaVoResult result, ResultsModelType? resultsModelType)
        {
            if (!resultsModelType.HasValue)
                return null;

            switch (resultsModelType)
            {
                case ResultsModelType.V1:
                    return ConvertToResultsString(result, 1);
                case ResultsModelType.V2:
                    return ConvertToResultsString(result, 2);
                case ResultsModelType.V3:
                    return ConvertToResultsString(result, 3);
                default:
                    throw new System.Exception($"Unknown ResultsModelType - {resultsModelType}");
            }
        }

        /// <summary>
        /// Adapts the result to its data form first, because the string conversion takes that form
        /// plus the version number.
        /// </summary>
        private static string ConvertToResultsString(DaldaVoResult result, int version)
        {
            var resultDataModel = ResultsToDataModelResultAdapter.GetDataModelResult(result);
            return DataAccessService.ConvertResultToString(resultDataModel, version);
        }
    }
}

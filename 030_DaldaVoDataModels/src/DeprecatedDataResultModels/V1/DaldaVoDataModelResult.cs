/*
 * Holds the first result format: one nullable utilization value for each design check plus a
 * nullable overall section check flag.
 */
namespace DaldaVo.DataModels.DeprecatedDataResultModels.V1
{
    internal class DaldaVoDataModelResult
    {
        public double? ULSUtilization { get; set; }
        public double? FireUtilization { get; set; }
        public double? DeflectionUtilization { get; set; }
        public double? CrackWidthUtilization { get; set; }
        public double? StressInRebarsUtilization { get; set; }
        public bool? SectionChecksIsOk { get; set; }
    }
}

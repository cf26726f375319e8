/*
 * Holds the second result format, which adds an ALS utilization to the V1 fields and exposes its
 * version through the savable result interface.
 */
using DaldaVo.DataModels.Internals;

namespace DaldaVo.DataModels.DeprecatedDataResultModels.V2
{
    internal class DaldaVoDataModelResult : ISavableDaldaVoDataModelResult
    {
        /// <summary>
        /// This property has no setter, so it always reads 2, and deserialization leaves any
        /// incoming version value unused.
        /// </summary>
        public int Version { get; } = 2;
        public double? ULSUtilization { get; set; }
        public double? FireUtilization { get; set; }
        public double? ALSUtilization { get; set; }
        public double? DeflectionUtilization { get; set; }
        public double? CrackWidthUtilization { get; set; }
        public double? StressInRebarsUtilization { get; set; }
        public bool? SectionChecksIsOk { get; set; }
    }
}

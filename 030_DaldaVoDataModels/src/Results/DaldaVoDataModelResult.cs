/*
 * Gathers results for each load combination and each load case, a utilization value for each
 * check, a flag for the section checks and the concrete section error messages.
 */
using System;
using System.Collections.Generic;

namespace DaldaVo.DataModels.Results
{
    public class DaldaVoDataModelResult : Internals.ISavableDaldaVoDataModelResult
    {
        public IEnumerable<Models.LoadCombinationResult> LoadCombinationResults { get; set; }

        public IEnumerable<Models.LoadCaseResult> LoadCaseResults { get; set; }

        public double? ULSUtilization { get; set; }

        public double? FireUtilization { get; set; }

        public double? ALSUtilization { get; set; }

        public double? DeflectionUtilization { get; set; }

        public double? CrackWidthUtilization { get; set; }

        public double? StressInRebarsUtilization { get; set; }

        public bool? SectionChecksIsOk { get; set; }

        public IEnumerable<string> ConcreteSectionErrorMessages { get; set; }

        /// <summary>
        /// The version is fixed at 3 and read-only, unlike the init-settable versions of the
        /// internal savable types. ToV2 produces the deprecated V2 form.
        /// </summary>
        public int Version => 3;
    }
}

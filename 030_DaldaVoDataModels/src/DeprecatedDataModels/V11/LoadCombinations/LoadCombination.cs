/*
 * Describes a named load combination that lists factored load cases by name, with an imperfection
 * and a load duration. It also holds optional serviceability checks, each a nullable flag paired
 * with its limit value.
 */
using System.Collections.Generic;

namespace DaldaVo.DataModels.DeprecatedDataModels.V11.LoadCombinations
{
    internal class LoadCombination
    {
        public string? Name { get; set; }
        public List<LoadCaseAndFactor>? LoadCasesAndFactors { get; set; }
        public ImperfectionType? Imperfection { get; set; }
        /// <summary>
        /// This uses the LoadDuration type from the LoadGroups namespace, the same type as
        /// LoadGroup.CustomLoadDuration.
        /// </summary>
        public LoadGroups.LoadDuration? LoadDuration { get; set; }

        public bool? DeflectionCheck { get; set; }
        public double? DeflectionLimit { get; set; }
        public bool? FinalDeflectionCheck { get; set; }

        public bool? CrackWidthCheck { get; set; }
        public double? CrackWidthLimit { get; set; }

        public bool? RelativeStressCheck { get; set; }
        public double? RelativeStressLimit { get; set; }
    }
}

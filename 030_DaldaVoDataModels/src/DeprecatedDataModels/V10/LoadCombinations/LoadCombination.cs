using System.Collections.Generic;
using DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups;

namespace DaldaVo.DataModels.DeprecatedDataModels.V10.LoadCombinations
{
    /// <summary>
    /// The check flags turn on their limits; a limit is carried even when its check is off.
    /// </summary>
    internal class LoadCombination
    {
        public string Name { get; set; }

        public List<LoadCaseAndFactor> LoadCasesAndFactors { get; set; }

        public ImperfectionType? Imperfection { get; set; }

        public LoadDuration? LoadDuration { get; set; }

        public bool? DeflectionCheck { get; set; }

        public double? DeflectionLimit { get; set; }

        public bool? FinalDeflectionCheck { get; set; }

        public bool? CrackWidthCheck { get; set; }

        public double? CrackWidthLimit { get; set; }

        /// <summary>
        /// Should relative stress check be performed (only used when LongitudinalReinforcement type of reinforcement is CarbonFibreStrip)
        /// </summary>
        /// <example>true</example>
        public bool? RelativeStressCheck { get; set; }

        /// <summary>
        /// limit of the relative stress check
        /// </summary>
        /// <example>150</example>
        public double? RelativeStressLimit { get; set; }
    }
}

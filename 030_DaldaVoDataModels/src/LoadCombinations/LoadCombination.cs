/*
 * Describes a named load combination made of a list of load case and factor pairs, plus optional
 * settings for imperfection, load duration and checks. Every setting other than the name and the
 * list is nullable, so null means unset rather than false or zero.
 */
using System.Collections.Generic;

namespace DaldaVo.DataModels.LoadCombinations
{
    public class LoadCombination
    {
        public string Name { get; set; }

        public List<LoadCaseAndFactor> LoadCasesAndFactors { get; set; }

        public ImperfectionType? Imperfection { get; set; }

        public double? ImperfectionFactor { get; set; }

        /// <summary>
        /// This uses the load duration enum from the load groups namespace.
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

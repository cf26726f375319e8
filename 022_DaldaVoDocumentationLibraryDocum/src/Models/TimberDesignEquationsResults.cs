/*
 * Holds timber design results. For each of the ULS, SLS, ALS and fire checks, a list pairs a
 * timber calculation with its load combination. It also holds a Section4_2_2Base calculator and a
 * kModfi value. Lists stay null until assigned.
 */
using BelveZa.Library.Models;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;
using BelveZa.Timber.Library.Models;

namespace DaldaVo.Documentation.Library.Documentation.Models
{
    public class TimberDesignEquationsResults : IDesignEquationsResults
    {
        public List<(ITimberCalculation, LoadCombination)> ULSDesignEquations { get; set; }
        public List<(ITimberCalculation, LoadCombination)> SLSDesignEquations { get; set; }
        public List<(ITimberCalculation, LoadCombination)> ALSDesignEquations { get; set; }
        public List<(ITimberCalculation, LoadCombination)> FireDesignEquations { get; set; }
        public Section4_2_2Base ReducedSectionCalculator { get; set; }
        public double kModfi { get; set; }
    }
}

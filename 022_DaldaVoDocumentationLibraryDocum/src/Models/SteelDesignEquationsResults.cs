/*
 * Holds steel design results for a report. For each of the ULS, SLS, ALS and fire checks, a list
 * pairs a steel calculation with its load combination. It also holds fire values: a critical steel
 * temperature, fire deflections and section fire properties.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace DaldaVo.Documentation.Library.Documentation.Models
{
    public class SteelDesignEquationsResults : IDesignEquationsResults
    {
        public List<(ISteelCalculation, LoadCombination)> ULSDesignEquations { get; set; }
        public List<(ISteelCalculation, LoadCombination)> SLSDesignEquations { get; set; }
        public List<(ISteelCalculation, LoadCombination)> ALSDesignEquations { get; set; }
        public List<(ISteelCalculation, LoadCombination)> FireDesignEquations { get; set; }
        /// <summary>
        /// Nullable, so a missing temperature stays distinct from 0.
        /// </summary>
        public double? CriticalSteelTemperatrue { get; set; }
        public double RelativeFireDeflection { get; set; }
        public double FireDeflection { get; set; }
        public SectionFireProperties SectionFireProperties { get; set; }
    }
}

/*
 * Holds the concrete design results for one report: for each of the ULS, SLS, ALS and fire checks,
 * a list pairing a concrete calculation with the load combination it belongs to. It also carries
 * an optional damaged-zones calculator and two message lists. No list has an initializer, so each
 * stays null until a caller assigns it.
 */
using BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;
using BelveZa.Library.Models;
using LoadCombination = BelveZa.Concrete.Library.Models.LoadCombination;
using BelveZa.Concrete.Library.Models;

namespace DaldaVo.Documentation.Library.Documentation.Models
{
    public class ConcreteDesignEquationsResults : IDesignEquationsResults
    {
        public List<(IConcreteCalculation, LoadCombination)> ULSDesignEquations { get; set; }
        public List<(IConcreteCalculation, LoadCombination)> SLSDesignEquations { get; set; }
        public List<(IConcreteCalculation, LoadCombination)> ALSDesignEquations { get; set; }
        public List<(IConcreteCalculation, LoadCombination)> FireDesignEquations { get; set; }
        /// <summary>
        /// Nullable, so readers must handle a missing calculator.
        /// </summary>
        public IDamagedZonesCalculator? DamagedZonesCalculator { get; set; }
        public List<string> ConcreteSectionChecksMessages { get; set; }
        public List<string> CalculationWarnings { get; set; }
    }
}

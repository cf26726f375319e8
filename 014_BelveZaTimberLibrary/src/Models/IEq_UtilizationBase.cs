/*
 * Common contract for utilization equations: a numeric utilization, plus a LaTeX equation either
 * plain or filled with results through an optional unit converter.
 */
using GarveZa.Library;

namespace BelveZa.Timber.Library.Models
{
    public interface IEq_UtilizationBase
    {
        
        double Utilization { get; }
        string EquationLatexString { get; }

        /// <summary>
        /// Returns the equation string, calculations
        /// </summary>
        string GetEquationLatexStringWithResults(
            IUnitConverter<GarveZa.Library.Units.Number>? unitConverter = null);
    }
}

/*
 * Contract for a calculation that reports input validity, an error message, its utilization and
 * whether it ran, plus a LaTeX rendering.
 */
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Library.Models;

public interface ICalculation
{
    public int EquationNo { get; }
    public string Description { get; }
    public string ErrorMessage { get; }
    public bool ValidInput { get; }
    public double Utilization { get; }
    public bool Calculated { get; }
    /// <summary>
    /// Callers may omit the converter, so implementations get null; the null-forgiving default only
    /// silences nullable warnings.
    /// </summary>
    public string GetUtilizationLatexStringWithResults(
        IUnitConverter<Number> unitConverter = null!
    );
}

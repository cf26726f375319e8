/*
 * Shear check result holding VEd, VRd and a utilization, plus its LaTeX equation, optionally
 * rendered with values through a unit converter.
 */
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear
{
    public interface IEq_ShearUtilization
    {
        string EquationLatexString { get; }
        double Utilization { get; }
        double VEd { get; }
        double VRd { get; }
        string GetEquationLatexStringWithResults(IUnitConverter<Number> unitConverter = default);
    }
}

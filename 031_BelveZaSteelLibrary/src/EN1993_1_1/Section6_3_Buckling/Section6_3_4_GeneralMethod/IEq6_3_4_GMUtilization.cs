/*
 * Describes a general-method utilization: the value, LaTeX and number text, and a results
 * rendering with an optional unit converter.
 */
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_4_GeneralMethod;
public interface IEq6_3_4_GMUtilization
{
    double Utilization { get; }

    string EquationLatexString { get; }

    string EquationNo { get; }

    string GetEquationLatexStringWithResults(IUnitConverter<Number> unitConverter = null);
}

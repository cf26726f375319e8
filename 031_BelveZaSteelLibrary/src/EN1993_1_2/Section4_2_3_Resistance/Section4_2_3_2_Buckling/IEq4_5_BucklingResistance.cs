/*
 * Declares a fire buckling resistance with Fy, Chi_fi, GammeMFi and NbfiRd, LaTeX and number text,
 * and a results rendering through a force unit converter.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling;
using BelveZa.Steel.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Buckling;
public interface IEq4_5_BucklingResistance
{
    string EquationLatexString { get; }

    string EquationNo { get; }

    double Fy { get; }
    double Chi_fi { get; }
    double GammeMFi { get; }
    double NbfiRd { get; }

    string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter);
}

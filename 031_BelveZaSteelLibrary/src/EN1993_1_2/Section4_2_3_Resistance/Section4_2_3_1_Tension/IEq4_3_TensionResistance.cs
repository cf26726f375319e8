/*
 * Declares a fire tension resistance: NfiRd alongside the ambient NRd and the Eq6_6_NplRd object,
 * the area and yield strength, the GammeM0 and GammeMFi factors, LaTeX and number text, and a
 * force-converted results rendering.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_3_Tension;
using BelveZa.Steel.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_1_Tension;
public interface IEq4_3_TensionResistance
{
    double A { get; }
    Eq6_6_NplRd Eq6_6_NplRd { get; }

    string EquationLatexString { get; }

    string EquationNo { get; }

    double Fy { get; }
    double GammeM0 { get; }
    double GammeMFi { get; }
    double NfiRd { get; }
    double NRd { get; }

    string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter);
}

/*
 * Declares a fire compression resistance with Fy, GammeMFi and NfiRd, LaTeX and number text, and a
 * results rendering through a force converter.
 */
using BelveZa.Steel.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Compression;
public interface IEq4_5_CompressionResistance
{
    string EquationLatexString { get; }
    string EquationNo { get; }
    double Fy { get; }
    double GammeMFi { get; }
    double NfiRd { get; }

    string GetEquationLatexStringWithResults(IUnitConverter<Force> unitConverter);
}

/*
 * Declares a fire lateral-torsional buckling resistance: the MbfiRd value, RTF, LaTeX and number
 * text, and a bending-moment-converted results rendering.
 */
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.LTBResistance;
public interface IEq_LTBResistance
{
    public double MbfiRd { get; }

    public string EquationRtfString { get; }

    /// <summary>
    /// LatexString
    /// </summary>
    public string EquationLatexString { get; }

    public string EquationNo { get; }

    public string GetEquationLatexStringWithResults(IUnitConverter<BendingMoment> unitConverter);
}

/*
 * Exposes a fire moment resistance MfiRd with RTF, LaTeX and number text, plus a results rendering
 * that converts bending moments for display.
 */
using BelveZa.Steel.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.MomentResistance;
public interface IEq_MomentResistance
{
    public double MfiRd { get; }

    public string EquationRtfString { get; }

    /// <summary>
    /// LatexString
    /// </summary>
    public string EquationLatexString { get; }

    public string EquationNo { get; }

    public string GetEquationLatexStringWithResults(IUnitConverter<BendingMoment> unitConverter);
}

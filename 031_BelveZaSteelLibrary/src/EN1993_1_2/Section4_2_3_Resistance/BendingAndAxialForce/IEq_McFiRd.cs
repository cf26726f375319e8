/*
 * Declares a fire-situation bending resistance with Fy, GammaMFi, Kp02_theta and McFiRd, equation
 * texts, and a results rendering through a bending-moment converter.
 */
using BelveZa.Steel.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.BendingAndAxialForce;
public interface IEq_McFiRd
{
    public double Fy { get; }
    public double GammaMFi { get; }
    public double Kp02_theta { get; }
    public double McFiRd { get; }

    string EquationLatexString { get; }

    string EquationRtfString { get; }

    string EquationNo { get; }

    string GetEquationLatexStringWithResults(IUnitConverter<BendingMoment> unitConverter);
}

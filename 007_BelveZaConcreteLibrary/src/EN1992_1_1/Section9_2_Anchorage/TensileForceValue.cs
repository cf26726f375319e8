/*
 * Pairs a section's position X with its clamped tensile force, and rates that force against the
 * available anchorage distance.
 */
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section9_2_Anchorage;
/// <summary>
/// Tensile force in the reinforcement at a beam section position.
/// </summary>
internal class TensileForceValue
{
    internal TensileForceValue(BeamSection beamSection, IConcreteDesignFactors designFactors)
    {
        var calculator = new TensileForceInReinforcementCalculator(beamSection, designFactors);
        TensileForce = calculator.EndAnchorageForce;
        X = beamSection.SectionalForce.X;
    }
    public double TensileForce { get; }
    public double X { get; }

    internal double GetShearInReínforcement(double endLength, double referencePoint)
    {
        // Distances under 0.001 divide by 1e-5 instead, which keeps the ratio finite but very
        // large. For example, 200 at 0.3 with endLength 0.1 gives 500.
        double length = Math.Abs(X - referencePoint) + endLength;
        if (length < 0.001)
            return TensileForce / 1e-5;

        return TensileForce / length;
    }
}

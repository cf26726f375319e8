/*
 * Stirrup shear check for the Y direction. It passes Vy2 to the base as the design shear, takes
 * the stirrup area from GetAswYShear, and supplies a section calculator for bending about z; the
 * base class calls both overrides.
 */
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;


namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups;

public class Section6_2_3_WithStirrups_YAxis : Section6_2_3_WithStirrups_Base
{
    public override string Description { get; } = "Shear Capacity - Stirrups Y-Axis (EN 1992-1-1 6.2.3)";

    internal Section6_2_3_WithStirrups_YAxis(BeamSection beamSection, IConcreteDesignFactors designFactors) : base(beamSection, designFactors, beamSection.SectionalForce.Vy2)
    {

    }

    protected override double GetAsw()
    {
        return BeamSection.ConcreteSection.GetAswYShear();
    }

    /// <summary>
    /// Shear along Y is paired with Mz bending, so only NEd, MzEd and its value type go to the
    /// calculator, and My is left out.
    /// </summary>
    protected override BendingMomentCapacity.Library.ConcreteSectionCalculator GetConcreteSectionCalculator()
    {
        return ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMzBending(GammaC, GammaS, BeamSection.SectionalForce.NEd, BeamSection.SectionalForce.MzEd, BeamSection.SectionalForce.MzEdValueType, AlphaCC);
    }
}

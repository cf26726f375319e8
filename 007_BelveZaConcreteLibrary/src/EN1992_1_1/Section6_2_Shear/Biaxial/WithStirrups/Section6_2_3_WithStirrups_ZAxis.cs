/*
 * Stirrup shear check for the Z direction. It passes Vz2 to the base as the design shear, takes
 * the stirrup area from GetAswZShear, and supplies a section calculator for bending about y; the
 * base class calls both overrides.
 */
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;


namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups;

public class Section6_2_3_WithStirrups_ZAxis : Section6_2_3_WithStirrups_Base
{
    public override string Description { get; } = "Shear Capacity - Stirrups Z-Axis (EN 1992-1-1 6.2.3)";

    internal Section6_2_3_WithStirrups_ZAxis(BeamSection beamSection, IConcreteDesignFactors designFactors) : base(beamSection, designFactors, beamSection.SectionalForce.Vz2)
    {

    }

    protected override double GetAsw()
    {
        return BeamSection.ConcreteSection.GetAswZShear();
    }

    /// <summary>
    /// Shear along Z is paired with My bending, so only NEd, MyEd and its value type go to the
    /// calculator, and Mz is left out.
    /// </summary>
    protected override BendingMomentCapacity.Library.ConcreteSectionCalculator GetConcreteSectionCalculator()
    {
        return ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMyBending(GammaC, GammaS, BeamSection.SectionalForce.NEd, BeamSection.SectionalForce.MyEd, BeamSection.SectionalForce.MyEdValueType, AlphaCC);
    }
}

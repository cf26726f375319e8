/*
 * Concrete shear check without stirrups for the Y direction. It passes VyEd to the base as the
 * design shear, takes bw from GetBwShearY, and supplies a calculator for bending about z, so that
 * Asl and d follow Mz; the base constructor calls both overrides.
 */
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;


namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithoutStirrups;

public class Section6_2_2_WithoutStirrups_YAxis : Section6_2_2_WithoutStirrups_Base
{
    public override string Description { get; } = "Shear Capacity Y-Axis (EN 1992-1-1 6.2.2)";


    internal Section6_2_2_WithoutStirrups_YAxis(BeamSection beamSection, IConcreteDesignFactors designFactors, DesignSettings designSettings) : base(beamSection, designFactors, designSettings, beamSection.SectionalForce.VyEd)
    {

    }

    /// <summary>
    /// Only NEd, MzEd and its value type go to the calculator, and My is left out.
    /// </summary>
    protected override BendingMomentCapacity.Library.ConcreteSectionCalculator GetConcreteSectionCalculator()
    {
        return ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMzBending(GammaC, GammaS, BeamSection.SectionalForce.NEd, BeamSection.SectionalForce.MzEd, BeamSection.SectionalForce.MzEdValueType, AlphaCC);
    }

    protected override double GetBw()
    {
        return ConcreteSection.GetBwShearY();
    }
}

/*
 * Concrete shear check without stirrups for the Z direction. It passes VzEd to the base as the
 * design shear, takes bw from GetBwShearZ, and supplies a calculator for bending about y, so that
 * Asl and d follow My; the base constructor calls both overrides.
 */
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;


namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithoutStirrups;

public class Section6_2_2_WithoutStirrups_ZAxis : Section6_2_2_WithoutStirrups_Base
{
    public override string Description { get; } = "Shear Capacity Z-Axis (EN 1992-1-1 6.2.2)";

    internal Section6_2_2_WithoutStirrups_ZAxis(BeamSection beamSection, IConcreteDesignFactors designFactors, DesignSettings designSettings) : base(beamSection, designFactors, designSettings, beamSection.SectionalForce.VzEd)
    {

    }

    /// <summary>
    /// Only NEd, MyEd and its value type go to the calculator, and Mz is left out.
    /// </summary>
    protected override BendingMomentCapacity.Library.ConcreteSectionCalculator GetConcreteSectionCalculator()
    {
        return ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMyBending(GammaC, GammaS, BeamSection.SectionalForce.NEd, BeamSection.SectionalForce.MyEd, BeamSection.SectionalForce.MyEdValueType, AlphaCC);

    }

    protected override double GetBw()
    {
        return ConcreteSection.GetBwShearZ();
    }
}

/*
 * Concrete-strut check for shear along Z. It passes VzEd to the base, takes the lever arm from
 * bending about My with NEd and MyEd, and uses the web width from GetBwShearZ.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups;

//Section 6.2.3
public class Section6_2_3_WithStirrupsConcrete_ZAxis : Section6_2_3_WithStirrupsConcrete_Base
{
    public override string Description { get; } = "Shear Capacity - Concrete Z-Axis (EN 1992-1-1 6.2.3)";

    internal Section6_2_3_WithStirrupsConcrete_ZAxis(BeamSection beamSection, IConcreteDesignFactors designFactors, DesignCode designCode)
        : base(beamSection, designFactors, designCode, beamSection.SectionalForce.VzEd)
    {

    }
    /// <summary>
    /// Runs inside the base constructor before this class's constructor body, so it may use only
    /// base members assigned by then.
    /// </summary>
    protected override ConcreteSectionCalculator GetConcreteSectionCalculator()
    {
        return ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMyBending(GammaC, GammaS,
            BeamSection.SectionalForce.NEd, BeamSection.SectionalForce.MyEd, BeamSection.SectionalForce.MyEdValueType, AlphaCC);
    }

    protected override double GetBw()
    {
        return ConcreteSection.GetBwShearZ();
    }

}

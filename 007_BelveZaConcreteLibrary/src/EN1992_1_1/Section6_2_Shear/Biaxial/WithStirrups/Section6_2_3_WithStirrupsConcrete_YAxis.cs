/*
 * Concrete-strut check for shear along Y. It passes VyEd to the base, takes the lever arm from
 * bending about Mz with NEd and MzEd, and uses the web width from GetBwShearY.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Library.Models;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups;

//Section 6.2.3
public class Section6_2_3_WithStirrupsConcrete_YAxis : Section6_2_3_WithStirrupsConcrete_Base
{
    public override string Description { get; } = "Shear Capacity - Concrete Y-Axis (EN 1992-1-1 6.2.3)";
    internal Section6_2_3_WithStirrupsConcrete_YAxis(BeamSection beamSection, IConcreteDesignFactors designFactors, DesignCode designCode)
        : base(beamSection, designFactors, designCode, beamSection.SectionalForce.VyEd)
    {

    }
    protected override ConcreteSectionCalculator GetConcreteSectionCalculator()
    {
        // Called from the base constructor, so it relies only on members the base has already
        // assigned, such as GammaC, GammaS, AlphaCC and ConcreteSection.
        return ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMzBending(GammaC, GammaS,
                    BeamSection.SectionalForce.NEd, BeamSection.SectionalForce.MzEd, BeamSection.SectionalForce.MzEdValueType, AlphaCC);
    }
    protected override double GetBw()
    {
        return ConcreteSection.GetBwShearY();
    }

}

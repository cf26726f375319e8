using static BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion.Section6_3_2;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section9_2_Anchorage;

/// <summary>
/// The anchorage of the longitudinal tension reinforcement necessary for torsion should be provided by displacing
/// the tension curve according to 6.2.3 (8) and additionally by adding a tensile force of ΔF = Td /(2zi) per side to the force
/// resulting from Figure 6.8ID and 9.2, (2).
/// </summary>
public class Eq_AnchorageForceFromTorsion
{
    internal Eq_AnchorageForceFromTorsion(BeamSection beamSection, double cotTheta)
    {
        BeamSection = beamSection;
        CotTheta = cotTheta;
        ConcreteSection = BeamSection.ConcreteSection;


        TEd = Math.Abs(BeamSection.SectionalForce.MxEd);

        Section6_3_2 = new Section6_3_2(ConcreteSection);

        EffectiveWidths = Section6_3_2.EffectiveWidths;
        // Zero torsion skips the section-specific formula, so section types without a branch only
        // throw when TEd ≠ 0.
        if (TEd != 0)
        {

            Na_Torsion = GetNa_Torsion(Section6_3_2.ConcreteSection);
        }
        else
            Na_Torsion = 0;
    }

    public BeamSection BeamSection { get; }
    public IConcreteSection ConcreteSection { get; }
    public double TEd { get; }
    public double CotTheta { get; }

    /// <summary>
    /// ΔF = Td /(2zi)
    /// </summary>
    public double Na_Torsion { get; }
    public List<EffectiveWidth> EffectiveWidths { get; }
    public Section6_3_2 Section6_3_2 { get; }


    private double GetNa_Torsion(IConcreteSection concreteSection)
    {
        switch (concreteSection)
        {
            case RectangularConcreteSection:
                var rectangularConcreteSection = (RectangularConcreteSection)concreteSection;
                double minimum = Math.Min(rectangularConcreteSection.Height, rectangularConcreteSection.Width);
                double tef = EffectiveWidths.Min(item => item.tef);
                // For example, with width 0.3 and tef 0.1 the value is zi = 4·(0.3 − 0.1) = 0.8. A
                // tef ≥ the smaller side makes zi ≤ 0, giving infinity or a negative force.
                double zi = 4 * (minimum - tef);

                // ΔF = TEd·cotθ/zi.
                return TEd / zi * CotTheta;
            case CircularConcreteSection:
                var circularConcreteSection = (CircularConcreteSection)concreteSection;

                double tef1 = EffectiveWidths.Min(item => item.tef);
                double zi1 = 4 * (circularConcreteSection.Diameter - tef1);

                return TEd / zi1 * CotTheta;
        }
        throw new Exception($"'{ConcreteSection.GetType()}' is not implemented");
    }
}

/*
 * Runs the EN 1992-1-1 biaxial bending and axial force check on the fire-reduced section of Annex
 * B Figure B.2. The constructor asks ReducedConcreteSectionHelpers for the reduced beam section
 * and hands it to the base class. It also keeps the unreduced section and the helper's
 * damaged-zone calculator, so both stay reachable from the result.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce;
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;

/// <summary>
/// EN 1992-1-2 Annex B - Figure B.2
/// </summary>
public class FigureB_2_BiaxialBendingAndAxialForce : BiaxialBendingAndAxialForce
{
    /// <inheritdoc/>
    public override string Description { get; } = "Bending Moment and Axial Force (EN 1992-1-2 Annex B)";
    public string SectionNo => "Fig. B.2";
    /// <inheritdoc/>
    public override int EquationNo { get; } = 3022;

    /// <summary>
    /// The base check only sees the section returned by GetBeamSectionFire; the original
    /// BeamSection is not passed to it.
    /// </summary>
    internal FigureB_2_BiaxialBendingAndAxialForce(BeamSection beamSection, FireSettings fireSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers) : base(reducedConcreteSectionHelpers.GetBeamSectionFire(beamSection), fireSettings, true)
    {
        BeamSectionOriginal = beamSection;
        DamagedZonesCalculator = reducedConcreteSectionHelpers.DamagedZonesCalculator;
    }

    public BeamSection BeamSectionOriginal { get; }
    public IDamagedZonesCalculator DamagedZonesCalculator { get; }
}

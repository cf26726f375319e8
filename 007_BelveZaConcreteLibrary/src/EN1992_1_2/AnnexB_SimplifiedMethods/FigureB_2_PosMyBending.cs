/*
 * Labels the Figure B.2 fire check as a bending-moment check. It is built exactly as
 * FigureB_2_BiaxialBendingAndAxialForce, on the reduced section, and only replaces Description and
 * EquationNo.
 */
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;

/// <summary>
/// EN 1992-1-2 Annex B - Figure B.2
/// </summary>
public class FigureB_2_PosMyBending : FigureB_2_BiaxialBendingAndAxialForce
{
    /// <inheritdoc/>
    public override string Description { get; } = "Bending Moment (EN 1992-1-2 Annex B)";
    /// <inheritdoc/>
    public override int EquationNo { get; } = 3020;

    /// <summary>
    /// All arguments pass unchanged to the parent constructor, which substitutes the fire-reduced
    /// section.
    /// </summary>
    internal FigureB_2_PosMyBending(BeamSection beamSection, FireSettings fireSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers) : base(beamSection, fireSettings, reducedConcreteSectionHelpers)
    { 
    }
}

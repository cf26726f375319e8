using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_1.Section7_2_SLS;

/// <summary>
/// Contains methods to perform check in accordance with section 7.2 - SE2001 - Deflection of the EN 1993-1-1 : 2005 standard.
/// </summary>
public class SE2001_DeflectionCantilever : SE_DeflectionBase
{
    /// <summary>
    /// The equation number.
    /// </summary>
    public override int EquationNo { get; } = 2001;

    /// <summary>
    /// Builds the check from a beam section; the second constructor takes the length and
    /// deflections directly, with no section.
    /// </summary>
    internal SE2001_DeflectionCantilever(BeamSection beamSection, double relativeDeflectionLimit) : base(beamSection, relativeDeflectionLimit) {}

    internal SE2001_DeflectionCantilever(double referenceLength, double relativeDeflectionLimit, double uzEd, double uyEd) : base(referenceLength, relativeDeflectionLimit, uzEd, uyEd) {}

    /// <summary>
    /// A section whose beam type is not Cantilever fails this check. That keeps ordinary beams
    /// under their own limit.
    /// </summary>
    protected override bool CheckInput()
    {
        // When built without a section, no beam-type test is made, and only the base class
        // validation applies.
        if (BeamSection is not null && BeamSection.BeamType != BeamType.Cantilever)
            return false;

        // Call the parent class CheckInput method.
        return base.CheckInput();
    }
}

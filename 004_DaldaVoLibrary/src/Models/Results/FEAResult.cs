/*
 * Holds the sectional forces and reactions of one FEA run. Null sequences throw, and the sequences
 * are stored as given without copying.
 */
namespace DaldaVo.Library.Models.Results;

public class FEAResult
{
    public FEAResult(IEnumerable<SectionalForceResult> sectionalForces, IEnumerable<Reaction> reactions)
    {
        SectionalForces = sectionalForces ?? throw new ArgumentNullException(nameof(sectionalForces));
        Reactions = reactions ?? throw new ArgumentNullException(nameof(reactions));
    }

    public IEnumerable<SectionalForceResult> SectionalForces { get; }
    public IEnumerable<Reaction> Reactions { get; }
}

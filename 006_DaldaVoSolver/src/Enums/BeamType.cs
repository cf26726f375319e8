/*
 * Beam classification: Unknown, Beam, Cantilever or Ignore; Unknown is the default.
 */
namespace DaldaVo.Solver.Enums
{
    internal enum BeamType
    {
        Unknown,
        Beam,
        Cantilever,
        Ignore,
    }
}

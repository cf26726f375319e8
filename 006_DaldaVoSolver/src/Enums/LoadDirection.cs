/*
 * Maps a local load axis to the matching MelsaBex force load type; a value outside the three
 * members, such as one cast from an integer, throws ArgumentException.
 */
using MelsaBex.Library.Enums;

namespace DaldaVo.Solver.Enums
{
    public enum LoadDirection
    {
        LocalXAxis,
        LocalYAxis,
        LocalZAxis
    }

    internal static class LoadDirectionExtensions
    {
        internal static LoadType GetMelsaBexLoadType(this LoadDirection loadDirection)
        {
            return loadDirection switch
            {
                LoadDirection.LocalXAxis => LoadType.Fx,
                LoadDirection.LocalYAxis => LoadType.Fy,
                LoadDirection.LocalZAxis => LoadType.Fz,
                _ => throw new ArgumentException($"{nameof(loadDirection)} {loadDirection} is not included"),
            };
        }
    }
}

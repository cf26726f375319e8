/*
 * Maps a local moment axis to the matching MelsaBex moment load type. An x-axis (torsional) moment
 * cannot be expressed, and unknown values throw ArgumentException.
 */
using MelsaBex.Library.Enums;

namespace DaldaVo.Solver.Enums
{
    public enum MomentDirection
    {
        LocalYAxis,
        LocalZAxis
    }

    internal static class MomentDirectionExtensions
    {
        internal static LoadType GetMelsaBexLoadType(this MomentDirection momentDirection)
        {
            return momentDirection switch
            {
                MomentDirection.LocalZAxis => LoadType.Mz,
                MomentDirection.LocalYAxis => LoadType.My,
                _ => throw new ArgumentException($"{nameof(momentDirection)} {momentDirection} is not included"),
            };
        }
    }
}

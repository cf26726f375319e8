using MelsaBex.Library.Enums;

namespace DaldaVo.Solver.Enums
{
    public enum MomentDirection { LocalZAxis, LocalYAxis }

    internal static class MomentDirectionExtensions
    {
        /// <summary>
        /// Bending about local Z maps to Mzz and about local Y to Myy; other values throw.
        /// </summary>
        internal static LoadType GetMelsaBexLoadType(this MomentDirection momentDirection)
        {
            return momentDirection switch
            {
                MomentDirection.LocalZAxis => LoadType.Mzz,
                MomentDirection.LocalYAxis => LoadType.Myy,
                _ => throw new ArgumentException($"{nameof(momentDirection)} {momentDirection} is not included"),
            };
        }
    }
}

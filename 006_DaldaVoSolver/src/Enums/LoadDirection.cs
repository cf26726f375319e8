using MelsaBex.Library.Enums;

namespace DaldaVo.Solver.Enums
{
    public enum LoadDirection { LocalXAxis, LocalYAxis, LocalZAxis }

    internal static class LoadDirectionExtensions
    {
        /// <summary>
        /// Maps local axes one to one onto the engine's load types; an undefined enum value throws.
        /// </summary>
        internal static LoadType GetMelsaBexLoadType(this LoadDirection loadDirection)
        {
            return loadDirection switch
            {
                LoadDirection.LocalXAxis => LoadType.X,
                LoadDirection.LocalYAxis => LoadType.Y,
                LoadDirection.LocalZAxis => LoadType.Z,
                _ => throw new ArgumentException($"{nameof(loadDirection)} {loadDirection} is not included"),
            };
        }
    }
}

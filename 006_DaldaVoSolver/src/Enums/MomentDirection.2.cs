namespace DaldaVo.Solver.Enums
{
    /// <summary>
    /// LocalYAxis is 0 and therefore the default value.
    /// </summary>
    public enum MomentDirection
    {
        LocalYAxis,
        LocalZAxis
    }
}

namespace DaldaVo.Solver.Enums
{
    /// <summary>
    /// LocalXAxis is 0 and therefore the default value.
    /// </summary>
    public enum LoadDirection
    {
        LocalXAxis,
        LocalYAxis,
        LocalZAxis
    }
}

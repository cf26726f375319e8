namespace BelveZa.Steel.Material.Library.Enums
{
    /// <summary>
    /// Standard structural steel grades. Custom (0) marks a material given by its own values, so
    /// callers infer the grade from fy.
    /// </summary>
    public enum SteelGrade
    {
        Custom = 0,
        S235,
        S275,
        S355,
        S420,
        S450,
        S460,
        S460M,
        S460Q,
        S460QL,
        S460QL1,
        S690
    }
}

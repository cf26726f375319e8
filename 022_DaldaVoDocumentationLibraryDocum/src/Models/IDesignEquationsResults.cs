namespace DaldaVo.Documentation.Library.Documentation.Models
{
    /// <summary>
    /// Common type of the steel, concrete and timber design check results of the report.
    /// </summary>
    public interface IDesignEquationsResults
    {
    }
}

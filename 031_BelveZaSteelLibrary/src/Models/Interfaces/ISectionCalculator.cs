/*
 * Exposes a section check's utilization, whether it has run, its description and section number.
 */
namespace BelveZa.Steel.Library.Models.Interfaces;

public interface ISectionCalculator
{
    public double Utilization { get; }
    public bool Calculated { get; }
    public string Description { get; }
    public string SectionNo { get; }
}

/*
 * Holds d and t, fixed when code in the same assembly constructs it.
 */
namespace MiviZo.Steel.Library.Models.Sections.SubPanels;

public class Pipe : ISubPanel
{
    internal Pipe(double d, double t)
    {
        this.d = d;
        this.t = t;
    }
    public double d { get; }
    public double t { get; }
}

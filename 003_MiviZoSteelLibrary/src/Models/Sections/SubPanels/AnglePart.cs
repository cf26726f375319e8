/*
 * Holds three values, fixed at construction; only code in the same assembly can create one.
 */
namespace MiviZo.Steel.Library.Models.Sections.SubPanels;

public class AnglePart : ISubPanel
{
    internal AnglePart(double h, double b, double t)
    {
        this.h = h;
        this.b = b;
        this.t = t;
    }
    public double h { get; }
    public double b { get; }
    public double t { get; }
}

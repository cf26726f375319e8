/*
 * Holds the lengths a1 and a2 kept at the two ends of an internal plate. An omitted end defaults
 * to half the plate's c, so if neither is given both ends keep c / 2 and together they add up to
 * c.
 */
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;

public class EffectiveInternalPart : IEffectiveSubPanel
{
    public EffectiveInternalPart(InternalPart internalPart, double a1 = Double.PositiveInfinity,
        double a2 = Double.PositiveInfinity)
    {
        SubPanel = internalPart;
        if (Double.IsPositiveInfinity(a1))
        {
            a1 = internalPart.c / 2;
        }

        if (Double.IsPositiveInfinity(a2))
        {
            a2 = internalPart.c / 2;
        }

        this.a1 = a1;
        this.a2 = a2;
    }

    public ISubPanel SubPanel { get; }
    public double a1 { get; }
    public double a2 { get; }
}

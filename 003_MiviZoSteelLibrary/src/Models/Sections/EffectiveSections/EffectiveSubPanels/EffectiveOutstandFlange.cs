/*
 * Holds the lengths a1 and a2 kept at the two ends of an outstand plate. Any end left at the
 * positive-infinity default becomes half the plate's c, so if neither is given the two lengths add
 * up to c.
 */
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSubPanels;

public class EffectiveOutstandFlange : IEffectiveSubPanel
{
    public EffectiveOutstandFlange(OutstandFlange outstandFlange, double a1 = Double.PositiveInfinity,
        double a2 = Double.PositiveInfinity)
    {
        SubPanel = outstandFlange;
        if (Double.IsPositiveInfinity(a1))
        {
            a1 = outstandFlange.c / 2;
        }

        if (Double.IsPositiveInfinity(a2))
        {
            a2 = outstandFlange.c / 2;
        }

        this.a1 = a1;
        this.a2 = a2;
    }

    public ISubPanel SubPanel { get; }
    public double a1 { get; }
    public double a2 { get; }
}

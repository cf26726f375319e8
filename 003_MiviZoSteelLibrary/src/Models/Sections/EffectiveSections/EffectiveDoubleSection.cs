/*
 * Abstract base for effective double sections, holding the spacing that derived constructors set.
 */
namespace MiviZo.Steel.Library.Models.Sections.EffectiveSections;

public abstract class EffectiveDoubleSection : EffectiveSection
{
    public double Spacing { get; protected set; }

    protected EffectiveDoubleSection(DoubleSection baseSection) : base(baseSection)
    {
    }
}

/*
 * Abstract base for sections built from two copies of one base section.
 */
namespace MiviZo.Steel.Library.Models.Sections;

public abstract class DoubleSection( Enums.SectionType type, string name = "" ) : Section( type, name ) {   
    public abstract ISection BaseSection { get; }
    public double          Spacing     { get; protected set; }

    /// <summary>
    /// Twice BaseSection.Iomega; Spacing does not enter this value.
    /// </summary>
    protected override double GetWarpingConstant()
        => 2 * BaseSection.Iomega;
}

/*
 * Abstract base for doubly symmetric sections, fixing section properties that symmetry makes zero.
 */
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;

namespace MiviZo.Steel.Library.Models.Sections;

public abstract class DoubleSymmetricSection( SectionType type, string name = "" ) : Section( type, name ) {    
    /// <summary>
    /// The product of inertia vanishes for a section with two symmetry axes.
    /// </summary>
    public override double Iyz => 0;
    
    public override double StrongAxisWagnerCoefficient => 0;
    public override double WeakAxisWagnerCoefficient   => 0;

    protected override Coordinate GetSharCenter()
        => new( 0, 0 );
}

using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;

namespace MiviZo.Steel.Library.Models.Sections;

public abstract class TaperedDoubleSymmetricSection : TaperedSection
{
    protected TaperedDoubleSymmetricSection( SectionType type, string name = "" )
        : base( type, name )
    { }
    /// <summary>
    /// With two axes of symmetry the product of inertia is zero at every location along the member.
    /// </summary>
    public override double Iyz( double relativeLocation ) => 0;
    /// <summary>
    /// The Wagner terms are taken as zero here, so subclasses do not integrate the shape for them.
    /// </summary>
    public override double StrongAxisWagnerCoefficient( double relativeLocation ) => 0; // double symmetric profiles have shear center at 0,0
    public override double WeakAxisWagnerCoefficient( double relativeLocation ) => 0;// double symmetric profiles have shear center at 0,0
    private protected override Coordinate? GetShearCenter( double relativeLocation ) => new( 0, 0 );// double symmetric profiles have shear center at 0,0
}

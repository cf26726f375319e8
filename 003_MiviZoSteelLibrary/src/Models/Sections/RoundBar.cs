/*
 * Models a solid round bar of diameter d in metres, named "ROUND {d in mm}/H". The name can be
 * parsed back into a bar by GetSection. The outline is built from four arcs and moved so its
 * centroid is at the origin. The base Section derives A, Iy, Iz and the elastic and plastic moduli
 * from that outline, while this class supplies the closed-form torsion constant, the shear areas
 * and the stress points. The stress points are 36 points around the rim plus one at the centre.
 */
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections;

/// <summary>
/// Round hot rolled bar. (baton rond)
/// </summary>
public class RoundBar : DoubleSymmetricSection
{
    /// <summary>
    /// Backing field for d; it is written only through the validated setter.
    /// </summary>
    private double _d;

    /// <summary>
    /// Initializes a new instance of the <see cref="RoundBar"/> class.
    /// </summary>
    /// <param name="d">Diameter [m]</param>
    /// <param name="name">Optional name. If no name, the name will be <c>ROUND diam/H</c></param>
    public RoundBar( double d = 0.1, string name = "" ) : base( SectionType.HotRolled, name )
    {
        // Assigning through the property runs its validation, so a zero, negative, infinite or NaN
        // diameter throws before any name is built.
        this.d = d;
        // Example: d = 0.1 gives "ROUND 100/H". Rounding to 5 decimals drops floating noise from
        // the metre-to-millimetre multiplication.
        if( string.IsNullOrEmpty( name ) )
            Name = $"ROUND {Math.Round( d * 1000, 5 )}/H";
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RoundBar"/> class.
    /// </summary>
    public RoundBar()
        : this( 0.1, "" )
    { }

    #region Properties

    /// <inheritdoc/>
    public override double Depth => d;

    /// <summary>
    /// Gets the diameter in meter.
    /// </summary>
    public double d
    {
        get => _d;
        private set
        {
            // Only finite, strictly positive values pass.
            if( value > 0
                && value < double.PositiveInfinity
                && !double.IsNaN( value ) )
            {
                _d = value;
                return;
            }
            throw new ArgumentOutOfRangeException();
        }
    }

    #endregion

    /// <summary>
    /// Turns "ROUND 100/H" into a bar with d = 0.1 m, matching the keyword and suffix
    /// case-insensitively. Any other layout returns null. double.TryParse uses the current
    /// culture's decimal separator. A parsed value of zero or less throws from the setter instead
    /// of returning null.
    /// </summary>
    internal static RoundBar? GetSection( string name )
    {
        var words = name.Split( ' ' );

        if( words.Length == 2
            && words[0].ToUpper() == "ROUND" )
        {
            words = words[1].Split( '/' );
            if( words.Length == 2
                && double.TryParse( words[0], out var d )
                && words[1].ToUpper() == "H" )
            {
                return new RoundBar( d / 1000 );
            }
        }
        return null;
    }

    /// <inheritdoc/>
    protected override Shape GetShape()
    {
        // Both axes use 0, d/2 and d, so the four points are the left, top, right and bottom of a
        // circle centred at (d/2, d/2).
        var zcoor = new List<double> { 0, d / 2, d };
        var ycoor = new List<double> { 0, d / 2, d };
        var pts = new List<Coordinate>
        {
            new( zcoor[0], ycoor[1] ), // left point coor
            new( zcoor[1], ycoor[2] ), // top point coor
            new( zcoor[2], ycoor[1] ), // right point coor
            new( zcoor[1], ycoor[0] ), // bottom point coor
        };
        // The loop runs left, top, right, bottom and back to left with radius d/2. The two
        // PositiveArcs form the upper half and the two NegativeArcs form the lower half.
        var shape = new Shape( new List<Line>
        {
            new PositiveArc( pts[0], pts[1], d / 2, LineType.ExternalLeftTop ),
            new PositiveArc( pts[1], pts[2], d / 2, LineType.ExternalTopRight ),
            new NegativeArc( pts[2], pts[3], d / 2, LineType.ExternalRightBottom ),
            new NegativeArc( pts[3], pts[0], d / 2, LineType.ExternalBottomLeft ),
        } );
        // Base-class members such as GetElasticWy treat the origin as the bending axis, so the
        // centroid must be placed there.
        shape.MoveCenterToCentroid();
        return shape;
    }

    /// <inheritdoc/>
    protected override List<ISubPanel> GetSubPanels()
    {
        return new List<ISubPanel> { new SolidPart( d, d ) };
    }

    /// <inheritdoc/>
    protected override List<StressPoint> GetStressPoints()
    {
        // The midpoints of these bounds give the circle centre, which is (0, 0) after centring.
        var ymin = Shape.MinY();
        var ymax = Shape.MaxY();
        var zmin = Shape.MinZ();
        var zmax = Shape.MaxZ();

        var ret = new List<StressPoint>();
        var calc = ITauMxTCalculator.Create( this );

        // point all around the circle to have max shear stress
        var np = 36;
        // Each step is 10 degrees. At angle 0, y = centre + d/2 and z = centre.
        for( var angle = 0; angle < np; angle++ )
        {
            var y = ( ymin + ymax ) / 2 + Math.Cos( angle * 2 * Math.PI / np ) * ( d / 2 );
            var z = ( zmin + zmax ) / 2 + Math.Sin( angle * 2 * Math.PI / np ) * ( d / 2 );
            var sp = new StressPoint( y, z, d, double.NaN, A, Iy, Iz, It, Iomega, tauMxTCalculator: calc );
            ret.Add( sp );
        }

        // max shear stress in the center
        var cy = ( ymin + ymax ) / 2;
        var cz = ( zmin + zmax ) / 2;
        // The first two arcs, closed by a straight chord from the end of the second back to the
        // start of the first, form the upper semicircle. Its Sy() is given to the centre point.
        var halfShape = new Shape( new List<Line> { Shape.Lines[0], Shape.Lines[1], new StraightLine( Shape.Lines[1].End, Shape.Lines[0].Start ) } );
        var sp1 = new StressPoint( cy, cz, d, double.NaN, A, Iy, Iz, It, Iomega, halfShape.Sy(), halfShape.Sy(), tauMxTCalculator: calc );
        ret.Add( sp1 );

        return ret;
    }

    /// <summary>
    /// Always valid, because the d setter already rejects bad diameters.
    /// </summary>
    protected override bool GeometryIsValid()
    {
        return true;
    }

    protected override double GetTorsionalConstant()
    {
        // Computed as π/2·r⁴ with r = d/2. For d = 0.1, r⁴ = 6.25e-6, so It ≈ 9.82e-6 m⁴.
        return Math.PI / 2 * Math.Pow( d / 2, 4 );
    }

    protected override double GetWarpingConstant()
    {
        // The base Iomega caches this NaN like any other value.
        return double.NaN;
    }

    protected override double GetStrongAxisShearArea()
    {
        // For d = 0.1, A ≈ 7.854e-3 m², so this gives ≈ 6.597e-3 m².
        return 0.84 * A;
    }

    protected override double GetWeakAxisShearArea()
    {
        // A circle is the same about every axis, so the weak axis reuses the strong-axis value.
        return GetStrongAxisShearArea();
    }
}

/*
 * Abstract base for a cross section that computes each property at most once and keeps it in a
 * private nullable field. A value comes either from the Shape outline (A, Iy, Iz, plastic moduli)
 * or from an abstract hook the subclass implements. Every property first checks IsGeometryValid,
 * which is itself cached. If the geometry is invalid, the property returns NaN or null without
 * calling the hook. Some values build on others: the elastic moduli use Iy or Iz with the Shape
 * extremes, G uses A, and the Wagner coefficients and polar radius use ShearCenter. Nothing here
 * clears the caches, so the first computed value is kept for the life of the instance.
 */
using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections;

public abstract class Section : ISection
{
    /// <summary>
    /// A null value means not yet evaluated, which keeps an unknown state distinct from a false
    /// result.
    /// </summary>
    private bool? _IsGeometryValid;
    private Shape? _Shape;
    private double? _A;
    private double? _strongAxisShearArea;
    private double? _weakAxisShearArea;
    private double? _Iy;
    private double? _Iz;
    private double? _Iyz;
    private double? _W_ply;
    private double? _W_plz;
    private double? _W_ely;
    private double? _W_elz;
    private double? _It;
    private double? _G;
    private double? _Iomega;
    private double? _Zpl;
    private double? _Ypl;
    private double? _strongAxisWagnerCoefficient;
    private double? _weakAxisWagnerCoefficient;
    private double? _polarRaiudOfGyration;
    private List<StressPoint>? _StressPoints;
    private List<ISubPanel>? _SubPanels;
    private Coordinate? _ShearCenter;

    /// <summary>
    /// The name may be empty; subclasses can replace it through the protected setter.
    /// </summary>
    protected Section( SectionType type, string name = "" )
    {
        Name = name;
        Type = type;
    }

    public bool IsGeometryValid
    {
        get
        {
            // GeometryIsValid runs at most once per instance.
            if( _IsGeometryValid is null ) _IsGeometryValid = GeometryIsValid();
            return _IsGeometryValid.Value;
        }
    }

    public SectionType Type { get; private set; }
    public string Name { get; protected set; }
    public Shape Shape
    {
        get
        {
            // GetShape runs once, and every geometric property shares this single Shape object.
            if( _Shape is null ) _Shape = GetShape();
            return _Shape;
        }
    }

    // Section properties
    public double A { get { if( IsGeometryValid ) { if( !_A.HasValue ) _A = Shape.A(); return _A.Value; } else return double.NaN; } }
    /// <summary>
    /// The shear areas come from subclass hooks rather than from Shape.
    /// </summary>
    public double StrongAxisShearArea { get { if( IsGeometryValid ) { if( !_strongAxisShearArea.HasValue ) _strongAxisShearArea = GetStrongAxisShearArea(); return _strongAxisShearArea.Value; } else return double.NaN; } }
    public double WeakAxisShearArea { get { if( IsGeometryValid ) { if( !_weakAxisShearArea.HasValue ) _weakAxisShearArea = GetWeakAxisShearArea(); return _weakAxisShearArea.Value; } else return double.NaN; } }
    public double Iy { get { if( IsGeometryValid ) { if( !_Iy.HasValue ) _Iy = Shape.Iy(); return _Iy.Value; } else return double.NaN; } }
    public double Iz { get { if( IsGeometryValid ) { if( !_Iz.HasValue ) _Iz = Shape.Iz(); return _Iz.Value; } else return double.NaN; } }
    /// <summary>
    /// The sign is the negation of Shape.Iyz(). The property is virtual so that subclasses can
    /// override it.
    /// </summary>
    public virtual double Iyz { get { if( IsGeometryValid ) { if( !_Iyz.HasValue ) _Iyz = -Shape.Iyz(); return _Iyz.Value; } else return double.NaN; } }
    public double W_ply { get { if( IsGeometryValid ) { if( !_W_ply.HasValue ) _W_ply = Shape.W_ply(); return _W_ply.Value; } else return double.NaN; } }
    public double W_plz { get { if( IsGeometryValid ) { if( !_W_plz.HasValue ) _W_plz = Shape.W_plz(); return _W_plz.Value; } else return double.NaN; } }


    public double W_ely
    {
        // Iy / largest |z| of the outline, cached after the first read.
        get { if( IsGeometryValid ) { if( !_W_ely.HasValue ) _W_ely = GetElasticWy(); return _W_ely.Value; } else return double.NaN; }
    }

    public double W_elz
    {
        get { if( IsGeometryValid ) { if( !_W_elz.HasValue ) _W_elz = GetElasticWz(); return _W_elz.Value; } else return double.NaN; }
    }
    /// <summary>
    /// Unlike Iomega below, an exception from GetTorsionalConstant propagates and nothing is
    /// cached, so the next read calls the hook again.
    /// </summary>
    public double It { get { if( IsGeometryValid ) { if( !_It.HasValue ) _It = GetTorsionalConstant(); return _It.Value; } else return double.NaN; } }
    public double Iomega
    {
        get
        {
            if( IsGeometryValid )
            {
                if( !_Iomega.HasValue )
                {
                    // An exception from the hook is swallowed and NaN is cached, so the hook is
                    // not retried. Zpl, Ypl, the polar radius and the Wagner coefficients use the
                    // same pattern.
                    try
                    { _Iomega = GetWarpingConstant(); }
                    catch
                    { _Iomega = double.NaN; }
                }
                return _Iomega.Value;
            }
            else return double.NaN;
        }
    }
    public double Zpl
    {
        get { if( IsGeometryValid ) { if( !_Zpl.HasValue ) { try { _Zpl = Shape.GetPlasticNeaturalAxisZ(); } catch { _Zpl = double.NaN; } } return _Zpl.Value; } else return double.NaN; }
    }
    public double Ypl
    {
        get { if( IsGeometryValid ) { if( !_Ypl.HasValue ) { try { _Ypl = Shape.GetPlasticNeaturalAxisY(); } catch { _Ypl = double.NaN; } } return _Ypl.Value; } else return double.NaN; }
    }
    public double PolarRaiudOfGyration
    {
        get { if( IsGeometryValid ) { if( !_polarRaiudOfGyration.HasValue ) { try { _polarRaiudOfGyration = GetPolarRadiusOfGyration(); } catch { _polarRaiudOfGyration = double.NaN; } } return _polarRaiudOfGyration.Value; } else return double.NaN; }
    }
    public virtual double StrongAxisWagnerCoefficient
    {
        get { if( IsGeometryValid ) { if( !_strongAxisWagnerCoefficient.HasValue ) { try { _strongAxisWagnerCoefficient = GetStrongAxisWagnerCoefficient(); } catch { _strongAxisWagnerCoefficient = double.NaN; } } return _strongAxisWagnerCoefficient.Value; } else return double.NaN; }
    }
    public virtual double WeakAxisWagnerCoefficient
    {
        get { if( IsGeometryValid ) { if( !_weakAxisWagnerCoefficient.HasValue ) { try { _weakAxisWagnerCoefficient = GetWeakAxisWagnerCoefficient(); } catch { _weakAxisWagnerCoefficient = double.NaN; } } return _weakAxisWagnerCoefficient.Value; } else return double.NaN; }
    }
    /// <summary>
    /// G = A × 7850; for example, A = 0.01 gives 78.5. It is NaN whenever A is NaN.
    /// </summary>
    public double G { get { if( IsGeometryValid ) { if( !_G.HasValue ) _G = A * 7850; return _G.Value; } else return double.NaN; } }

    public List<StressPoint>? StressPoints
    {
        get
        {
            if( IsGeometryValid )
            {
                // The cached list itself is returned, so a caller's changes to it show in every
                // later read.
                if( _StressPoints is null ) _StressPoints = GetStressPoints();
                return _StressPoints;
            }
            else return null;
        }
    }
    public List<ISubPanel>? SubPanels
    {
        get
        {
            if( IsGeometryValid )
            {
                if( _SubPanels is null ) _SubPanels = GetSubPanels();
                return _SubPanels;
            }
            else return null;
        }
    }
    public Coordinate? ShearCenter
    {
        get
        {
            if( IsGeometryValid )
            {
                if( _ShearCenter is null ) _ShearCenter = GetSharCenter();
                return _ShearCenter;
            }
            else return null;
        }
    }

    public abstract double Depth { get; }
    /// <summary>
    /// With box set, this adds bounding-box edge lengths for the chosen sides: top and bottom add
    /// the y extent, right and left add the z extent. For a 0.2 × 0.3 box with all four sides
    /// chosen, the result is 1.0. Without box, the Shape computes the perimeter per unit length.
    /// Invalid geometry gives NaN.
    /// </summary>
    public double Am( bool top, bool right, bool bottom, bool left, bool box )
    {
        if( IsGeometryValid )
        {
            if( box )
            {
                double lenght = 0d;
                if( top ) lenght += Shape.MaxY() - Shape.MinY();
                if( right ) lenght += Shape.MaxZ() - Shape.MinZ();
                if( bottom ) lenght += Shape.MaxY() - Shape.MinY();
                if( left ) lenght += Shape.MaxZ() - Shape.MinZ();
                return lenght;
            }
            else
                return Shape.SurfaceAreaPerUnitLength( top, right, bottom, left );
        }
        else return double.NaN;
    }

    /// <summary>
    /// Each hook is reached only through its caching property, so it runs at most once per
    /// instance.
    /// </summary>
    protected abstract Shape GetShape();
    protected abstract List<ISubPanel> GetSubPanels();
    protected abstract List<StressPoint> GetStressPoints();
    protected abstract bool GeometryIsValid();
    protected abstract Coordinate GetSharCenter();
    protected abstract double GetTorsionalConstant();
    protected abstract double GetWarpingConstant();
    protected abstract double GetStrongAxisShearArea();
    protected abstract double GetWeakAxisShearArea();

    /// <summary>
    /// The distance to the farthest fibre is measured from the origin. For Zmax = 0.15 and Zmin =
    /// -0.2, Zabsmax = 0.2 and W = Iy / 0.2.
    /// </summary>
    private double GetElasticWy()
    {
        // find max and min z
        var Zmax = Shape.MaxZ();
        var Zmin = Shape.MinZ();

        var Zabsmax = Math.Max( Zmax, -Zmin );
        // calculate W
        return Iy / Zabsmax;
    }

    /// <summary>
    /// This is the same rule across y: for Ymax = 0.1 and Ymin = -0.05, Yabsmax = 0.1.
    /// </summary>
    private double GetElasticWz()
    {
        // find max and min y
        var Ymax = Shape.MaxY();
        var Ymin = Shape.MinY();

        var Yabsmax = Math.Max( Ymax, -Ymin );
        // calculate W
        return Iz / Yabsmax;
    }
    /// <summary>
    /// The area integral of z(y²+z²) is divided by 2·Iy, then the shear-centre z is subtracted. An
    /// exception here becomes a cached NaN in the calling property.
    /// </summary>
    private double GetStrongAxisWagnerCoefficient() => 1 / ( 2 * Iy ) * Shape.GetDoubleIntegralOfZTimesYSquaredPlusZToThePowerOf3() - ShearCenter!.z;
    private double GetWeakAxisWagnerCoefficient() => 1 / ( 2 * Iz ) * Shape.GetDoubleIntegralOfYTimesYSquaredPlusZToThePowerOf3() - ShearCenter!.y;
    /// <summary>
    /// Computed as √((Iy+Iz)/A + ys² + zs²). For Iy+Iz = 2e-5, A = 0.01 and the shear centre at the
    /// origin, the result is √0.002 ≈ 0.0447.
    /// </summary>
    private double GetPolarRadiusOfGyration() => Math.Sqrt( ( Iy + Iz ) / A + Math.Pow( ShearCenter!.y, 2 ) + Math.Pow( ShearCenter!.z, 2 ) );
}

using MathNet.Numerics.LinearAlgebra;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Builders;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Enums;
using MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Elements;

namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Models.Sections;

/// <summary>
/// Base of the meshed cross-sections. Calculate builds the mesh, integrates the area properties,
/// solves the St Venant warping function and the two shear-flow functions over the whole mesh,
/// and then places the stress points. Coordinates handed out in the result are taken with respect
/// to the centre of gravity (centre minus point).
/// </summary>
internal abstract class Section
{
    private Vector<double>? _omega;
    private Vector<double>? _sectorCoordinates;
    private Vector<double>? _strongAxisShearFunction;
    private Vector<double>? _weakAxisShearFunction;
    private IEnumerable<StressPoint>? _stressPoints;

    /// <summary>
    /// Nodes whose warping is held at zero; one is needed per unconnected part of the mesh.
    /// </summary>
    protected virtual List<int> _constrainedNodes { get; } = new List<int>() { 0 };

    protected NodeCollection Nodes { get; private set; } = null!;
    protected Material Material { get; private set; } = null!;
    protected ElementCollection Elements { get; private set; } = null!;

    private Coordinate CenterOfGravity { get; set; } = null!;
    private Coordinate ShearCenter { get; set; } = null!;
    private double Area { get; set; }
    private double StrongAxisMomentOfInertia { get; set; }
    private double WeakAxisMomentOfInertia { get; set; }
    private double CentrifugalMomentOfInertia { get; set; }
    private double TorsionalConstant { get; set; }
    private double WarpingConstant { get; set; }
    private double StrongAxisShearArea { get; set; }
    private double WeakAxisShearArea { get; set; }

    protected abstract NodeCollection CreateNodes();

    protected abstract Material CreateMaterial();

    protected abstract ElementCollection CreateElements(ElementCollectionBuilder builder);

    protected abstract IEnumerable<StressPoint> CreateStressPoints();

    internal void Calculate()
    {
        Nodes = CreateNodes();
        Material = CreateMaterial();
        Elements = CreateElements(ElementCollection.NewBuilder(Nodes));
        Elements.CalculateAll();

        var n = Nodes.Count;
        var E = Material.YoungsModulus;
        var G = Material.ShearModulus;
        var y = Vector<double>.Build.DenseOfEnumerable(Nodes.Select(item => item.Coordinate.Y));
        var z = Vector<double>.Build.DenseOfEnumerable(Nodes.Select(item => item.Coordinate.Z));

        // Global stiffness (G-weighted gradient product), its coupling terms and the mass matrix
        // (E-weighted shape function product, divided by E so that it integrates geometry).
        var k = Matrix<double>.Build.Dense(n, n);
        var kY = Matrix<double>.Build.Dense(n, n);
        var kZ = Matrix<double>.Build.Dense(n, n);
        var m = Matrix<double>.Build.Dense(n, n);
        foreach (var element in Elements)
        {
            var (a, b, d, _) = element.BeamSecM(MaterialParameter.ShearModulus);
            var (_, _, _, e) = element.BeamSecM(MaterialParameter.YoungsModulus);
            var indices = element.Nodes.Select(item => item.Index).ToArray();
            for (var i = 0; i < indices.Length; i++)
            for (var j = 0; j < indices.Length; j++)
            {
                k[indices[i], indices[j]] += a[i, j];
                kY[indices[i], indices[j]] += b[i, j];
                kZ[indices[i], indices[j]] += d[i, j];
                m[indices[i], indices[j]] += e[i, j] / E;
            }
        }

        var ones = Vector<double>.Build.Dense(n, 1);
        Area = Elements.Sum(item => item.BeamSecA());
        CenterOfGravity = new Coordinate(ones * m * y / Area, ones * m * z / Area);
        var yc = y - CenterOfGravity.Y;
        var zc = z - CenterOfGravity.Z;

        StrongAxisMomentOfInertia = zc * m * zc;
        WeakAxisMomentOfInertia = yc * m * yc;
        CentrifugalMomentOfInertia = yc * m * zc;
        var iy = StrongAxisMomentOfInertia;
        var iz = WeakAxisMomentOfInertia;
        var iyz = CentrifugalMomentOfInertia;
        var det = iy * iz - iyz * iyz;

        // St Venant warping function about the centre of gravity, in the sign that BeamSecT
        // expects: the shear stresses are G·(-(z - zc) - ω,y) and G·((y - yc) - ω,z).
        _omega = Solve(k, kZ * yc - kY * zc);
        TorsionalConstant = iy + iz - _omega * k * _omega / G;

        // The shear centre is the pole about which the warping function is orthogonal to y and z.
        var iOmegaY = -(_omega * m * yc);
        var iOmegaZ = -(_omega * m * zc);
        var shearCenterY = -(iz * iOmegaZ - iyz * iOmegaY) / det;
        var shearCenterZ = (iy * iOmegaY - iyz * iOmegaZ) / det;
        var sector = _omega + shearCenterZ * yc - shearCenterY * zc;
        sector -= (ones * m * sector) / Area;
        _sectorCoordinates = sector;
        WarpingConstant = sector * m * sector;
        ShearCenter = new Coordinate(CenterOfGravity.Y + shearCenterY, CenterOfGravity.Z + shearCenterZ);

        // Shear-flow functions for a unit shear force along z and along y: -div(G grad φ) equals
        // the rate of change of the bending stress, and the shear stresses are G grad φ.
        _strongAxisShearFunction = Solve(k, m * ((iz * zc - iyz * yc) / det));
        _weakAxisShearFunction = Solve(k, m * ((iy * yc - iyz * zc) / det));
        StrongAxisShearArea = 1 / (G * (_strongAxisShearFunction * k * _strongAxisShearFunction));
        WeakAxisShearArea = 1 / (G * (_weakAxisShearFunction * k * _weakAxisShearFunction));

        _stressPoints = CreateStressPoints();
    }

    internal SectonPropertiesResult GetResult()
    {
        if (_stressPoints is null)
            throw new Exception("The section is not calculated");

        return new SectonPropertiesResult(
            Area,
            new Coordinate(ShearCenter.Y, ShearCenter.Z).WithRespectTo(CenterOfGravity),
            TorsionalConstant,
            WarpingConstant,
            StrongAxisMomentOfInertia,
            WeakAxisMomentOfInertia,
            CentrifugalMomentOfInertia,
            WeakAxisShearArea,
            StrongAxisShearArea,
            _stressPoints);
    }

    /// <summary>
    /// The centre of gravity in the coordinates the nodes are given in.
    /// </summary>
    protected Coordinate GetCenterOfGravety()
    {
        return new Coordinate(CenterOfGravity.Y, CenterOfGravity.Z);
    }

    /// <summary>
    /// Stress point at local (eta, xi) of the element; the thickness defaults to the element's own,
    /// and shear stresses are the components along the element's first local direction.
    /// </summary>
    protected StressPoint CreateStressPoint(Element element, double eta, double xi, double thickness = double.NaN)
    {
        if (double.IsNaN(thickness))
            thickness = element.GetMaxThickness();

        var a = Matrix<double>.Build.DenseOfColumnArrays(new[] { CenterOfGravity.Y, CenterOfGravity.Z });
        var (_, _, omegaEta, omegaXi) = element.BeamSecT(ElementValues(element, _omega!), a);
        var (strongPsi, strongUpsilon, _, _) = element.BeamSecS(ElementValues(element, _strongAxisShearFunction!));
        var (weakPsi, weakUpsilon, _, _) = element.BeamSecS(ElementValues(element, _weakAxisShearFunction!));

        return new StressPoint(
            element.GetCoordinate(eta, xi).WithRespectTo(CenterOfGravity),
            element.GetValue(ElementValues(element, _sectorCoordinates!), eta, xi),
            thickness,
            StrongAxisMomentOfInertia,
            WeakAxisMomentOfInertia,
            Area,
            TorsionalConstant,
            WarpingConstant,
            element.GetValue(strongPsi.ToColumnMatrix(), strongUpsilon.ToColumnMatrix(), eta, xi),
            element.GetValue(weakPsi.ToColumnMatrix(), weakUpsilon.ToColumnMatrix(), eta, xi),
            element.GetValue(omegaEta.ToColumnMatrix(), omegaXi.ToColumnMatrix(), eta, xi) / TorsionalConstant);
    }

    private static Matrix<double> ElementValues(Element element, Vector<double> values)
    {
        return Matrix<double>.Build.DenseOfColumnArrays(element.Nodes.Select(item => values[item.Index]).ToArray());
    }

    /// <summary>
    /// Solves k·x = f with x held at zero on the constrained nodes.
    /// </summary>
    private Vector<double> Solve(Matrix<double> k, Vector<double> f)
    {
        var kc = k.Clone();
        var fc = f.Clone();
        foreach (var index in _constrainedNodes)
        {
            kc.ClearRow(index);
            kc.ClearColumn(index);
            kc[index, index] = 1;
            fc[index] = 0;
        }

        return kc.Solve(fc);
    }
}

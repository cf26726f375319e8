/*
 * A fluent builder that collects an element, a load kind with start and end magnitudes, and
 * optionally an eccentricity, then turns them into an ElementLoad subclass or a
 * DistributedDestabilizingElementLoad. Each With method stores values in nullable fields and
 * returns the same instance typed as the next step interface, so the interface chain constrains
 * the call order while all steps share one mutable state. Build dispatches on the stored load
 * type. Each concrete build checks its required fields, then calls GetLoadVector, which picks a
 * shape function, integrates the linear load against it and converts the result to global
 * coordinates.
 */
using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.Enums;
using MelsaBex.Library.FEA;
using MathNet.Numerics.Integration;

namespace MelsaBex.Library.Models.Loads;

public class DistributedLoadBuilder : IDistributedTransverseLoadBuilderStep1, IDistributedTransverseLoadBuilderStep2,
    IDistributedTransverseLoadBuilderStep3, IDistributedTransverseLoadBuilderStep4, IDistributedTransverseLoadBuilderFinalStep
{
    /// <summary>
    /// This is the only entry point, since the constructor is private; each call starts with every
    /// field empty.
    /// </summary>
    internal static IDistributedTransverseLoadBuilderStep1 NewBuilder()
    {
        return new DistributedLoadBuilder();
    }

    private DistributedLoadBuilder()
    {

    }

    /// <summary>
    /// All fields start null and are checked only at build time; a null field raises an Exception
    /// that names it.
    /// </summary>
    private Element? _element = null;
    private double? _magnitudeAtStart;
    private double? _magnitudeAtEnd;
    private double? _eccentricityInLoadDirection;
    /// <summary>
    /// Every loading method sets this field, so a later loading call replaces both the kind and the
    /// magnitudes of an earlier one.
    /// </summary>
    private LoadType? _loadType;


    public IDistributedTransverseLoadBuilderStep2 WithElement(Element element)
    {
        this._element = element;
        return this;
    }

    public IDistributedTransverseLoadBuilderStep3 WithStrongAxisLoading(double loadAtStart, double loadAtEnd)
    {
        this._magnitudeAtStart = loadAtStart;
        this._magnitudeAtEnd = loadAtEnd;
        // Strong-axis transverse loading is recorded as Fz, which GetEquivalentShapeFunction maps
        // to the strong-axis deflection shape function.
        this._loadType = LoadType.Fz;
        return this;
    }

    public IDistributedTransverseLoadBuilderStep3 WithStrongAxisLoading(double load)
    {
        return WithStrongAxisLoading(load, load);
    }

    public IDistributedTransverseLoadBuilderStep3 WithWeakAxisLoading(double loadAtStart, double loadAtEnd)
    {
        this._magnitudeAtStart = loadAtStart;
        this._magnitudeAtEnd = loadAtEnd;
        // Weak-axis transverse loading is recorded as Fy and later uses the weak-axis deflection
        // shape function.
        this._loadType = LoadType.Fy;
        return this;
    }

    public IDistributedTransverseLoadBuilderStep3 WithWeakAxisLoading(double load)
    {
        return WithWeakAxisLoading(load, load);
    }

    public IDistributedTransverseLoadBuilderStep4 WithTorsion(double torsionAtStart, double torsionAtEnd)
    {
        this._magnitudeAtStart = torsionAtStart;
        this._magnitudeAtEnd = torsionAtEnd;
        // Torsion is recorded as Mx and later uses the twist shape function.
        this._loadType = LoadType.Mx;
        return this;
    }

    public IDistributedTransverseLoadBuilderStep4 WithTorsion(double torsion)
    {
        return WithTorsion(torsion, torsion);
    }

    public IDistributedTransverseLoadBuilderStep4 WithAxialLoad(double loadAtStart, double loadAtEnd)
    {
        this._magnitudeAtStart = loadAtStart;
        this._magnitudeAtEnd = loadAtEnd;
        // Axial loading is recorded as Fx and later uses the elongation shape function.
        this._loadType = LoadType.Fx;
        return this;
    }

    public IDistributedTransverseLoadBuilderStep4 WithAxialLoad(double load)
    {
        return WithAxialLoad(load, load);
    }

    /// <summary>
    /// A uniform distributed moment bending the strong axis, stored as My.
    /// </summary>
    public IDistributedTransverseLoadBuilderStep4 WithStrongAxisBending(double moment)
    {
        this._magnitudeAtStart = moment;
        this._magnitudeAtEnd = moment;
        this._loadType = LoadType.My;
        return this;
    }

    /// <summary>
    /// A uniform distributed moment bending the weak axis, stored as Mz.
    /// </summary>
    public IDistributedTransverseLoadBuilderStep4 WithWeakAxisBending(double moment)
    {
        this._magnitudeAtStart = moment;
        this._magnitudeAtEnd = moment;
        this._loadType = LoadType.Mz;
        return this;
    }

    public IDistributedTransverseLoadBuilderFinalStep WithEccentricityInLoadDirection(double eccentricityInLoadDirection)
    {
        // Only BuildDestabilizingLoad reads this value; Build never uses it.
        this._eccentricityInLoadDirection = eccentricityInLoadDirection;
        return this;
    }

    public ElementLoad Build()
    {
        // Only the load type is checked here; the element and magnitudes are checked by the
        // specific build method chosen below.
        if (this._loadType is null)
        {
            throw new Exception($"{nameof(this._loadType)} is not set");
        }

        switch (this._loadType.Value)
        {
            case LoadType.Fy:
                return BuildDistributedWeakAxisTransverseLoad();
            case LoadType.Fz:
                return BuildDistributedStrongAxisTransverseLoad();
            case LoadType.Mx:
                return BuildDistributedTorsionalMoment();
            case LoadType.Fx:
                return BuildDistributedAxialLoad();
            // Both bending-moment kinds go to BuildDistributedMoment, which tells them apart by
            // _loadType.
            case LoadType.My:
            case LoadType.Mz:
                return BuildDistributedMoment();
            case LoadType.B:
            default:
                throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Requires only the element and the eccentricity. The magnitudes are read lazily through the
    /// LoadFunction delegate, so a missing magnitude throws only when that delegate is first
    /// called, not during this build.
    /// </summary>
    public DistributedDestabilizingElementLoad BuildDestabilizingLoad()
    {
        if (this._element is null)
        {
            throw new Exception($"{nameof(this._element)} is not set");
        }

        if (this._eccentricityInLoadDirection is null)
        {
            throw new Exception($"{nameof(this._eccentricityInLoadDirection)} is not set");
        }

        return new DistributedDestabilizingElementLoad(this._element, LoadFunction, this._eccentricityInLoadDirection.Value);
    }

    /// <summary>
    /// Requires the element and both magnitudes before the load vector is computed. The weak-axis,
    /// torsion and axial builds follow the same pattern.
    /// </summary>
    private DistributedStrongAxisTransverseLoad BuildDistributedStrongAxisTransverseLoad()
    {
        if (this._element is null)
        {
            throw new Exception($"{nameof(this._element)} is not set");
        }

        if (this._magnitudeAtStart is null)
        {
            throw new Exception($"{nameof(this._magnitudeAtStart)} is not set");
        }

        if (this._magnitudeAtEnd is null)
        {
            throw new Exception($"{nameof(this._magnitudeAtEnd)} is not set");
        }

        return new DistributedStrongAxisTransverseLoad(GetLoadVector(), this._element, this._magnitudeAtStart.Value, this._magnitudeAtEnd.Value);
    }

    private DistributedWeakAxisTransverseLoad BuildDistributedWeakAxisTransverseLoad()
    {
        if (this._element is null)
        {
            throw new Exception($"{nameof(this._element)} is not set");
        }

        if (this._magnitudeAtStart is null)
        {
            throw new Exception($"{nameof(this._magnitudeAtStart)} is not set");
        }

        if (this._magnitudeAtEnd is null)
        {
            throw new Exception($"{nameof(this._magnitudeAtEnd)} is not set");
        }

        return new DistributedWeakAxisTransverseLoad(GetLoadVector(), this._element, this._magnitudeAtStart.Value, this._magnitudeAtEnd.Value);
    }

    private DistributedMoment BuildDistributedMoment()
    {
        if (this._element is null)
        {
            throw new Exception($"{nameof(this._element)} is not set");
        }

        if (this._magnitudeAtStart is null)
        {
            throw new Exception($"{nameof(this._magnitudeAtStart)} is not set");
        }

        // Only the start magnitude is checked, because both bending methods store the same value
        // at start and end. For My the magnitude goes first and zero second; for Mz the order is
        // swapped.
        return this._loadType == LoadType.My
            ? new DistributedMoment(GetLoadVector(), this._element, this._magnitudeAtStart.Value, 0)
            : new DistributedMoment(GetLoadVector(), this._element, 0, this._magnitudeAtStart.Value);
    }

    private DistributedTorsionalMoment BuildDistributedTorsionalMoment()
    {
        if (this._element is null)
        {
            throw new Exception($"{nameof(this._element)} is not set");
        }

        if (this._magnitudeAtStart is null)
        {
            throw new Exception($"{nameof(this._magnitudeAtStart)} is not set");
        }

        if (this._magnitudeAtEnd is null)
        {
            throw new Exception($"{nameof(this._magnitudeAtEnd)} is not set");
        }

        return new DistributedTorsionalMoment(GetLoadVector(), this._element, this._magnitudeAtStart.Value, this._magnitudeAtEnd.Value);
    }

    public DistributedAxialLoad BuildDistributedAxialLoad()
    {
        if (this._element is null)
        {
            throw new Exception($"{nameof(this._element)} is not set");
        }

        if (this._magnitudeAtStart is null)
        {
            throw new Exception($"{nameof(this._magnitudeAtStart)} is not set");
        }

        if (this._magnitudeAtEnd is null)
        {
            throw new Exception($"{nameof(this._magnitudeAtEnd)} is not set");
        }

        return new DistributedAxialLoad(GetLoadVector(), this._element, this._magnitudeAtStart.Value, this._magnitudeAtEnd.Value);
    }

    /// <summary>
    /// Computes equivalent nodal loads. For each degree of freedom of the chosen shape function, it
    /// integrates load times shape function over the element length with a five-point
    /// Gauss-Legendre rule, which is exact for polynomials up to degree nine.
    /// </summary>
    private FEAVector GetLoadVector()
    {
        if (this._element is null)
        {
            throw new Exception($"{nameof(this._element)} is not set");
        }

        var dofColl = this._element.LocalDegreesOfFreedom;
        var shapeFunction = GetEquivalentShapeFunction();

        var n = shapeFunction.DegreesOfFreedom.Count;
        // Sized to all of the element's local degrees of freedom. Slots the shape function does
        // not cover stay zero, and each shape-function degree of freedom's Index must fall inside
        // this range.
        Vector<double> vec = Vector<double>.Build.Dense(dofColl.Count);
        for (int i = 0; i < n; i++)
        {
            DegreeOfFreedom dof = shapeFunction.DegreesOfFreedom[i];
            // For example, a uniform load of 3 over length 2, integrated against an entry equal to
            // 1 - x/2, gives 3.
            vec[dof.Index] = GaussLegendreRule.Integrate(
                // A moment does work through the slope, so the first derivative is integrated.
                x => LoadFunction(x) * (this._loadType is LoadType.My or LoadType.Mz ? shapeFunction.GetFirstDerivateOfShapeFunction(x) : shapeFunction.GetShapeFunction(x))[dof],
                0,
                this._element.Length,
                5
            );
        }

        // The integrated values are in local element axes. ConvertLocalToGlobal on the element's
        // TransformationMatrix returns the vector that is passed to each load's constructor.
        var localVector = new FEAVector(vec, dofColl);
        return this._element.TransformationMatrix.ConvertLocalToGlobal(localVector);
    }

    /// <summary>
    /// Maps the load kind to the element's shape function: Fy and Mz use weak-axis deflection, Fz
    /// and My use strong-axis deflection, Mx uses twist and Fx uses elongation. A missing shape
    /// function throws with a message naming what the element cannot do.
    /// </summary>
    private FEA.ShapeFunctions.ShapeFunction GetEquivalentShapeFunction()
    {
        if (this._element is null)
        {
            throw new Exception($"{nameof(this._element)} is not set");
        }

        if (this._loadType is null)
        {
            throw new Exception($"{nameof(this._loadType)} is not set");
        }

        switch (this._loadType.Value)
        {
            case LoadType.Mz:
            case LoadType.Fy:
                if (this._element.WeakAxisDeflectionShapeFunction is null)
                {
                    throw new Exception("Element is not able to deflect about weak axis");
                }

                return this._element.WeakAxisDeflectionShapeFunction;
            case LoadType.My:
            case LoadType.Fz:
                if (this._element.StrongAxisDeflectionShapeFunction is null)
                {
                    throw new Exception("Element is not able to deflect about strong axis");
                }

                return this._element.StrongAxisDeflectionShapeFunction;

            case LoadType.Mx:
                if (this._element.TwistShapeFunction is null)
                {
                    throw new Exception("Element is not able to twist");
                }

                return this._element.TwistShapeFunction;
            case LoadType.Fx:
                if (this._element.ElongationShapeFunction is null)
                {
                    throw new Exception("Element is not able to elongate");
                }

                return this._element.ElongationShapeFunction;
            case LoadType.B:
            default:
                throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Interpolates linearly between the two magnitudes over the element length; with start 2, end
    /// 6 and length 4, x = 1 gives 2 + 4/4·1 = 3. It is also handed out as the destabilizing load's
    /// delegate, so its null checks run on every evaluation.
    /// </summary>
    private double LoadFunction(double x)
    {
        if (this._element is null)
        {
            throw new Exception($"{nameof(this._element)} is not set");
        }

        if (this._magnitudeAtStart is null)
        {
            throw new Exception($"{nameof(this._magnitudeAtStart)} is not set");
        }

        if (this._magnitudeAtEnd is null)
        {
            throw new Exception($"{nameof(this._magnitudeAtEnd)} is not set");
        }
        return this._magnitudeAtStart.Value + (this._magnitudeAtEnd.Value - this._magnitudeAtStart.Value) / this._element.Length * x;
    }
}

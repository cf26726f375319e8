using System;
using System.Collections.Generic;
using System.Linq;

using MelsaBex.Library.Models.Loads;
using MelsaBex.Library.Models.Results;

namespace MelsaBex.Library.Models.Imperfections;

/// <summary>
/// Builder class for creating an imperfection loadcase in the form of linearly distributed bow imperfection loads.
/// Based on the PhD thesis "BEITRÄGE ZUR BERECHNUNG SCHIEFER IMPERFEKTIONEN", TU München, 01/2019.
/// </summary>
public class BowImperfectionBuilder
{
    private IEnumerable<ElementResult> _shapeElementResults;

    private double _amplitude;

    private IEnumerable<ElementResult> _axialForceElementResults;

    /// <summary>
    /// Retrieves a builder instance.
    /// </summary>
    public static BowImperfectionBuilder NewBuilder(FEAModel model)
    {
        return new BowImperfectionBuilder(model);
    }

    private BowImperfectionBuilder(FEAModel model)
    {
        this.Model = model;
    }

    /// <summary>
    /// Gets the FEA Model parent of the builder.
    /// </summary>
    public FEAModel Model { get; }

    /// <summary>
    /// Set the shape and amplitude of the bow imperfection.
    /// </summary>
    /// <param name="shapeElementResults">The element results of for the shape that should be used for the bow imperfection.</param>
    /// <param name="amplitude">The amplitude that shape should have.</param>
    public BowImperfectionBuilder WithShape(IEnumerable<ElementResult> shapeElementResults, double amplitude)
    {
        this._shapeElementResults = shapeElementResults ?? throw new ArgumentNullException(nameof(shapeElementResults));
        this._amplitude = amplitude;
        return this;
    }

    /// <summary>
    /// Set the element results providing the axial forces the bow imperfection loads are calibrated to.
    /// </summary>
    /// <param name="axialForceElementResults">The element results providing the axial forces.</param>
    public BowImperfectionBuilder WithElementResults(IEnumerable<ElementResult> axialForceElementResults)
    {
        this._axialForceElementResults = axialForceElementResults ?? throw new ArgumentNullException(nameof(axialForceElementResults));
        return this;
    }

    /// <summary>
    /// Builds the bow imperfection.
    /// </summary>
    public IEnumerable<ElementLoad> Build()
    {
        if (this._shapeElementResults == null)
            throw new Exception($"{nameof(this._shapeElementResults)} is not set");
        if (this._axialForceElementResults == null)
            throw new Exception($"{nameof(this._axialForceElementResults)} is not set");

        // Scales the shape so that its largest sampled strong-axis deflection equals the
        // amplitude; for example amplitude 0.01 and max 0.5 give a factor of 0.02.
        var amplitudeFactor = this._amplitude / GetMaxDeflection(this._shapeElementResults);

        var loads = new List<ElementLoad>();
        foreach (var element in this.Model.Elements)
        {
            // Elements lacking either a shape result or an axial result get no imperfection load.
            var shapeResult = this._shapeElementResults.FirstOrDefault(item => item.Element == element);
            var axialResult = this._axialForceElementResults.FirstOrDefault(item => item.Element == element);

            if (shapeResult == null || axialResult == null)
                continue;

            // The normal force is read only at x = 0 and treated as constant along the element.
            var normalForce = axialResult.GetNormalForce(0); // Assume constant normal force for steel members, compression is negative

            var strongAxisLoad = GetStrongAxisBowImperfectionLoad(element, shapeResult, normalForce, amplitudeFactor);
            if (strongAxisLoad != null)
                loads.Add(strongAxisLoad);

            var weakAxisLoad = GetWeakAxisBowImperfectionLoad(element, shapeResult, normalForce, amplitudeFactor);
            if (weakAxisLoad != null)
                loads.Add(weakAxisLoad);
        }
        return loads;
    }

    private static double GetMaxDeflection(IEnumerable<ElementResult> shapeElementResults)
    {
        var maxDeflection = 0d;
        foreach (var elementResult in shapeElementResults)
        {
            // Eleven evenly spaced points, ends included, are sampled per element, so a peak
            // between the points is not seen.
            for (int i = 0; i <= 10; i++)
            {
                var distance = elementResult.Element.Length * i / 10;
                // Only the strong axis is used to normalise, even though the weak-axis loads are
                // scaled by the same factor.
                maxDeflection = Math.Max(maxDeflection, Math.Abs(elementResult.GetStrongAxisDeflection(distance)));
            }
        }

        // A zero maximum would make the amplitude factor infinite.
        if (maxDeflection == 0)
            throw new Exception($"The supplied shape has no deflection to normalize the bow imperfection amplitude against");

        return maxDeflection;
    }

    private static ElementLoad GetStrongAxisBowImperfectionLoad(Element element, ElementResult shapeResult, double normalForce, double amplitudeFactor)
    {
        if (element.StrongAxisDeflectionShapeFunction == null || element.CrossSection.StrongAxisMomentOfInertia == 0)
            return null;

        var EI = element.Material.YoungsModulus * element.CrossSection.StrongAxisMomentOfInertia;

        var firstM = amplitudeFactor * shapeResult.GetStrongAxisBendingMoment(0);
        var lastM = amplitudeFactor * shapeResult.GetStrongAxisBendingMoment(element.Length);

        // The equivalent load is q = −N·M/EI at each end, interpolated linearly between them;
        // compression (N < 0) gives q with the same sign as M.
        var startLoad = -normalForce * firstM / EI;
        var endLoad = -normalForce * lastM / EI;

        // Zero loads are dropped so that no empty load object is created.
        if (startLoad == 0 && endLoad == 0)
            return null;

        var load = DistributedLoadBuilder
            .NewBuilder()
            .WithElement(element)
            .WithStrongAxisLoading(startLoad, endLoad)
            .Build();

        return load;
    }

    private static ElementLoad GetWeakAxisBowImperfectionLoad(Element element, ElementResult shapeResult, double normalForce, double amplitudeFactor)
    {
        if (element.WeakAxisDeflectionShapeFunction == null || element.CrossSection.WeakAxisMomentOfInertia == 0)
            return null;

        var EI = element.Material.YoungsModulus * element.CrossSection.WeakAxisMomentOfInertia;

        var firstM = amplitudeFactor * shapeResult.GetWeakAxisBendingMoment(0);
        var lastM = amplitudeFactor * shapeResult.GetWeakAxisBendingMoment(element.Length);

        var startLoad = -normalForce * firstM / EI;
        var endLoad = -normalForce * lastM / EI;

        if (startLoad == 0 && endLoad == 0)
            return null;

        var load = DistributedLoadBuilder
            .NewBuilder()
            .WithElement(element)
            .WithWeakAxisLoading(startLoad, endLoad)
            .Build();

        return load;
    }
}

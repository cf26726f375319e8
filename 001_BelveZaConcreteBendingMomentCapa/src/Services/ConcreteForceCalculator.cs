/*
 * Evaluates, at one depth x, the concrete force per unit depth of a single layer and the two
 * moments of that force, combining layer geometry with a stress-strain relation. Geometry is
 * looked up at x - h1, relative to the layer's h1, while the stress relation receives x together
 * with h1 and h2.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Services;

internal class ConcreteForceCalculator
{
    public ConcreteForceCalculator(ConcreteLayer concreteLayer, IStressStrainRelations stressStrainRelations)
    {
        ConcreteLayer = concreteLayer;
        StressStrainRelations = stressStrainRelations;
    }
    internal ConcreteLayer ConcreteLayer { get; }
    internal IStressStrainRelations StressStrainRelations { get; }


    /// <summary>
    /// The lever arm is x itself, so this moment is taken about the level x = 0.
    /// </summary>
    internal double GetMomentXFunction(double x)
    {
        return GetForceFunction(x) * x;
    }
    internal double GetMomentYFunction(double x)
    {
        return GetForceFunction(x) * ConcreteLayer.GetXCenterCoordinate(x - ConcreteLayer.h1);
    }

    internal double GetForceFunction(double x)
    {
        double width = ConcreteLayer.GetWidthConcreteSection(x - ConcreteLayer.h1);
        double stress = StressStrainRelations.GetStressDistribution(x, ConcreteLayer.h1, ConcreteLayer.h2);
        return width * stress;
    }
}

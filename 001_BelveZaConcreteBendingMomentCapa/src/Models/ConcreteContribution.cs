/*
 * Works out the resultant force of the concrete stresses over a rotated section, where that force
 * acts, and the moments it gives about the section centroid. The constructor stores its inputs and
 * then calls SetProperties, which splits the layers where the stress formula changes and
 * integrates force and first moments layer by layer. It then divides each moment by the force to
 * get the compression-zone centroid and multiplies the force by the lever arms from the section
 * centroid.
 */
using MathNet.Numerics.Integration;
using BelveZa.Concrete.BendingMomentCapacity.Library.Services;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;
using System.Collections.Generic;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Models;

public class ConcreteContribution
{
    internal ConcreteContribution(ConcreteSection rotatedConcreteSection, List<ConcreteLayer> rotatedConcreteSectionLayers,
        IStressStrainRelations stressStrainRelations)
    {
        RotatedConcreteSection = rotatedConcreteSection;
        Layers = rotatedConcreteSectionLayers;
        StressStrainRelations = stressStrainRelations;
        // This must run after the three assignments above because SetProperties reads all of them.
        SetProperties();
    }

    public ConcreteSection RotatedConcreteSection { get; }
    internal List<ConcreteLayer> Layers { get; }
    public IStressStrainRelations StressStrainRelations { get; }
    public double Force { get; private set; }
    public double Mx { get; private set; }
    public double My { get; private set; }
    public Coordinate CentroidCompressionZone { get; private set; }
    public Coordinate MomentEccConcrete { get; private set; }

    internal void SetProperties()
    {
        // This works on a new, split list, but SetValues inside it rewrites h1 and h2 on the layer
        // objects that Layers shares.
        var concreteLayers = Layers.ConvertToConcreteLayers(StressStrainRelations);

        Force = concreteLayers.Sum(item => item.GetForce(StressStrainRelations.xNeutralAxis, StressStrainRelations));

        // With zero force no centroid can be formed, so both moments are set to zero and
        // CentroidCompressionZone and MomentEccConcrete stay null.
        if (Force != 0)
        {

            var concreteContributionCentroidNumerator = concreteLayers
                     .Sum(item => item.GetMX(StressStrainRelations.xNeutralAxis, StressStrainRelations));
            var concreteContributionCentroidDenominator = Force;
            var concreteContributionCentroid =
                concreteContributionCentroidNumerator / concreteContributionCentroidDenominator;

            var rotatedYMax = RotatedConcreteSection.Coordinates.Max(item => item.Y);
            // The moment-to-force ratio is used as a depth below the highest y of the rotated
            // section, so subtracting it from that y gives the centroid's y coordinate.
            var distanceFromYMax = rotatedYMax - concreteContributionCentroid;

            var concreteContributionCentroidNumeratorMy =
                concreteLayers.Sum(item => item.GetMY(StressStrainRelations.xNeutralAxis,
                StressStrainRelations));
            var concreteContributionCentroidDenominatorMy = Force;
            var concreteContributionCentroidMy =
                concreteContributionCentroidNumeratorMy / concreteContributionCentroidDenominatorMy;

            CentroidCompressionZone = new Coordinate(concreteContributionCentroidMy, distanceFromYMax);
            var momentArmX = CentroidCompressionZone.X - RotatedConcreteSection.CCentX;
            var momentArmY = CentroidCompressionZone.Y - RotatedConcreteSection.CCentY;

            MomentEccConcrete = new Coordinate(momentArmX, momentArmY);

            // For example, a Force of 1000 whose centroid lies 0.15 above CCentY gives Mx = 150,
            // and a centroid left of CCentX makes My negative.
            Mx = Force * momentArmY;
            My = Force * momentArmX;
        }
        else
        {
            Mx = 0;
            My = 0;
        }
    }
}

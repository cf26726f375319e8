/*
 * Combines the per-bar reinforcement results and the concrete result into a resultant tension
 * force and a resultant compression force, plus their centroids and the lever arm between them.
 * The constructor runs SetProperties, so all derived values are fixed when the object is built.
 * Tension comes from bars with negative force. Compression comes from bars with positive force
 * plus the concrete, and depths are measured down from MaxY.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;
using BelveZa.Concrete.BendingMomentCapacity.Library.Services;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Models;

public class Forces
{
    public Forces(List<ReinforcementContribution> reinforcementContributions, ConcreteContribution concreteContribution, double maxY)
    {
        ReinforcementContributions = reinforcementContributions;
        ConcreteContribution = concreteContribution;
        MaxY = maxY;
        SetProperties();
    }

    public List<ReinforcementContribution> ReinforcementContributions { get; }

    public ConcreteContribution ConcreteContribution { get; }

    public double MaxY { get; }

    public double TotalTensionForce { get; private set; }

    public double TotalCompressionForce { get; private set; }

    public Coordinate TensionCentroid { get; private set; }

    public Coordinate CompressionCentroid { get; private set; }

    public double Z { get; private set; }

    public double Zx { get; private set; }

    public double Zy { get; private set; }

    public double DepthTension { get; private set; }

    public double DepthCompression { get; private set; }

    internal void SetProperties()
    {
        // Tension forces are negative, so dividing the summed moments by the negative total still
        // gives the coordinate. Two bars of -100 at y = 0.05 give Mx = -5 each, and -10 / -200 =
        // 0.05.
        var rebarsForTension = ReinforcementContributions.Where(item => item.Force < 0);
        TotalTensionForce = rebarsForTension.Sum(item => item.Force);
        var tMoment = rebarsForTension.Sum(item => item.Mx);
        var tForce = rebarsForTension.Sum(item => item.My);

        var tensionZ = tMoment / TotalTensionForce;
        var tensionX = tForce / TotalTensionForce;

        // With no bar in tension, the divisions above give NaN and are replaced here. X becomes 0
        // and Y becomes the lowest bar's Y, because MaxY minus the largest Depth (MaxY - Y) equals
        // the smallest Y.
        if (TotalTensionForce == 0)
        {
            tensionX = 0;
            tensionZ = MaxY - ReinforcementContributions.Max(item => item.Depth);
        }
        TensionCentroid = new(tensionX, tensionZ);

        var rebarsForCompression = ReinforcementContributions.Where(item => item.Force > 0);
        TotalCompressionForce = rebarsForCompression.Sum(item => item.Force) + ConcreteContribution.Force;
        // The concrete adds its own Mx and My, plus its force times the rotated section's CCentY
        // and CCentX.
        var cMoment = rebarsForCompression.Sum(item => item.Mx) + ConcreteContribution.Mx + ConcreteContribution.Force * ConcreteContribution.RotatedConcreteSection.CCentY;
        var cForce = rebarsForCompression.Sum(item => item.My) + ConcreteContribution.My + ConcreteContribution.Force * ConcreteContribution.RotatedConcreteSection.CCentX;

        var compressionZ = cMoment / TotalCompressionForce;
        var compressionX = cForce / TotalCompressionForce;
        CompressionCentroid = new(compressionX,compressionZ);

        // Offsets of 0.3 and 0.4 give Z = 0.5.
        Zx = Math.Abs(CompressionCentroid.X - TensionCentroid.X);
        Zy = Math.Abs(CompressionCentroid.Y - TensionCentroid.Y);
        Z = Math.Sqrt(Zy * Zy + Zx * Zx);

        DepthCompression = MaxY - CompressionCentroid.Y;
        DepthTension = MaxY - TensionCentroid.Y;
    }
}

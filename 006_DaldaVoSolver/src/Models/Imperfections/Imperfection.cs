/*
 * Holds four functions of a location, giving deformation and rotation about the strong and weak
 * axes, and scales each result by one shared amplification factor when it is read. The
 * parameterless constructor yields an imperfection whose getters all return 0, whatever factor is
 * later applied.
 */
namespace DaldaVo.Solver.Models.Imperfections;

public class Imperfection
{
    internal Imperfection(
        Func<double, double> strongAxisDeformation,
        Func<double, double> strongAxisRotation,
        Func<double, double> weakAxisDeformation,
        Func<double, double> weakAxisRotation,
        double amplicationFactor
        )
    {
        StrongAxisRotation = strongAxisRotation ?? throw new ArgumentNullException(nameof(strongAxisRotation));
        StrongAxisDeformation = strongAxisDeformation ?? throw new ArgumentNullException(nameof(strongAxisDeformation));

        WeakAxisRotation = weakAxisRotation ?? throw new ArgumentNullException(nameof(weakAxisRotation));
        WeakAxisDeformation = weakAxisDeformation ?? throw new ArgumentNullException(nameof(weakAxisDeformation));

        AmplicationFactor = amplicationFactor;
    }

    internal Imperfection()
    {
        StrongAxisDeformation = x => 0;
        StrongAxisRotation = x => 0;
        WeakAxisDeformation = x => 0;
        WeakAxisRotation = x => 0;

        AmplicationFactor = 0;
    }

    private Func<double, double> StrongAxisRotation { get; }
    private Func<double, double> StrongAxisDeformation { get; }
    private Func<double, double> WeakAxisRotation { get; }
    private Func<double, double> WeakAxisDeformation { get; }
    private double AmplicationFactor { get; set; }

    public double GetStrongAxisRotationAt(double location)
    {
        // Each getter evaluates its function at the given location and multiplies by the current
        // factor, so a function value of 0.002 with factor 5 gives 0.01.
        return StrongAxisRotation(location) * AmplicationFactor;
    }

    public double GetStrongAxisDeformationAt(double location)
    {
        return StrongAxisDeformation(location) * AmplicationFactor;
    }

    public double GetWeakAxisRotationAt(double location)
    {
        return WeakAxisRotation(location) * AmplicationFactor;
    }

    public double GetWeakAxisDeformationAt(double location)
    {
        return WeakAxisDeformation(location) * AmplicationFactor;
    }

    internal void SetAmplificationFactor(double multiplier)
    {
        // Multiplies rather than replaces, so calls compound: a factor of 2 followed by calls with
        // 3 and then 0.5 leaves 3.
        AmplicationFactor = multiplier * AmplicationFactor;
    }
}

/*
 * Checks a solved state against equilibrium: the reaction moments must match the load moments, and
 * the compression force, tension force and axial load must sum to about zero. Each check passes
 * when the absolute residual is strictly below a tolerance.
 */
namespace BelveZa.Concrete.BendingMomentCapacity.Library.Models;

internal class EquilibriumValidator
{
    internal EquilibriumValidator(Reaction reactions, Loads loads, Forces forces)
    {
        Reactions = reactions;
        Loads = loads;
        Forces = forces;
    }

    Reaction Reactions { get; }
    Loads Loads { get; }
    Forces Forces { get; }

    private double GetMomentLimit()
    {
        // The tolerance is 0.1% of the magnitude but never below 100. For example, 500000 gives a
        // limit of 500, while 20000 gives 100.
        var limit = Math.Max(100.0, Math.Abs(Loads.MTotalForEquilibrium * 0.001));
        return limit;
    }

    private double GetForceLimit()
    {
        var limit = Math.Max(100.0, Math.Abs(Loads.AxialForce * 0.001));
        return limit;
    }

    internal bool IsValidMX()
    {
        double xResult = Reactions.MX - Loads.MXForEquilibrium;
        var limit = GetMomentLimit();
        return CheckValue(xResult, limit);
    }

    internal bool IsValidMY()
    {
        double xResult = Reactions.MY - Loads.MYForEquilibrium;
        var limit = GetMomentLimit();
        return CheckValue(xResult, limit);
    }

    internal bool IsValidForce()
    {
        // The three terms are expected to cancel, so their signed sum is the residual.
        double forceSum = Forces.TotalCompressionForce + Forces.TotalTensionForce + Loads.AxialForce;
        var limit = GetForceLimit();
        return CheckValue(forceSum, limit);
    }

    /// <summary>
    /// The checks run in order and short-circuit, so IsValidMY and IsValidForce are skipped once an
    /// earlier check fails.
    /// </summary>
    internal bool IsValidResults()
    {
        if (IsValidMX() && IsValidMY() && IsValidForce())
        {
            return true;
        }

        return false;
    }

    private bool CheckValue(double value, double limit)
    {
        if (Math.Abs(value) < limit)
        {
            return true;
        }

        return false;
    }
}

/*
 * Contract for a combined bending and tension utilization check, exposing the tension and bending
 * values of its equation beside the inherited utilization and LaTeX output.
 */
using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_2_3_CombinedBendingTension
{    
    public interface IEq_CombinedBendingTensionUtilization : IEq_UtilizationBase
    {
        string Equation { get; }
        double fT0d { get; }
        double fMyd { get; }
        double fMzd { get; }
        double km { get; }
        double SigmaT0d { get; }
        double SigmaMyd { get; }
        double SigmaMzd { get; }
    }
}

/*
 * Contract for a combined bending and compression utilization check, exposing the compression and
 * bending values of its equation beside the inherited utilization and LaTeX output.
 */
using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_2_4_CombinedBendingCompression
{ 
    public interface IEq_CombinedBendingCompressionUtilization : IEq_UtilizationBase
    {
        string Equation { get; } 
        double fc0d { get; } 
        double fMyd { get; } 
        double fMzd { get; } 
        double km { get; } 
        double SigmaC0d { get; } 
        double SigmaMyd { get; } 
        double SigmaMzd { get; }

    }
}

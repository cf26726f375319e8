/*
 * Has the same members as the combined bending and compression contract but is a separate
 * interface, since the two share no type beyond IEq_UtilizationBase.
 */
using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling
{
    public interface IEq_CombinedBendingBucklingUtilization : IEq_UtilizationBase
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

/*
 * Describes a bending utilization check that exposes the strengths, stresses and factor entering
 * its equation, and lets callers set that equation's LaTeX text from one string per axis.
 */
using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_1_6_Bending
{          
    public interface IEq_BendingUtilization : IEq_UtilizationBase
    {
        string Equation { get; } 
        double fMyd { get; } 
        double fMzd { get; } 
        double km { get; } 
        double SigmaMyd { get; } 
        double SigmaMzd { get; }

        void SetEquationLatexString(string designStrenghtY, string designStrenghtZ);
    }
}

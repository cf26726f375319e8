/*
 * Bundles first-order and optional second-order finite-element results for a concrete member with
 * the designer object that checked it, two imperfection functions, an optional long-term ratio and
 * a biaxial-stiffness flag. The constructor fills the inherited Utilization from the designer's
 * ULS calculations and MaximumRelativeDeflection from its SLS calculations. Each of these stays
 * null when its collection is null or empty. GetWarning and the two imperfection accessors only
 * read that state afterwards.
 */
using System;
using System.Linq;
using DaldaVo.Solver;
using DaldaVo.Solver.Models;
using BelveZa.Concrete.Library;
using BelveZa.Concrete.Library.Models;

namespace DaldaVo.Library.Models.Results
{
    public class AllLoadsConcreteResult : AllLoadsResult
    {
        internal AllLoadsConcreteResult(BelveZaer designer, FEAResult firstOrderResult, FEAResult? secondOrderResult, Func<double, double> strongAxisImperfection, Func<double, double> weakAxisImperfection, bool validDeflection, double? longTermRatio, bool biaxialStiffnessIsUsed)
            : base(firstOrderResult, secondOrderResult, validDeflection)
        {
            Designer = designer ?? throw new ArgumentNullException(nameof(designer));
            StrongAxisImperfection = strongAxisImperfection ?? throw new ArgumentNullException(nameof(strongAxisImperfection));
            WeakAxisImperfection = weakAxisImperfection ?? throw new ArgumentNullException(nameof(weakAxisImperfection));

            if (designer.ULSCalculations != null && designer.ULSCalculations.Any())
            {
                // A missing second-order result is reported as infinite utilization, so it exceeds
                // any finite limit, and GetWarning then returns the instability message.
                if (SecondOrderResult == null) Utilization = double.PositiveInfinity;
                else Utilization = designer.ULSCalculations!.GetUtilization();
            }
            if (designer.SLSCalculations != null && designer.SLSCalculations!.Any())
            {
                MaximumRelativeDeflection = designer?.SLSCalculations?.GetMaximumRelativeDeflection();
            }
            // Null is allowed. Otherwise NaN, negatives, and anything at or above double.MaxValue
            // (including positive infinity) throw: 0 and 0.8 pass, -0.1 throws.
            if (longTermRatio != null && (double.IsNaN(longTermRatio.Value) || longTermRatio < 0 || longTermRatio >= double.MaxValue)) throw new ArgumentException($"'{longTermRatio}' is not a valid input", nameof(longTermRatio));

            LongTermRatio = longTermRatio;
            BiaxialStiffnessIsUsed = biaxialStiffnessIsUsed;
        }

        public double? LongTermRatio { get; }

        public bool BiaxialStiffnessIsUsed { get; }

        internal BelveZaer Designer { get; }

        private Func<double, double> StrongAxisImperfection { get; }
        private Func<double, double> WeakAxisImperfection { get; }

        public override string? GetWarning()
        {
            // No ULS calculations leaves utilization null, so the base warning applies.
            if (Utilization == null) return base.GetWarning();
            if (SecondOrderResult == null)
            {
                return $"The model is unstable due to second order effects. Therefore only the first order results are available.";
            }
            return null;
        }

        public double GetStrongAxisImperfectionAt(double location)
        {
            return StrongAxisImperfection(location);
        }

        public double GetWeakAxisImperfectionAt(double location)
        {
            return WeakAxisImperfection(location);
        }
    }
}

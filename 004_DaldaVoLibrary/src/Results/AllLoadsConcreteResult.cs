/*
 * Builds the combined-load result for a concrete member. The constructor checks its inputs and
 * keeps the designer and two imperfection functions of location. It then derives utilization and
 * maximum relative deflection from the designer's ULS and SLS calculations. When ULS calculations
 * exist but no second-order result was given, utilization is positive infinity, which makes the
 * base GetWarning report second-order instability.
 */
using DaldaVo.Library.Results.LoadCombinationResults;
using BelveZa.Concrete.Library;
using BelveZa.Concrete.Library.Models;
using System;
using System.Linq;

namespace DaldaVo.Library.Results
{
  public class AllLoadsConcreteResult : AllLoadsResult
  {
    internal AllLoadsConcreteResult(BelveZaer designer,
                             FEAResult firstOrderResult,
                             FEAResult secondOrderResult,
                             Func<double, double> strongAxisImperfection,
                             Func<double, double> weakAxisImperfection) : base(firstOrderResult, secondOrderResult)
    {
      Designer= designer ?? throw new ArgumentNullException(nameof(designer));
      StrongAxisImperfection = strongAxisImperfection ?? throw new ArgumentNullException(nameof(strongAxisImperfection));
      WeakAxisImperfection = weakAxisImperfection ?? throw new ArgumentNullException(nameof(weakAxisImperfection));
      // Utilization stays null when the ULS collection is null or empty; the null-conditional with
      // ?? false covers both cases.
      if (designer.ULSCalculations?.Any() ?? false)
      {
        if (SecondOrderResult == null)
          Utilization = double.PositiveInfinity;
        else
          Utilization = designer.ULSCalculations.GetUtilization();
      }

      if (designer.SLSCalculations != null)
        MaximumRelativeDeflection = designer?.SLSCalculations?.GetMaximumRelativeDeflection();

    }

    internal BelveZaer Designer { get; }
    private Func<double, double> StrongAxisImperfection { get; }
    private Func<double, double> WeakAxisImperfection { get; }

    public double GetStrongAxisImperfectionAt(double location) => StrongAxisImperfection.Invoke(location);
    public double GetWeakAxisImperfectionAt(double location) => WeakAxisImperfection.Invoke(location);
  }
}

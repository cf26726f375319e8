/*
 * Builds the combined-load result for a timber member from a required designer and the FEA
 * results. Utilization is set only when ULS calculations exist, and it is positive infinity
 * without a second-order result. Maximum relative deflection is read only when SLS calculations
 * are present.
 */
using BelveZa.Timber.Library;
using BelveZa.Timber.Library.Models;
using System;
using System.Linq;

namespace DaldaVo.Library.Results
{
  public class AllLoadsTimberResult : AllLoadsResult
  {
    internal AllLoadsTimberResult(BelveZaer designer,
                         FEAResult firstOrderResult,
                         FEAResult secondOrderResult) : base(firstOrderResult, secondOrderResult)
    {
      Designer = designer ?? throw new ArgumentNullException(nameof(designer));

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
  }
}

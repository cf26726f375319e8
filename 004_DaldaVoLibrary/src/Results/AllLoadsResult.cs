/*
 * Holds the first- and second-order FEA results for the combined loading, plus nullable summary
 * values that derived classes set in their constructors. The first-order result is required. A
 * null second-order result is allowed and means only first-order results exist.
 */
using System;

namespace DaldaVo.Library.Results
{
  public class AllLoadsResult : ICalculationResult
  {
    internal AllLoadsResult(FEAResult firstOrderResult, FEAResult secondOrderResult)
    {
      FirstOrderResult = firstOrderResult ?? throw new ArgumentNullException(nameof(firstOrderResult));
      SecondOrderResult = secondOrderResult;
    }

    public FEAResult FirstOrderResult { get; }

    public FEAResult SecondOrderResult { get; }

    public double? Utilization { get; protected set; }

    public double? MaximumRelativeDeflection { get; protected set; }


    public double? MaximumDeflection { get; protected set; }


    /// <summary>
    /// Warns only when utilization has a value and the second-order result is null.
    /// </summary>
    public string GetWarning()
    {
      if (!Utilization.HasValue)
      {
        // Nothing to do
        return null;
      }
      else if (SecondOrderResult == null)
      {
        return "The model is unstable due to second order effects. Therefore only the first order results are available.";
      }

      return null;
    }
  }
}

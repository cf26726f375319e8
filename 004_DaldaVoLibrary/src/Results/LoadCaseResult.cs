/*
 * Holds the result of a single load case, which carries only a first-order analysis.
 * SecondOrderResult is never assigned, so it stays null, GetDefaultFEAResult returns the
 * first-order result, and GetWarning always returns null.
 */
using DaldaVo.Library.V6.Models.Loads;
using System;

namespace DaldaVo.Library.Results
{
  public class LoadCaseResult : ICalculationResult
  {
    internal LoadCaseResult(LoadCase loadCase, FEAResult firstOrderResult)
    {
      LoadCase = loadCase ?? throw new ArgumentNullException(nameof(loadCase));
      FirstOrderResult = firstOrderResult ?? throw new ArgumentNullException(nameof(firstOrderResult));
    }

    public LoadCase LoadCase { get; }
    public FEAResult FirstOrderResult { get; }
    public FEAResult SecondOrderResult { get; }

    public string GetWarning()
    {
      return null;
    }
  }
}

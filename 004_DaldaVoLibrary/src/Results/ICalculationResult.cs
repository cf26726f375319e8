/*
 * Common contract for analysis results. The default FEA result is the second-order one when
 * present, and the first-order one otherwise.
 */
namespace DaldaVo.Library.Results
{
  public interface ICalculationResult
  {
    FEAResult FirstOrderResult { get; }

    FEAResult SecondOrderResult { get; }

    string GetWarning();

    public FEAResult GetDefaultFEAResult()
    {
      if (SecondOrderResult != null)
        return SecondOrderResult;
      return FirstOrderResult;
    }

  }
}

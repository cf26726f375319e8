/*
 * Groups the first-order result and the critical load result with a second-order result, which is
 * kept only when the critical load factor exceeds 1.
 */
namespace MelsaBex.Library.Models.Results
{
    public class SecondOrderFEAResult
    {
        public SecondOrderFEAResult(FEAResult firstOrderResult, FEAResult secondOrderResult, CriticalLoadResult criticalLoadResult)
        {
            FirstOrderResult = firstOrderResult ?? throw new ArgumentNullException(nameof(firstOrderResult));
            CriticalLoadResult = criticalLoadResult ?? throw new ArgumentNullException(nameof(criticalLoadResult));
            // With a factor of 1 or less, secondOrderResult is neither checked nor stored, so
            // SecondOrderResult stays null. A factor of 0.8 leaves it null even when a result is
            // passed in.
            if (CriticalLoadResult.CritialLoadFactor > 1)
            {
                SecondOrderResult = secondOrderResult ?? throw new ArgumentNullException(nameof(secondOrderResult));
            }
        }

        public FEAResult FirstOrderResult { get; }
        public FEAResult? SecondOrderResult { get; }

        public CriticalLoadResult CriticalLoadResult { get; }
    }
}

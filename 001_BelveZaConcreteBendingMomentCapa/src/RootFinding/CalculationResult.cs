namespace BelveZa.Concrete.BendingMomentCapacity.Library.RootFinding;

/// <summary>
/// This class allows to wrap a calculation result together with the input value it was computed for and whether the calculation
/// has crashed at that input value.
/// </summary>
internal class CalculationResult
{
    internal double InputValue { get; }
    internal bool IsCrashing { get; }
    /// <summary>
    /// The NaN initializer is always overwritten by the constructor.
    /// </summary>
    internal double Value { get; } = double.NaN;

    public CalculationResult(double inputValue, bool isCrashing, double value)
    {
        InputValue = inputValue;
        IsCrashing = isCrashing;
        Value = value;
    }

    /// <summary>Outputs a nice summary of the iteration for debugging purposes.</summary>
    public override string ToString()
    {
        return $"{nameof(IsCrashing)}: {IsCrashing}, {nameof(InputValue)}: {InputValue.ToString("N8")}, {nameof(Value)}: {Value.ToString("N0")}";
    }
}

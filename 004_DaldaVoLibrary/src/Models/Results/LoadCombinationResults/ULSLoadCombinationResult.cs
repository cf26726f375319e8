/*
 * Load combination result for ULS that adds a utilization. The value stays 0 until a derived class
 * sets it through the protected setter or the private protected field.
 */
using DaldaVo.Library.Models.LoadCombinations;

namespace DaldaVo.Library.Models.Results.LoadCombinationResults;

public class ULSLoadCombinationResult : LoadCombinationResult
{
    private protected double _utilization;

    internal ULSLoadCombinationResult(LoadCombination loadCombination, FEAResult firstOrderResult, FEAResult? secondOrderResult, bool validDeflection)
        : base(loadCombination, firstOrderResult, secondOrderResult, validDeflection)
    {
    }

    public virtual double Utilization
    {
        get => _utilization;
        protected set => _utilization = value;
    }
}

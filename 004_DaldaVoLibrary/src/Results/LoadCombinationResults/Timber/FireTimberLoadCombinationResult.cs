/*
 * Fire-design result for one timber load combination. After the base stores the combination and
 * FEA results, the constructor derives utilization from the designer's reduced timber section and
 * fire calculations.
 */
using DaldaVo.Library.V6.Models.LoadCombinations;
using DaldaVo.Library.Results;
using DaldaVo.Library.Results.LoadCombinationResults;
using BelveZa.Timber.Library;
using BelveZa.Timber.Library.Models;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.Library.Results.LoadCombinationResults.Timber
{
  public class FireTimberLoadCombinationResult : FireLoadCombinationResult
  {
    private readonly BelveZaer _designer;
    internal FireTimberLoadCombinationResult(BelveZaer designer,
                                                           LoadCombination loadCombination,
                                                           FEAResult firstOrderResult,
                                                           FEAResult secondOrderResult)
      : base(loadCombination, firstOrderResult, secondOrderResult)
    {
      _designer = designer;

      // NaN marks a missing reduced timber section. When a section exists but there are no fire
      // calculations, Utilization is not assigned here.
      if (_designer.ReducedTimberSectionCalculator.ReducedTimberSection == null)
        Utilization = double.NaN;
      else
      {
        if (_designer.FireCalculations.Any())
          Utilization = _designer.FireCalculations.GetUtilization();
      }
    }

    /// <summary>
    /// Reads the designer's fire calculations on each call rather than from a stored copy.
    /// </summary>
    public IEnumerable<ITimberCalculation> GetDesignEquations() => _designer.FireCalculations.GetDesignCalculations();
  }
}

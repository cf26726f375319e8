/*
 * Collects the design strengths used by fire calculations so that each appears once, in a stable
 * order. The general overload keeps only items implementing ITimberCalculationFire and passes them
 * on. The fire overload gathers each calculation's strengths, removes duplicates with
 * Eq2_1_DesignStrengthEqualityComparer and sorts them by LaTeX string.
 */
using BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;
using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;

public static class ITimberCalculationListExtensions
{
	public static List<Eq2_1_DesignStrength> GetRelevantDesignStrengths(this IEnumerable<ITimberCalculation> calculations)
	{
		List<ITimberCalculationFire> fireCalculations = calculations.Where(item => item is ITimberCalculationFire).Cast<ITimberCalculationFire>().ToList();
		return fireCalculations.GetRelevantDesignStrengths();
	}

	public static List<Eq2_1_DesignStrength> GetRelevantDesignStrengths(this IEnumerable<ITimberCalculationFire> calculations)
	{
		List<Eq2_1_DesignStrength> designStrengths = new();
		foreach (ITimberCalculationFire calculation in calculations)
		{
			designStrengths.AddRange(calculation.GetRelevantStrengthCalculations());
		}
		if(designStrengths is not null && designStrengths.Any())
		{
			// Distinct keeps the first item of each group the comparer treats as equal, so input
			// order decides which instance survives before sorting.
			designStrengths = designStrengths.Distinct(new Eq2_1_DesignStrengthEqualityComparer()).OrderBy(item => item.EquationLatexString).ToList();
		}
		return designStrengths;
	}
}

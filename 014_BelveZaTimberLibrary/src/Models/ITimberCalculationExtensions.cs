/*
 * Reduces a set of timber design checks to the ones that govern the design, and reads summary
 * values from them. GetDesignCalculations keeps one calculation per equation number: an
 * uncalculated one if the group has one, otherwise the most utilized one. Deflection checks 2000
 * and 2001 are handled separately, with one result per distinct deflection limit.
 * GetDesignCalculation then picks a single result from that list, and GetUtilization reads its
 * utilization.
 */
namespace BelveZa.Timber.Library.Models;
public static class ITimberCalculationExtensions
{
	/// <summary>
	/// Reports valid input only when the calculation has valid input and a non-NaN utilization.
	/// Otherwise it returns NaN and the supplied message.
	/// </summary>
	internal static (bool validInput, double utilization, string errorMessage) GetCalculationParameters(this ITimberCalculation timberCalculation, string errorMessageIfError)
	{
		bool validInput = false;
		double utilization = Double.NaN;
		string errorMessage = errorMessageIfError;
		if (timberCalculation.ValidInput)
		{
			if (!Double.IsNaN(timberCalculation.Utilization))
			{
				validInput = true;
				utilization = timberCalculation.Utilization;
				errorMessage = "";
			}
		}

		return (validInput, utilization, errorMessage);
	}

	public static IReadOnlyList<ITimberCalculation> GetDesignCalculations(this IEnumerable<ITimberCalculation> allCalculations)
	{
		// Distinct keeps the first-seen order, so the output follows the input's equation order.
		List<int> equationNos = allCalculations.Select(item => item.EquationNo).Distinct().ToList();
		List<ITimberCalculation> validNes = new List<ITimberCalculation>();

		#region Special for deflection

		validNes.AddRange(allCalculations.GetDesignDeflectionBase_Equations());

		#endregion

		// These two numbers were already covered by the deflection pass above. Removing them keeps
		// them from being grouped a second time by plain equation number.
		equationNos.Remove(2000); // SE2000_DeflectionBeam
		equationNos.Remove(2001); // SE2001_DeflectionCantilever

		foreach (int eqNo in equationNos)
		{
			List<ITimberCalculation> eqNos = allCalculations.Where(item => item.EquationNo == eqNo).ToList();

			// An uncalculated entry takes priority, so the group's result signals that it is
			// incomplete rather than reporting a partial maximum.
			ITimberCalculation? eqNonCalculated = eqNos.Find(item => !item.Calculated);

			if (eqNonCalculated != null)
			{
				validNes.Add(eqNonCalculated);
				continue;
			}
			else
			{
				// Max treats NaN as smallest, so a group like {NaN, 0.8} would yield 0.8; a NaN
				// entry is therefore taken first when present.
				double maxUtilization = eqNos.Max(item => item.Utilization);

				// The first NaN item wins; otherwise equality against the Max result picks the
				// first item with that value.
				ITimberCalculation? eqMaxUtilization = eqNos.Find(item => Double.IsNaN(item.Utilization)) ?? eqNos.Find(item => item.Utilization == maxUtilization);

				if (eqMaxUtilization != null)
				{
					validNes.Add(eqMaxUtilization);
					continue;
				}
			}

			throw new Exception("the relevant calculation could not be found.");
		}

		return validNes.AsReadOnly();
	}

	/// <summary>
	/// Priority order is the first uncalculated result, then the first NaN utilization, then the
	/// first maximum. An empty input reaches the final throw.
	/// </summary>
	public static ITimberCalculation GetDesignCalculation(this IEnumerable<ITimberCalculation> allCalculations)
	{
		List<ITimberCalculation> validEqs = GetDesignCalculations(allCalculations).ToList();

		#region Find First None Calculated

		ITimberCalculation? eqNonCalculated = validEqs.Find(item => !item.Calculated);

		if (eqNonCalculated != null) 
		{
			return eqNonCalculated;
		}

		#endregion

		#region Find First None Valid

		ITimberCalculation? eqNaNUtilization = validEqs.Find(item => Double.IsNaN(item.Utilization));

		if (eqNaNUtilization != null)
		{
			return eqNaNUtilization;
		}

		#endregion

		#region Find Max Utilization

		if (validEqs != null && validEqs.Count > 0)
		{
			double maxUtilization = validEqs.Max(item => item.Utilization);

			ITimberCalculation? eqMaxUtilization = validEqs.Find(item => item.Utilization == maxUtilization);

			if (eqMaxUtilization != null)
			{
				return eqMaxUtilization;
			}
		}

		#endregion

		throw new Exception("the relevant calculation could not be found.");
	}

	public static double GetUtilization(this IEnumerable<ITimberCalculation> allCalculations)
	{
		// GetDesignCalculation throws instead of returning null, so an empty sequence throws here
		// rather than yielding 0.
		return allCalculations.GetDesignCalculation()?.Utilization ?? 0;
	}

	/// <summary>
	/// Returns null for null input or when there are no deflection checks, because Min over an
	/// empty nullable sequence is null. Returns NaN if any deflection check is uncalculated.
	/// Otherwise it returns the smallest relative deflection.
	/// </summary>
	public static double? GetMaximumRelativeDeflection(this IEnumerable<ITimberCalculation> allCalculations)
	{
		IEnumerable<EN1995_1_1.Section7_2_Deflection.SE_DeflectionBase>? deflectionParameters = allCalculations?.Where(item => item is EN1995_1_1.Section7_2_Deflection.SE_DeflectionBase).Cast<EN1995_1_1.Section7_2_Deflection.SE_DeflectionBase>();

		if (deflectionParameters?.Any(item => item.Calculated == false) == true)
		{
			return Double.NaN;
		}
		else
		{
			return deflectionParameters?.Select(item => (double?)item.RelativeDeflection).Min();
		}
	}

	/// <summary>
	/// Returns the shared kModfi only when every fire calculation agrees. For example, {0.8, 0.8}
	/// gives 0.8, while {0.8, 1.0} or no fire calculations gives 1.0.
	/// </summary>
	public static double GetKmodfi(this IEnumerable<ITimberCalculation> timberCalculations)
	{
		List<double> kmods = new List<double>();

		foreach (ITimberCalculation calculation in timberCalculations)
		{
			if (calculation is ITimberCalculationFire fire) kmods.Add(fire.kModfi);
		}

		if (kmods.Any() && kmods.TrueForAll(item => item == kmods.First()))
		{
			return kmods.First();
		}
		else
		{
			return 1.0;
		}
	}

	private static IReadOnlyList<ITimberCalculation> GetDesignDeflectionBase_Equations(this IEnumerable<ITimberCalculation> allCalculations)
	{
		// Cast throws if an item with equation number 2000 or 2001 is not of the matching
		// deflection type.
		List<EN1995_1_1.Section7_2_Deflection.SE2000_DeflectionBeam> se2000s = allCalculations.Where(item => item.EquationNo == 2000).Cast<EN1995_1_1.Section7_2_Deflection.SE2000_DeflectionBeam>().ToList();
		List<EN1995_1_1.Section7_2_Deflection.SE2001_DeflectionCantilever> se2001s = allCalculations.Where(item => item.EquationNo == 2001).Cast<EN1995_1_1.Section7_2_Deflection.SE2001_DeflectionCantilever>().ToList();

		List<ITimberCalculation> validNes = new List<ITimberCalculation>();

		validNes.AddRange(se2000s.GetDesignDeflectionBase_Equations());
		validNes.AddRange(se2001s.GetDesignDeflectionBase_Equations());

		return validNes.AsReadOnly();
	}

	private static IReadOnlyList<ITimberCalculation> GetDesignDeflectionBase_Equations(this IEnumerable<EN1995_1_1.Section7_2_Deflection.SE_DeflectionBase> allCalculations)
	{
		// Each distinct deflection limit contributes exactly one governing entry.
		List<double> relativeDeflectionLimits = allCalculations.Select(item => item.RelativeDeflectionLimit).Distinct().ToList();
		List<ITimberCalculation> validNes = new List<ITimberCalculation>();

		foreach (double relativeDeflectionLimit in relativeDeflectionLimits)
		{
			List<EN1995_1_1.Section7_2_Deflection.SE_DeflectionBase> eqNos = allCalculations.Where(item => item.RelativeDeflectionLimit == relativeDeflectionLimit).ToList();

			EN1995_1_1.Section7_2_Deflection.SE_DeflectionBase? eqNonCalculated = eqNos.Find(item => !item.Calculated);

			if (eqNonCalculated != null)
			{
				validNes.Add(eqNonCalculated);
				continue;
			}
			else
			{
				// Here no NaN entry is preferred, so a group like {NaN, 0.8} yields the 0.8 item.
				double maxUtilization = eqNos.Max(item => item.Utilization);

				// Equals, unlike ==, treats NaN as equal to NaN. A group whose utilizations are
				// all NaN therefore still matches its Max result and does not reach the throw.
				EN1995_1_1.Section7_2_Deflection.SE_DeflectionBase? eqMaxUtilization = eqNos.Find(item => item.Utilization.Equals(maxUtilization));

				if (eqMaxUtilization != null)
				{
					validNes.Add(eqMaxUtilization);
					continue;
				}
			}

			throw new Exception("the relevant calculation could not be found.");
		}

		return validNes.AsReadOnly();
	}
}

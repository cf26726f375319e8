/*
 * Repeatedly runs a section optimizer on the model's concrete column, scoring each candidate by
 * price, by GWP or by both in turn, and shows the best result as it arrives. Starting a search
 * checks the licence, makes a new cancellation source and enters a loop. Each pass rereads the
 * parameters and stored settings, clears the bests when they change, checks that every concrete
 * strength has a value, then awaits one full search run. Progress reports update CurrentBest, the
 * graph, the drawn section and Model.ColumnProperties. Every cancel and close path cancels the one
 * shared source, which ends both the running search and the loop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Exceptionless;
using DaldaVo.DesktopUI.Exceptions;
using DaldaVo.DesktopUI.Services;
using DaldaVo.DesktopUI.Windows.Optimize.ConcreteUCs;
using DaldaVo.DesktopUI.Windows.Optimize.ConcreteUCs.Settings;
using DaldaVo.Library.GeneticOptimization.Enums;
using DaldaVo.Library.GeneticOptimization.Models;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using PolyOptimization.DesktopUI.Library.Windows;
using PolyOptimization.GeneticOptimization;
using PolyOptimization.GeneticOptimization.Models;
using ScottPlot;
using ScottPlot.Plottables;

namespace DaldaVo.DesktopUI.Windows.Optimize;

/// <summary>
/// Interaction logic for OptimizeConcreteSectionWindow.xaml
/// </summary>
public partial class OptimizeConcreteSectionWindow : Window
{
	/// <summary>
	/// Its ColumnProperties is overwritten with every best section shown during a search, so the
	/// caller sees the latest one.
	/// </summary>
	public DaldaVoModel Model { get; private set; } = null!;

	/// <summary>
	/// Holds every accepted improvement, tagged with the method key it was found under, so the
	/// bests for price and GWP never mix; cleared when the inputs change.
	/// </summary>
	public List<(ResultsModel optimize, OptimizeMethod optimizeMethod)> CurrentBest = [];
	/// <summary>
	/// Running total of calculations from finished runs; the progress messages add the current
	/// run's own count to it.
	/// </summary>
	public long NumberOfOldCalculations = 0;

	/// <summary>
	/// Graph series: x is the point's position in its list, and the error series gets a zero for
	/// each report that has no valid best.
	/// </summary>
	public List<Coordinates> SolutionPointForError = [];
	public List<Coordinates> SolutionPointForC02 = [];
	public List<Coordinates> SolutionPointForCost = [];
	/// <summary>
	/// Replaced on each start, after the previous one is cancelled, so an older loop sees its own
	/// source cancelled and exits.
	/// </summary>
	private CancellationTokenSource? _cancellationTokenSource;

	public OptimizeConcreteSectionWindow(DaldaVoModel model)
	{
		Model = model;
		InitializeComponent();

		// Enter closes the window, which raises Closing and stops any search.
		PreviewKeyDown += (s, e) =>
		{
			if (e.Key == Key.Enter)
			{
				Close();
				e.Handled = true;
			}
		};

		ParametricOptimizeUC.SetParametricSection(model);

		ParametricOptimizeUC.OptimiseEvent += ParametricOptimizeUC_OptimiseEvent;
		ParametricOptimizeUC.CancelOptimiseEvent += ParametricOptimizeUC_CancelOptimiseEvent;
	}

	/// <summary>
	/// Runs on the UI thread as an async void handler, so failures from the loop are caught here
	/// and shown as a failed search.
	/// </summary>
	private async void ParametricOptimizeUC_OptimiseEvent(object sender, EventArgs e)
	{
		if (ParametricOptimizeUC.UserControl is null)
		{
			throw new Exception("Missing ParametricOptimizeUC.");
		}

		// The count restarts for each new search.
		NumberOfOldCalculations = 0; //Reset old calcs
		// Stops any search still running before the licence check, so a refused start also ends
		// the earlier one.
		_cancellationTokenSource?.Cancel();
		// The search solves the model, so it needs the licence a calculation needs; a refusal
		// shows the calculation's licence message and starts no search.
		try
		{
			CalculationService.GetInsance().CheckLicense(Model);
		}
		catch (LicenseMissingException ex)
		{
			ParametricOptimizeUC.SetSolutionMessageText(ex.Message, Brushes.Red);
			ParametricOptimizeUC.SetOptimizeAsDone();
			return;
		}
		_cancellationTokenSource = new CancellationTokenSource();
		try
		{
			ParametricOptimizeUC.ClearSolutionMessageText();
			// Returns only once the source is cancelled, the parameters are missing or the loop
			// throws.
			await GetEndlessResultAsync(_cancellationTokenSource);
		}
		catch (Exception ex)
		{
			ex.ToExceptionless().Submit();
			FailedToFindSolutionMessage();
		}
	}

	/// <summary>
	/// Each pass rebuilds the inputs and compares them with the values from the previous pass. The
	/// locals hold those values. For the combined method the first pair holds price values and the
	/// second pair GWP values; for a single method the second pair stays null and 0. The start
	/// value of optimizeMethod does not matter: the stored parameter set begins null, so the first
	/// pass that yields a set counts as a change.
	/// </summary>
	private async Task GetEndlessResultAsync(CancellationTokenSource cancellationTokenSource)
	{
		ConcreteColumnSectionOptimizer sectionOptimizeParameters = null!;
		OptimizeMethod optimizeMethod = OptimizeMethod.OptimizeForC02;
		Dictionary<string, double> priceAndGwpDictionary = null!;
		double currentPrice = 0;
		Dictionary<string, double> priceAndGwpDictionary2 = null!;
		double currentPrice2 = 0;
		while (!cancellationTokenSource.IsCancellationRequested)
		{
			// Check if parameters have changed 
			var currentOptimizeParameter = ParametricOptimizeUC.GetSectionOptimizeParameters(Model);
			OptimizeMethod currentOptimizeMethod = ParametricOptimizeUC.GetOptimizeMethod();
			Dictionary<string, double>? currentPriceAndGwpDictionary = null;
			double currentPriceNr = 0;
			Dictionary<string, double>? currentPriceAndGwpDictionary2 = null;
			double currentPrice2Nr = 0;
			try
			{
				switch (currentOptimizeMethod)
				{
					case OptimizeMethod.OptimizeForCost:
					{
						var settingValue = SettingValue.GetSettingValues(OptimizeSettingsDataAccessService.GetPrizeOrDefault(), null, UnitService.RelativeDeflectionConverter);
						currentPriceAndGwpDictionary = SettingValue.GetPriceDictionary(settingValue);
						currentPriceNr = OptimizeSettingsDataAccessService.GetReinforcementPrizeOrDefault();
						break;
					}
					case OptimizeMethod.OptimizeForAsPlusLayup:
					{
						var settingValue = SettingValue.GetSettingValues(OptimizeSettingsDataAccessService.GetPrizeOrDefault(), null, UnitService.RelativeDeflectionConverter);
						currentPriceAndGwpDictionary = SettingValue.GetPriceDictionary(settingValue);
						currentPriceNr = OptimizeSettingsDataAccessService.GetReinforcementPrizeOrDefault();
					
						var settingValue2 = SettingValue.GetSettingValues(null, OptimizeSettingsDataAccessService.GetGWPOrDefault(), UnitService.RelativeDeflectionConverter);
						currentPriceAndGwpDictionary2 = SettingValue.GetGWPDictionary(settingValue2);
						currentPrice2Nr = OptimizeSettingsDataAccessService.GetReinforcementGWPOrDefault();
						break;
					}
					case OptimizeMethod.OptimizeForC02:
					{
						var settingValue = SettingValue.GetSettingValues(null, OptimizeSettingsDataAccessService.GetGWPOrDefault(), UnitService.RelativeDeflectionConverter);
						currentPriceAndGwpDictionary = SettingValue.GetGWPDictionary(settingValue);
						currentPriceNr = OptimizeSettingsDataAccessService.GetReinforcementGWPOrDefault();
						break;
					}
					default:
						throw new Exception("Unknown optimize method");
				}
			}
			catch (Exception ex)
			{
				ex.ToExceptionless().Submit();
				this.ParametricOptimizeUC.SetSolutionMessageText(ex.Message, Brushes.Red);
			}

			// Any difference found by !=, whether in the parameter set, the method, the settings
			// or the reinforcement values, discards the stored bests and the graph. Otherwise
			// results found under old inputs would compete with new ones.
			if (currentOptimizeParameter is not null &&
				(
					currentOptimizeParameter != sectionOptimizeParameters ||
					currentOptimizeMethod != optimizeMethod ||
					priceAndGwpDictionary != currentPriceAndGwpDictionary ||
					currentPriceNr != currentPrice ||
					priceAndGwpDictionary2 != currentPriceAndGwpDictionary2 ||
					currentPrice2Nr != currentPrice2
				))
			{
				sectionOptimizeParameters = currentOptimizeParameter;
				optimizeMethod = currentOptimizeMethod;

				CurrentBest.Clear();
				ParametricOptimizeUC.ResetGraf();

				priceAndGwpDictionary = currentPriceAndGwpDictionary!;
				currentPrice = currentPriceNr;

				priceAndGwpDictionary2 = currentPriceAndGwpDictionary2!;
				currentPrice2 = currentPrice2Nr;
			}


			// Checked again because the UI reads above can run while a cancel is raised.
			if (cancellationTokenSource.IsCancellationRequested)
			{
				break;
			}

			// Input that never gave a parameter set would leave nothing to await, so the loop
			// would spin on the UI thread; the search stops as failed instead.
			if (sectionOptimizeParameters is null)
			{
				FailedToFindSolutionMessage();
				break;
			}

			// A missing price or GWP opens the settings dialog instead of a run; if the user
			// saves, the next pass rereads the settings and the change check starts fresh.
			if (ValidateConcreteColumnSectionOptimizerInput(sectionOptimizeParameters))
			{
				switch (optimizeMethod)
				{
					case OptimizeMethod.OptimizeForCost:
					{
						// Objective and values are set again before every run, not only on change,
						// because the combined method switches them between its two searches on
						// the same optimizer.
						sectionOptimizeParameters.OptimizationMethod = sectionOptimizeParameters.OptimizeForCost;
						sectionOptimizeParameters.ConcretePrices = priceAndGwpDictionary;
						sectionOptimizeParameters.ReinforcementPrice = currentPrice;
						await CalculateNewResultAsync(sectionOptimizeParameters, OptimizeMethod.OptimizeForCost, cancellationTokenSource);
						break;
					}
					case OptimizeMethod.OptimizeForAsPlusLayup:
					{
						sectionOptimizeParameters.OptimizationMethod = sectionOptimizeParameters.OptimizeForCost;
						sectionOptimizeParameters.ConcretePrices = priceAndGwpDictionary;
						sectionOptimizeParameters.ReinforcementPrice = currentPrice;
						// The combined method runs two searches in turn on the same optimizer, first by price
						// and then by GWP. Each result is stored under a different method key so
						// their bests stay apart.
						await CalculateNewResultAsync(sectionOptimizeParameters, OptimizeMethod.OptimizeForCost, cancellationTokenSource);

						sectionOptimizeParameters.OptimizationMethod = sectionOptimizeParameters.OptimizeForC02;
						sectionOptimizeParameters.ConcreteGWP = priceAndGwpDictionary2!;
						sectionOptimizeParameters.ReinforcementGWP = currentPrice2;
						await CalculateNewResultAsync(sectionOptimizeParameters, OptimizeMethod.OptimizeForAsPlusLayup, cancellationTokenSource);
						break;
					}
					default:
					{
						// Covers the GWP method; the GWP values are stored in the first pair when
						// that method was read.
						sectionOptimizeParameters.OptimizationMethod = sectionOptimizeParameters.OptimizeForC02;
						sectionOptimizeParameters.ConcreteGWP = priceAndGwpDictionary;
						sectionOptimizeParameters.ReinforcementGWP = currentPrice;
						await CalculateNewResultAsync(sectionOptimizeParameters, OptimizeMethod.OptimizeForC02, cancellationTokenSource);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Awaits one run of the optimizer with the shared token. Reports reach the handler below
	/// through Progress, which posts to the context it was created on, here the UI thread, so the
	/// handler may touch controls. After the run, the last report's calculation count is added to
	/// the running total.
	/// </summary>
	private async Task<ResultsModel?> CalculateNewResultAsync(ConcreteColumnSectionOptimizer optimizer, OptimizeMethod optimizeMethod, CancellationTokenSource cancellationTokenSource)
	{
		//Report progress
		Progress<ResultsModel> progress = new Progress<ResultsModel>();
		// Only the last accepted report is kept, because its NumberOfCalculations is what gets
		// added to the total once the run ends.
		ResultsModel? modelForCalculation = null; //Used to count number of calculations

		//Handle progress
		progress.ProgressChanged += async (sender, result) =>
		{
			// Reports with no parameters, or that arrive after a cancel, are ignored.
			try
			{
				//show new solution
				if (result is { Parameters: not null } && cancellationTokenSource is { IsCancellationRequested: false })
				{
					//used to count number of calculations
					modelForCalculation = result;

					//Update current best eg. 
					var currentBest = UpdateAndGetNewCurrentBest(optimizer, optimizeMethod, result);
					// Null means no valid result yet matches the current options, so the error
					// graph and message are shown instead.
					if (currentBest is null)
					{
						NoValidSolutionMessage(result);
						return;
					}

					// The section drawn is built from the best result so far, not from the report
					// just received.
					var concreteColumn = optimizer.ConvertToConcreteColumn(currentBest.Parameters);

					ParametricOptimizeUC.SetSummery(currentBest.OptimizeResultModel);

					if (currentBest.OptimizeResultModel is not null && concreteColumn is not null)
					{
						ValidSolutionMessage(result);

						//Draw
						UpdateGraphWithNewPoint(currentBest, optimizeMethod);
						ParametricOptimizeUC.DrawSection(concreteColumn);
						ParametricOptimizeUC.SetSelectedSection(concreteColumn);
						// Writing to the model makes the shown best the section the caller gets on
						// Select.
						Model.ColumnProperties = concreteColumn;
					}
				}
			}
			catch (Exception ex)
			{
				// Rethrown here, in an async void handler, it would end the program; the search
				// shows it as the settings read above does.
				ex.ToExceptionless().Submit();
				this.ParametricOptimizeUC.SetSolutionMessageText(ex.Message, Brushes.Red);
			}
		};

		//Run Optimize (with progress)
		try
		{
			OptimizeSection optimizeSection = new(optimizer);
			await optimizeSection.RunCalculationAsync(progress, cancellationTokenSource.Token);

			//used to count number of calculations
			if (modelForCalculation is not null)
			{
				// Example: earlier runs total 5,000 and this run's last report says 1,200, so the
				// total becomes 6,200.
				NumberOfOldCalculations += modelForCalculation.NumberOfCalculations;
			}
		}
		catch (Exception ex)
		{
			throw;
		}

		//Get current best
		return GetCurrentBest(optimizer, optimizeMethod);
	}

	private void UpdateGraphWithNewPoint(ResultsModel newResult, OptimizeMethod optimizeMethod)
	{
		// Only the GWP and cost methods have a series; any other method, such as the combined one, throws
		// here, inside the progress handler, which shows the message.
		var (cPlotPoints, cLabel) = optimizeMethod switch
		{
			OptimizeMethod.OptimizeForC02 => (SolutionPointForC02, "kg CO₂e"),
			OptimizeMethod.OptimizeForCost => (SolutionPointForCost, "Cost"),
			_ => throw new ArgumentException($"Unknown OptimizeMethod: {optimizeMethod}")
		};

		int cX = cPlotPoints.Count;
		// The value is floored before plotting; a third point with an ActualValue of 412.7 becomes
		// (2, 412).
		var c = new Coordinates(cX, Math.Floor(newResult.OptimizeResultModel!.ActualValue));
		cPlotPoints.Add(c);

		ParametricOptimizeUC.UpdateGraf(cPlotPoints, cLabel);
	}

	/// <summary>
	/// Adds the result only if it is valid and either no best exists or it scores lower. Example:
	/// with a best of 120, a result of 95 is added and returned, while 130 leaves 120 as the best.
	/// If either OptimizationValue is null, the lifted comparison is false and nothing is added.
	/// </summary>
	private ResultsModel? UpdateAndGetNewCurrentBest(ConcreteColumnSectionOptimizer optimizer, OptimizeMethod optimizeMethod, ResultsModel curretResult)
	{
		var currentBest = GetCurrentBest(optimizer, optimizeMethod);
		if (curretResult.IsCalculationOK && (currentBest is null || curretResult.OptimizeResultModel?.OptimizationValue < currentBest.OptimizeResultModel?.OptimizationValue))
		{
			CurrentBest.Add((curretResult, optimizeMethod));
			currentBest = GetCurrentBest(optimizer, optimizeMethod);
		}

		return currentBest;
	}

	/// <summary>
	/// Finds the lowest-scoring stored result for this method key whose parameter values all lie in
	/// the optimizer's current options. Values are matched to parameters by position. Returns null
	/// when nothing matches.
	/// </summary>
	private ResultsModel? GetCurrentBest(ConcreteColumnSectionOptimizer optimizer, OptimizeMethod optimizeMethod)
	{
		var parame = optimizer.GetParameters();
		var filteredResults = CurrentBest
			.Where(y => y.optimizeMethod.Equals(optimizeMethod))
			.Select(z => z.optimize)
			.Where(y => parame.TrueForAll(x => x.ParameterOptions.Contains(y.Parameters[parame.IndexOf(x)].Value)));

		return filteredResults.Any() ? filteredResults.MinBy(x => x.OptimizeResultModel!.OptimizationValue) : null;
	}

	/// <summary>
	/// Checks the optimizer's own price or GWP dictionaries. Method keys other than GWP and cost
	/// throw, which the caller's catch shows as a failed search. With no concrete strengths the
	/// loop never runs and the input counts as valid.
	/// </summary>
	private bool ValidateConcreteColumnSectionOptimizerInput(ConcreteColumnSectionOptimizer optimizer)
	{
		OptimizeMethod optimizeMethod = ParametricOptimizeUC.GetOptimizeMethod();

		//check so that each concrete type as a price or gwp
		List<string> invalidStrenght = [];
		// Every missing strength is collected, so the dialog can list them all at once.
		foreach (var cConcreteStrength in optimizer.pConcreteStrengths)
		{
			// Select wich price list to check on
			var cPriceDictionary = optimizeMethod switch
			{
				OptimizeMethod.OptimizeForC02 => optimizer.ConcreteGWP,
				OptimizeMethod.OptimizeForCost => optimizer.ConcretePrices,
				_ => throw new NotImplementedException($"Unknown OptimizeMethod:{optimizeMethod}")
			};

			if (!cPriceDictionary.ContainsKey(cConcreteStrength))
			{
				invalidStrenght.Add(cConcreteStrength);
			}
		}

		if (!invalidStrenght.Any())
		{
			return true;
		}

		DisplaySettingsWindowWithError(invalidStrenght);
		return false;

	}

	/// <summary>
	/// Loads both the price and the GWP settings so that saving writes back all four values,
	/// whichever method found the gap.
	/// </summary>
	private void DisplaySettingsWindowWithError(List<string> invalidStrenght)
	{
		var settingValue = SettingValue.GetSettingValues(OptimizeSettingsDataAccessService.GetPrizeOrDefault(),
														 OptimizeSettingsDataAccessService.GetGWPOrDefault(),
														 UnitService.RelativeDeflectionConverter);

		var cReinforcementGwpValue = OptimizeSettingsDataAccessService.GetReinforcementGWPOrDefault();
		var cReinforcementPrizeValue = OptimizeSettingsDataAccessService.GetReinforcementPrizeOrDefault();

		// Owned by this window so the modal dialog stays in front of it.
		OptimizeConcreteSettingsWindow settingsWindow = new OptimizeConcreteSettingsWindow(settingValue, cReinforcementGwpValue, cReinforcementPrizeValue, UnitService.RelativeDeflectionConverter)
		{ Owner = GetWindow(this) };
		var result = settingsWindow.ShowDialogWithMissingError(invalidStrenght);

		// Unless the dialog returns true, nothing is saved and the search stops, as with the Cancel
		// button; the loop would otherwise open the dialog again at once while values are missing.
		if (!result.HasValue || result.Value != true)
		{
			_cancellationTokenSource?.Cancel();
			ParametricOptimizeUC.SetOptimizeAsDone();
			return;
		}

		// A failed save is only reported to Exceptionless. The next pass then rereads the stored
		// values and may open the dialog again.
		try
		{
			//save prize
			OptimizeSettingsDataAccessService.SavePrizeOrDeleteIfDefault(SettingValue.GetPriceDictionary(settingsWindow.SettingValues));
			OptimizeSettingsDataAccessService.SaveReinforcementPrizeOrDeleteIfDefault(settingsWindow.ReinforcementPrizeValue.GetSIValue());

			//save gwp
			OptimizeSettingsDataAccessService.SaveGWPOrDeleteIfDefault(SettingValue.GetGWPDictionary(settingsWindow.SettingValues));
			OptimizeSettingsDataAccessService.SaveReinforcementGWPOrDeleteIfDefault(settingsWindow.ReinforcementGWPValue.GetSIValue());
		}
		catch (Exception ex)
		{
			ex.ToExceptionless().Submit();
		}

	}

	/// <summary>
	/// Called for each report without a valid best, so the error series grows by one zero point
	/// each time.
	/// </summary>
	private void NoValidSolutionMessage(ResultsModel result)
	{
		SolutionPointForError.Add(new Coordinates(SolutionPointForError.Count, 0));
		ParametricOptimizeUC.DisplayErrorGraph(SolutionPointForError);
		// N0 adds group separators for the current culture, for example 12345 as 12,345 in an
		// English culture.
		long cNumberOfCalculations = NumberOfOldCalculations + result.NumberOfCalculations;
		ParametricOptimizeUC.SetSolutionMessageText("No valid solution found after " + cNumberOfCalculations.ToString("N0") + " calculations", Brushes.Red);
	}
	private void ValidSolutionMessage(ResultsModel result)
	{
		long cNumberOfCalculations = NumberOfOldCalculations + result.NumberOfCalculations;
		ParametricOptimizeUC.SetSolutionMessageText("A valid solution was found - " + cNumberOfCalculations.ToString("N0") + " completed calculations", Brushes.Blue);
	}
	private void CanceledSolutionMessage()
	{
		ParametricOptimizeUC.SetSolutionMessageText("", Brushes.Transparent);
	}
	/// <summary>
	/// Marks the search as done so the control leaves its running state.
	/// </summary>
	private void FailedToFindSolutionMessage()
	{
		ParametricOptimizeUC.SetSolutionMessageText("Failed to find solution", Brushes.Red);
		ParametricOptimizeUC.SetOptimizeAsDone();
	}

	/// <summary>
	/// Only cancels. The loop exits at its next check, and the running search gets the same token.
	/// </summary>
	private void ParametricOptimizeUC_CancelOptimiseEvent(object sender, EventArgs e)
	{
		_cancellationTokenSource?.Cancel();
	}

	private void Cancel_Click(object sender, RoutedEventArgs e)
	{
		_cancellationTokenSource?.Cancel();
		Close();
	}

	/// <summary>
	/// Cancels first so no later report replaces Model.ColumnProperties, which already holds the
	/// last best section shown.
	/// </summary>
	private void Select_Click(object sender, RoutedEventArgs e)
	{
		_cancellationTokenSource?.Cancel();
		DialogResult = true;
		Close();
	}

	/// <summary>
	/// Cancels the search so neither the loop nor a running search continues after the window
	/// closes.
	/// </summary>
	private void Window_Closing(object sender, CancelEventArgs e)
	{
		_cancellationTokenSource?.Cancel();
	}
}

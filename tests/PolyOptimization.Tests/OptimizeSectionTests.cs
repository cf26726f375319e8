/*
 * Runs OptimizeSection over a small wall-strip problem whose best answer is known, and checks what
 * it reports through IProgress. The test optimizer prices a candidate by its concrete volume and
 * validates it against a minimum thickness, strength and width. SyncProgress collects the reports
 * so the tests can assert on the whole sequence. The tests cover the final result, a case with no
 * valid section, and cancellation after the first report.
 */
using PolyOptimization.Data;
using PolyOptimization.GeneticOptimization;
using PolyOptimization.GeneticOptimization.Models;

namespace PolyOptimization.Tests;

public class OptimizeSectionTests
{
    /// <summary>
    /// A wall strip: concrete class, thickness and width. It passes when each one reaches its
    /// minimum, and costs its concrete volume at the prices of PriceData.
    /// </summary>
    private class WallOptimizer : ISectionOptimizer
    {
        /// <summary>
        /// The parameter order is class, thickness, width. Cost, Strength and the validation read
        /// them by index 0, 1 and 2, so GetParameters must keep this order. There are 6 × 11 × 11 =
        /// 726 candidates in all.
        /// </summary>
        public static readonly List<string> Classes = ["C16", "C20", "C25", "C30", "C35", "C40"];
        public static readonly List<double> Thicknesses = [0.10, 0.12, 0.14, 0.16, 0.18, 0.20, 0.22, 0.24, 0.26, 0.28, 0.30];
        public static readonly List<double> Widths = [0.5, 0.6, 0.7, 0.8, 0.9, 1.0, 1.1, 1.2, 1.3, 1.4, 1.5];

        public WallOptimizer(double minimumThickness)
        {
            OptimizationMethod = parameters =>
            {
                double cost = Cost(parameters);
                return new OptimizeResultModel(cost * 1000000, cost, $"Cost: {cost:N0}");
            };
            ValidateResultMethod = parameters =>
            {
                // Goodness is the smallest of three ratios, each equal to 1 at its minimum:
                // thickness over the given minimum, class strength over 30, and width over 0.8.
                // With a minimum of 0.18, C25 at 0.20 × 1.0 gives min(1.11, 0.83, 1.25) = 0.83 and
                // fails.
                double goodness = Math.Min((double)parameters[1].Value / minimumThickness, Math.Min(Strength(parameters) / 30, (double)parameters[2].Value / 0.8));
                return new ValidateResultModel(goodness >= 1, goodness);
            };
        }

        public Func<ParameterCollection, OptimizeResultModel> OptimizationMethod { get; set; }
        public Func<ParameterCollection, ValidateResultModel> ValidateResultMethod { get; set; }

        /// <summary>
        /// Cost is thickness × width × 10 × the class price. For example, C30 at 0.18 × 0.8 costs
        /// 1.44 times its price.
        /// </summary>
        public static double Cost(ParameterCollection p) => (double)p[1].Value * (double)p[2].Value * 10 * PriceData.ConcretePrices[(string)p[0].Value];
        /// <summary>
        /// Drops the leading letter and parses the rest, so "C30" gives 30. Every name in Classes
        /// has this form.
        /// </summary>
        public static double Strength(ParameterCollection p) => int.Parse(((string)p[0].Value)[1..]);

        /// <summary>
        /// Returns mutated candidates unchanged.
        /// </summary>
        public ParameterCollection ApplyMutationRules(ParameterCollection parameters) => parameters;

        public ParameterCollection GetParameters() => [new Parameter(Classes), new Parameter(Thicknesses), new Parameter(Widths)];
    }

    /// <summary>
    /// Calls the callback at once on the reporting thread, unlike Progress&lt;T&gt;, so every
    /// report is in the list when RunCalculation returns.
    /// </summary>
    private class SyncProgress(Action<ResultsModel> report) : IProgress<ResultsModel>
    {
        public void Report(ResultsModel value) => report(value);
    }

    [Fact]
    public void RunCalculation_FindsCheapestValidSection()
    {
        // This is the cheapest passing candidate: C30 is the lowest class reaching strength 30,
        // 0.18 is the given minimum thickness and 0.8 is the minimum width.
        double cheapest = 0.18 * 0.8 * 10 * PriceData.ConcretePrices["C30"];
        var reports = new List<ResultsModel>();

        new OptimizeSection(new WallOptimizer(minimumThickness: 0.18)) { Generations = 40, PopulationSize = 10 }
            .RunCalculation(new SyncProgress(reports.Add));

        // Expects one report per generation, numbered in order from 1.
        Assert.Equal(Enumerable.Range(1, 40), reports.Select(r => r.CurrentGeneration));
        var last = reports[^1];
        Assert.True(last.IsCalculationOK);
        Assert.Equal(cheapest, last.OptimizeResultModel.ActualValue, 6);
        Assert.Equal(["C30", 0.18, 0.8], last.Parameters.Select(p => p.Value));
        // The number of calculations is expected to stay within the 726 distinct candidates.
        Assert.InRange(last.NumberOfCalculations, 1, WallOptimizer.Classes.Count * WallOptimizer.Thicknesses.Count * WallOptimizer.Widths.Count);
        Assert.Contains(last.OptimizeResultModel.ResultString, last.ToString());
    }

    [Fact]
    public void RunCalculation_NoValidSection_ReportsNoResult()
    {
        var reports = new List<ResultsModel>();

        // A minimum of 0.5 is above the thickest option, 0.30, so goodness is at most 0.6 and no
        // candidate passes.
        new OptimizeSection(new WallOptimizer(minimumThickness: 0.5)) { Generations = 3, PopulationSize = 10 }
            .RunCalculation(new SyncProgress(reports.Add));

        Assert.Equal(3, reports.Count);
        Assert.All(reports, r => Assert.False(r.IsCalculationOK));
        Assert.All(reports, r => Assert.Null(r.OptimizeResultModel));
    }

    [Fact]
    public void RunCalculation_Cancelled_ReportsFinishedGenerationThenThrows()
    {
        using var cancellation = new CancellationTokenSource();
        var reports = new List<ResultsModel>();
        var optimizeSection = new OptimizeSection(new WallOptimizer(minimumThickness: 0.18)) { Generations = 10, PopulationSize = 10 };

        // The callback cancels on the first report, so exactly one generation is reported before
        // the exception is thrown.
        Assert.Throws<OperationCanceledException>(() => optimizeSection.RunCalculation(new SyncProgress(r => { reports.Add(r); cancellation.Cancel(); }), cancellation.Token));

        Assert.Single(reports);
    }
}

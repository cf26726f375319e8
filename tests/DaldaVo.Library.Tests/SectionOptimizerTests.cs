using System.Globalization;
using System.Text.RegularExpressions;
using DaldaVo.Library.Extensions;
using DaldaVo.Library.GeneticOptimization.Enums;
using DaldaVo.Library.GeneticOptimization.Models;
using DaldaVo.Library.Models.ColumnProperties;
using PolyOptimization.Data;
using PolyOptimization.GeneticOptimization;
using PolyOptimization.GeneticOptimization.Models;

namespace DaldaVo.Library.Tests;

/// <summary>
/// The program's own section optimizers run through OptimizeSection on a 3 m column under
/// 800 kN, priced with the data of PolyOptimization.
/// </summary>
public class SectionOptimizerTests
{
    private class SyncProgress(Action<ResultsModel> report) : IProgress<ResultsModel>
    {
        public void Report(ResultsModel value) => report(value);
    }

    /// <summary>
    /// Runs the search and checks that it reports a section that passes the program's own
    /// validation and solve, and that is cheaper (by the optimizer's goal) than the largest option.
    /// </summary>
    private static ResultsModel Optimize(ConcreteColumnSectionOptimizer optimizer)
    {
        var largest = optimizer.GetParameters();
        foreach (var parameter in largest) parameter.Value = parameter.ParameterOptions[^1];
        Assert.True(optimizer.ValidateCalculationOK(largest).IsCalculationOK);
        double start = optimizer.OptimizationMethod(largest).ActualValue;

        var reports = new List<ResultsModel>();
        new OptimizeSection(optimizer) { Generations = 8, PopulationSize = 8 }.RunCalculation(new SyncProgress(reports.Add));

        Assert.Equal(Enumerable.Range(1, 8), reports.Select(r => r.CurrentGeneration));
        var best = reports[^1];
        Assert.True(best.IsCalculationOK);
        Assert.True(best.OptimizeResultModel.ActualValue < start);

        optimizer.DaldaVoModel.ColumnProperties = optimizer.ConvertToConcreteColumn(best.Parameters);
        Assert.True(optimizer.DaldaVoModel.Solve().IsOkay());
        return best;
    }

    private static double Read(string resultString, string name) =>
        double.Parse(Regex.Match(resultString, name + @": ([\d,.]+)").Groups[1].Value, NumberStyles.Number, CultureInfo.CurrentCulture);

    [Fact]
    public void Rectangular_OptimizeForCost_FindsCheaperPassingSectionPricedWithPriceData()
    {
        var model = ColumnModels.Column(new RectangularConcreteColumnProperties(), 800_000);
        var optimizer = new RectangularConcreteSectionOptimizer(model, OptimizeMethod.OptimizeForCost)
        {
            pWidths = [0.20, 0.25, 0.30, 0.35],
            pHeights = [0.20, 0.25, 0.30, 0.35],
            pConcreteStrengths = ["C25", "C30", "C35"],
            pStirrupSpacing = [0.30, 0.20, 0.15],
            pCornerSize = [0.010, 0.012, 0.016],
            pTopBottomSize = [0.010, 0.012, 0.016],
            pSidesSize = [0.010, 0.012, 0.016],
            pNumberOfTopBottomRebars = [2, 3],
            pNumberOfSidesRebars = [2, 3],
            ConcretePrices = PriceData.ConcretePrices,
            ReinforcementPrice = PriceData.ReinforcementPrice,
        };

        var best = Optimize(optimizer);

        // Cost = concrete volume × class price + reinforcement tons × price per ton.
        var section = (RectangularConcreteColumnProperties)optimizer.ConvertToConcreteColumn(best.Parameters);
        double concrete = section.Width * section.Depth * 3.0 * PriceData.ConcretePrices[section.ConcreteStrengthClass.Name];
        double reinforcement = Read(best.OptimizeResultModel.ResultString, "Reinforcement") * PriceData.ReinforcementPrice / 1000;
        Assert.Equal(concrete + reinforcement, best.OptimizeResultModel.ActualValue, 0.5 * PriceData.ReinforcementPrice / 1000);
        Assert.Contains(best.OptimizeResultModel.ResultString, best.ToString());
    }

    [Fact]
    public void Round_OptimizeForC02_FindsLowerGwpPassingSectionWithGwpData()
    {
        var model = ColumnModels.Column(new RoundConcreteColumnProperties(), 800_000);
        var optimizer = new RoundConcreteSectionOptimizer(model, OptimizeMethod.OptimizeForC02)
        {
            pDiameter = [0.20, 0.25, 0.30, 0.35, 0.40],
            pConcreteStrengths = ["C25", "C30", "C35"],
            pStirrupSpacing = [0.30, 0.20, 0.15],
            pNumberOfRebars = [4, 6, 8],
            ConcreteGWP = GWPData.ConcreteGWP,
        };

        var best = Optimize(optimizer);

        var section = (RoundConcreteColumnProperties)optimizer.ConvertToConcreteColumn(best.Parameters);
        double concrete = Math.PI / 4 * section.Diameter * section.Diameter * 3.0 * GWPData.ConcreteGWP[section.ConcreteStrengthClass.Name];
        double reinforcement = Read(best.OptimizeResultModel.ResultString, "Reinforcement") * optimizer.ReinforcementGWP / 1000;
        Assert.Equal(concrete + reinforcement, best.OptimizeResultModel.ActualValue, 0.5 * optimizer.ReinforcementGWP / 1000);
    }

    [Fact]
    public void Wall_OptimizeForCost_FindsCheaperPassingSection()
    {
        var model = ColumnModels.Column(new ConcreteWallProperties(), 800_000);
        var optimizer = new ConcreteWallSectionOptimizer(model, OptimizeMethod.OptimizeForCost)
        {
            pThickness = [0.15, 0.20, 0.25, 0.30],
            pConcreteStrengths = ["C25", "C30", "C35"],
            ConcretePrices = PriceData.ConcretePrices,
        };

        var best = Optimize(optimizer);

        Assert.IsType<ConcreteWallProperties>(model.ColumnProperties);
    }
}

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

    private static double Area(double diameter) => Math.PI / 4 * diameter * diameter;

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

        // Cost = concrete volume × class price + reinforcement tons × price per ton. The steel is
        // counted and weighed by hand as the solver places it: four corner bars and, per side and
        // top/bottom count, a bar on each of two faces, over the column less the cover at both
        // ends; stirrups at the spacing plus one at each end, each round the inside of the cover
        // plus 50 mm of lap.
        var section = (RectangularConcreteColumnProperties)optimizer.ConvertToConcreteColumn(best.Parameters);
        double concrete = section.Width * section.Depth * 3.0 * PriceData.ConcretePrices[section.ConcreteStrengthClass.Name];
        double bars = (3.0 - 2 * section.Cover) * (4 * Area(section.CornerRebarDiameter)
            + 2 * section.NumberOfTopAndBottomRebars * Area(section.TopAndBottomRebarDiameter) + 2 * section.NumberOfSideRebars * Area(section.SideRebarDiameter));
        double stirrups = (Math.Ceiling(3.0 / section.Stirrups.Spacing) + 2) * Area(section.Stirrups.Diameter)
            * (2 * (section.Width - 2 * section.Cover) + 2 * (section.Depth - 2 * section.Cover) + 0.050);
        double reinforcement = (bars + stirrups) * ReinforcementData.ReinforcementDensity * PriceData.ReinforcementPrice / 1000;
        Assert.Equal(concrete + reinforcement, best.OptimizeResultModel.ActualValue, 1e-6);
        int count = 4 + 2 * section.NumberOfTopAndBottomRebars + 2 * section.NumberOfSideRebars;
        Assert.Contains($"Number of longitudinal reinforcement: {count}\n", optimizer.OptimizeForAsPlusLayup(best.Parameters).ResultString);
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

        // The bars over the column less the cover at both ends; stirrups round the circle inside
        // the cover plus 50 mm of lap.
        var section = (RoundConcreteColumnProperties)optimizer.ConvertToConcreteColumn(best.Parameters);
        double concrete = Area(section.Diameter) * 3.0 * GWPData.ConcreteGWP[section.ConcreteStrengthClass.Name];
        double bars = (3.0 - 2 * section.Cover) * section.NumberRebars * Area(section.RebarDiameter);
        double stirrups = (Math.Ceiling(3.0 / section.Stirrups.Spacing) + 2) * Area(section.Stirrups.Diameter) * (Math.PI * (section.Diameter - 2 * section.Cover) + 0.05);
        double reinforcement = (bars + stirrups) * ReinforcementData.ReinforcementDensity * optimizer.ReinforcementGWP / 1000;
        Assert.Equal(concrete + reinforcement, best.OptimizeResultModel.ActualValue, 1e-6);
    }

    [Fact]
    public void Round_OptimizeForAsPlusLayup_WeighsLayupWithTheLargestBarNotTheLargestColumn()
    {
        // The same section scored by two optimizers that differ only in their other column
        // diameters: the layup term takes the largest bar size, so the score is the same.
        double Score(List<double> diameters)
        {
            var optimizer = new RoundConcreteSectionOptimizer(ColumnModels.Column(new RoundConcreteColumnProperties(), 800_000), OptimizeMethod.OptimizeForAsPlusLayup)
            {
                pDiameter = diameters,
                pNumberOfRebars = [4, 6, 8],
            };
            var parameters = optimizer.GetParameters();
            foreach (var parameter in parameters) parameter.Value = parameter.ParameterOptions[0];
            return optimizer.OptimizeForAsPlusLayup(parameters).ActualValue;
        }

        Assert.Equal(Score([0.25, 0.30]), Score([0.25, 0.40]), 12);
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

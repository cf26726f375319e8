/*
 * Solves small library models end to end with Solve and checks the material-specific result types,
 * their utilisations and IsOkay. Most models come from ColumnModels.Column, a 3 m pinned column
 * with one normal load. The steel and timber tests compare a single check against the hand values
 * given in their comments.
 */
using DaldaVo.Library.Extensions;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.LoadCombinations;
using DaldaVo.Library.Models.Loads;
using DaldaVo.Library.Models.Results;
using DaldaVo.Library.SampleData;

namespace DaldaVo.Library.Tests;

public class SolveTests
{
    [Fact]
    public void Solve_SteelColumn_CompressionMatchesHandCalculation()
    {
        // HE300B in S355 (the default steel column): A = 149.1 cm², fy = 355 MPa (tf = 19 mm),
        // gamma_M0 = 1.0 in Eurocode, so N_pl,Rd = 5292 kN and 500 kN gives u = 0.0945.
        var model = ColumnModels.Column(new SteelColumnProperties(), 500_000);

        // Assert.IsType fails unless the default steel column yields a DaldaVoSteelResult, and it
        // returns the result typed for the calls below.
        var result = Assert.IsType<DaldaVoSteelResult>(model.Solve());

        var compression = Assert.Single(result.GetULSDesignEquations(), item => item.steelCalculation.GetType().Name == "CS1010_Compression");
        Assert.Equal(500_000 / (149.1e-4 * 355e6), compression.steelCalculation.Utilization, 3);
        // The overall ULS utilisation equals this check's value, so compression governs: 500 kN /
        // (149.1e-4 m² × 355 MPa) ≈ 0.0945.
        Assert.Equal(compression.steelCalculation.Utilization, result.GetULSUtilization()!.Value, 9);
        Assert.True(result.IsOkay());
    }

    [Fact]
    public void Solve_TimberColumn_GivesUtilisationOfEachCheck()
    {
        // 195x195 C24 (the default timber column), permanent load in service class 1:
        // f_c,0,d = k_mod f_c,0,k / gamma_M = 0.6 × 21 MPa / 1.3 for solid timber in Eurocode.
        var model = ColumnModels.Column(new TimberColumnProperties(), 50_000);

        var result = Assert.IsType<DaldaVoTimberResult>(model.Solve());

        var equations = result.GetULSDesignEquations().Select(item => item.Calculation).ToList();
        Assert.All(equations, item => Assert.InRange(item.Utilization, 0.01, 1.0));
        var compression = Assert.Single(equations, item => item.GetType().Name == "Section6_1_4");
        // Worked value: 0.6 × 21 MPa / 1.3 ≈ 9.69 MPa, and 50 kN over 0.195² m² ≈ 1.315 MPa, which
        // gives about 0.136.
        Assert.Equal(50_000 / (0.195 * 0.195) / (0.6 * 21e6 / 1.3), compression.Utilization, 4);
        // The reported ULS utilisation is the largest of all the checks.
        Assert.Equal(equations.Max(item => item.Utilization), result.GetULSUtilization()!.Value, 9);
        Assert.True(result.IsOkay());
    }

    [Fact]
    public void Solve_ConcreteSampleColumn_GivesUtilisationOfEachCheck()
    {
        var result = Assert.IsType<DaldaVoConcreteResult>(new CRH_VX102_1().Model.Solve());

        // The sample has no combinations, so its one load case is checked as "all loads".
        Assert.Empty(result.ULSLoadCombinationResults);
        // AllLoadsResult holds the check of that single case, and its utilisation is what
        // GetULSUtilization reports.
        var utilisation = result.AllLoadsResult.Utilization!.Value;
        Assert.InRange(utilisation, 0.01, 1.0);
        Assert.NotEmpty(result.GetULSDesignEquations());
        Assert.Equal(utilisation, result.GetULSUtilization()!.Value, 9);
        Assert.True(result.IsOkay());
    }

    [Fact]
    public void Solve_OverloadedColumn_IsNotOkay()
    {
        // 8000 kN against the 5292 kN resistance worked out above puts compression alone at about
        // 1.51, so IsOkay must be false.
        var result = ColumnModels.Column(new SteelColumnProperties(), 8_000_000).Solve();

        Assert.True(result.GetULSUtilization() > 1.0);
        Assert.False(result.IsOkay());
    }

    [Fact]
    public void Solve_EveryCombinationKind_IsConvertedForEachMaterial()
    {
        // Each material gets a 5 kN lateral point load at mid height, plus one SLS, one ALS and
        // one fire combination; the fire combination uses factor 0.5.
        foreach (ColumnProperties columnProperties in new ColumnProperties[] { new SteelColumnProperties(), new TimberColumnProperties(), new RectangularConcreteColumnProperties() })
        {
            var model = ColumnModels.Column(columnProperties, 100_000);
            var loadCase = model.LoadCases.Single();
            loadCase.PointLoads.Add(new PointLoad { Location = 1.5, StrongAxisLoad = 5000 });
            model.SLSLoadCombinations.Add(new SLSLoadCombination { Name = "SLS", LoadCasesAndFactors = [new(loadCase, 1.0)] });
            model.ALSLoadCombinations.Add(new LoadCombination { Name = "ALS", LoadCasesAndFactors = [new(loadCase, 1.0)] });
            model.FireLoadCombinations.Add(new LoadCombination { Name = "Fire", LoadCasesAndFactors = [new(loadCase, 0.5)] });

            var result = model.Solve();

            Assert.Single(result.SLSLoadCombinationResults);
            Assert.InRange(result.GetALSUtilization()!.Value, 0.01, 1.0);
            Assert.InRange(result.GetFireUtilization()!.Value, 0.01, 1.0);
            // The summaries come in the order ULS, SLS deflection, ALS, fire, and are compared by
            // type name.
            Assert.Equal(["ULSSummery", "SLSDeflectionSummery", "ALSSummery", "FireSummery"], result.ResultSummaries.Select(item => item.GetType().Name));
            Assert.True(result.IsOkay());
        }
    }
}

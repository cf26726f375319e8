/*
 * Saves models to a uniquely named temporary file, loads them back through the library's
 * DataAccessService and compares the two models. AsJson maps a model to its data model and
 * serializes it, so equal strings mean every value the data model carries came back. Each test
 * deletes its file in a finally block, even when an assertion fails.
 */
using DaldaVo.Library.Adapters;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Materials.Concrete;
using DaldaVo.Library.SampleData;
using DaldaVo.Library.Services;

namespace DaldaVo.Library.Tests;

public class DataAccessServiceTests
{
    private static string AsJson(DaldaVoModel model) =>
        DaldaVo.DataModels.Services.DataAccessService.ConvertModelToString(ModelToDataModelAdapter.GetDataModel(model));

    [Fact]
    public void SaveAndLoad_RandomModels_KeepEveryValue()
    {
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + DataAccessService.FileExtension);
        try
        {
            for (int seed = 1; seed <= 20; seed++)
            {
                // Seeding the Bogus randomizer with 1 to 20 makes each generated RandomModel
                // repeatable, so a failing seed can be replayed on its own.
                Bogus.Randomizer.Seed = new Random(seed);
                var model = new RandomModel().Model;

                // Each seed overwrites the same path, so only one file is left to delete.
                DataAccessService.SaveModelToFile(model, path);
                var loaded = DataAccessService.LoadModelFromFile(path);

                Assert.Equal(AsJson(model), AsJson(loaded));
                Assert.Equal(model.ColumnProperties.GetType(), loaded.ColumnProperties.GetType());
                Assert.Equal(model.DesignSettings.DesignCode, loaded.DesignSettings.DesignCode);
                Assert.Equal(model.LoadCases.Select(lc => lc.Name), loaded.LoadCases.Select(lc => lc.Name));
                Assert.Equal(model.Supports.Select(s => s.Location), loaded.Supports.Select(s => s.Location));
            }
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void SaveAndLoad_ConcreteColumn_KeepsChosenClassAndSteel()
    {
        var model = new DaldaVoModel(Models.Enums.DesignCode.Eurocode)
        {
            ColumnProperties = new RoundConcreteColumnProperties { ConcreteStrengthClass = new StandardConcreteStrengthClass("C45"), LongitudinalReinforcement = StandardReinforcement.K600B }
        };
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + DataAccessService.FileExtension);
        try
        {
            DataAccessService.SaveModelToFile(model, path);
            var loaded = (ConcreteColumnProperties)DataAccessService.LoadModelFromFile(path).ColumnProperties;

            Assert.Equal("C45", loaded.ConcreteStrengthClass.Name);
            // Assert.Same requires the loaded reinforcement to be the shared K600B instance
            // itself, not an equal copy.
            Assert.Same(StandardReinforcement.K600B, loaded.LongitudinalReinforcement);
        }
        finally
        {
            File.Delete(path);
        }
    }
}

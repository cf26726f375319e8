/*
 * Checks that a DaldaVo model reads back with the same values after a round trip through a string
 * or a file. Stored files of versions 1 to 12 must come up to the current version 13 when loaded.
 * A model written as version 10, 11 or 12 must carry that version and read back the same. Versions
 * outside the supported ranges must throw, both when reading and when writing models and results.
 */
using DaldaVo.DataModels.LoadCombinations;
using DaldaVo.DataModels.LoadGroups;
using DaldaVo.DataModels.Loads;
using DaldaVo.DataModels.Services;
using DaldaVo.DataModels.Steel;
using Xunit;

namespace DaldaVo.DataModels.Tests;

public class DataAccessServiceTests
{
    private static DaldaVoDataModel CreateModel() => new()
    {
        LoadGroups = [new LoadGroup { Name = "G", Type = LoadGroupType.PermanentLoad, CustomLoadDuration = LoadDuration.Permanent }],
        LoadCases = [new LoadCase { Name = "Dead", LoadGroup = "G", PointLoads = [new PointLoad { Location = 1.5, LoadZ = 10 }] }],
        ULSLoadCombinations = [new LoadCombination { Name = "ULS1", LoadCasesAndFactors = [new LoadCaseAndFactor { LoadCase = "Dead", Factor = 1.35 }] }],
        ColumnProperties = new ColumnProperties
        {
            ColumnType = ColumnType.SteelColumn,
            SteelColumnProperties = new SteelColumnProperties { SectionName = "HE200A", SteelGrade = new SteelMaterial { Name = "S275" } }
        }
    };

    /// <summary>
    /// The values every test file and model carries: one load case with one point load, one ULS
    /// combination of it and a steel column.
    /// </summary>
    private static void AssertValues(DaldaVoDataModel model)
    {
        // Whatever version was written or loaded, the model read back is always at version 13.
        Assert.Equal(13, model.Version);
        var loadCase = Assert.Single(model.LoadCases!);
        Assert.Equal("Dead", loadCase.Name);
        var pointLoad = Assert.Single(loadCase.PointLoads!);
        Assert.Equal(1.5, pointLoad.Location);
        Assert.Equal(10, pointLoad.LoadZ);
        // The load case refers to its group by name, so this checks that the reference still
        // resolves after a conversion.
        Assert.Contains(model.LoadGroups!, group => group.Name == loadCase.LoadGroup);
        var combination = Assert.Single(model.ULSLoadCombinations!);
        Assert.Equal("ULS1", combination.Name);
        var factor = Assert.Single(combination.LoadCasesAndFactors);
        Assert.Equal("Dead", factor.LoadCase);
        Assert.Equal(1.35, factor.Factor);
        Assert.Equal(ColumnType.SteelColumn, model.ColumnProperties!.ColumnType);
        Assert.Equal("HE200A", model.ColumnProperties.SteelColumnProperties!.SectionName);
        Assert.Equal("S275", model.ColumnProperties.SteelColumnProperties.SteelGrade!.Name);
    }

    [Fact]
    public void CurrentModel_ReadsBackFromStringAndFile()
    {
        var model = CreateModel();

        AssertValues(DataAccessService.ConvertStringToModel(DataAccessService.ConvertModelToString(model)));

        // A GUID file name keeps parallel runs apart, and the finally block removes the file even
        // when an assertion fails.
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + DataAccessService.FileExtension);
        try
        {
            DataAccessService.SaveModelToFile(model, path);
            AssertValues(DataAccessService.LoadModelFromFile(path));
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    [InlineData(7)]
    [InlineData(8)]
    [InlineData(9)]
    [InlineData(10)]
    [InlineData(11)]
    [InlineData(12)]
    public void OlderVersionFile_IsSteppedUpToCurrentModel(int version)
    {
        // Each file V1 to V12 is copied into the Data folder beside the test binaries and must be
        // stepped up to version 13 on load.
        var path = Path.Combine(AppContext.BaseDirectory, "Data", $"V{version}.pco");

        AssertValues(DataAccessService.LoadModelFromFile(path));
    }

    [Theory]
    [InlineData(10)]
    [InlineData(11)]
    [InlineData(12)]
    public void ModelWrittenAsOlderVersion_ReadsBackTheSameValues(int version)
    {
        var json = DataAccessService.ConvertModelToString(CreateModel(), version);

        // The check expects a space after the colon, which matches the writer's indented format.
        Assert.Contains($"\"Version\": {version}", json);
        AssertValues(DataAccessService.ConvertStringToModel(json));
    }

    [Fact]
    public void UnknownVersions_Throw()
    {
        // Version 14 is newer than the current model, version 9 is below the oldest writable model
        // version, and version 4 is not an accepted result version.
        Assert.Throws<Exception>(() => DataAccessService.ConvertStringToModel("{\"Version\": 14}"));
        Assert.Throws<Exception>(() => DataAccessService.ConvertModelToString(CreateModel(), 9));
        Assert.Throws<Exception>(() => DataAccessService.ConvertResultToString(new Results.DaldaVoDataModelResult(), 4));
    }
}

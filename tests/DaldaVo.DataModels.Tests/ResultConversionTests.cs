/*
 * Serializes one result at format versions 1, 2 and 3 with ConvertResultToString, parses the JSON
 * with System.Text.Json and checks which properties each version writes. Only the version 3 output
 * is read back through ConvertStringToResult, so the full round trip is checked for that version
 * alone.
 */
using System.Text.Json;
using DaldaVo.DataModels.Results;
using DaldaVo.DataModels.Services;
using Xunit;

namespace DaldaVo.DataModels.Tests;

public class ResultConversionTests
{
    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void Result_ConvertsToEachRequestedVersion(int version)
    {
        var result = new DaldaVoDataModelResult
        {
            ULSUtilization = 0.8,
            ALSUtilization = 0.4,
            DeflectionUtilization = 0.5,
            SectionChecksIsOk = true,
            LoadCaseResults = [],
            LoadCombinationResults = [],
            ConcreteSectionErrorMessages = []
        };

        var json = DataAccessService.ConvertResultToString(result, version);

        using var document = JsonDocument.Parse(json);
        var root = document.RootElement;
        Assert.Equal(0.8, root.GetProperty("ULSUtilization").GetDouble());
        Assert.Equal(0.5, root.GetProperty("DeflectionUtilization").GetDouble());
        Assert.True(root.GetProperty("SectionChecksIsOk").GetBoolean());
        // Version 1 predates the accidental (ALS) check and carries no version number.
        Assert.Equal(version > 1, root.TryGetProperty("ALSUtilization", out _));
        Assert.Equal(version > 1, root.TryGetProperty("Version", out _));
        // The read-back runs only for version 3. The values 0.8, 0.4 and true show that both
        // utilizations and the check flag survive a full write and read at that version.
        if (version == 3)
        {
            var readBack = DataAccessService.ConvertStringToResult(json);
            Assert.Equal(0.8, readBack.ULSUtilization);
            Assert.Equal(0.4, readBack.ALSUtilization);
            Assert.True(readBack.SectionChecksIsOk);
        }
    }
}

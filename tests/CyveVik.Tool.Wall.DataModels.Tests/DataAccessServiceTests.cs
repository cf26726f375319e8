/*
 * Round-trips a wall model through its JSON string and checks that the dimensions, flags and
 * opening come back, with the version read back as 3. A JSON string naming an unsupported version
 * is refused.
 */
using CyveVik.Tool.Wall.DataModels.Services;
using Xunit;

namespace CyveVik.Tool.Wall.DataModels.Tests;

public class DataAccessServiceTests
{
    [Fact]
    public void Model_RoundTripsThroughItsJsonString()
    {
        var model = new CyveVikWallDataModel
        {
            Width = 6.0,
            Height = 3.2,
            StringerDistanceLeft = 0.1,
            CalculateReaction = true,
            Openings = [new Opening { X1 = 1, X2 = 2, Y1 = 0.5, Y2 = 2.5 }],
        };

        var back = DataAccessService.ConvertStringToModel(DataAccessService.ConvertModelToString(model));

        Assert.Equal(3, back.Version);
        Assert.Equal(6.0, back.Width);
        Assert.Equal(3.2, back.Height);
        Assert.Equal(0.1, back.StringerDistanceLeft);
        Assert.True(back.CalculateReaction);
        // Assert.Single fails unless exactly one opening is present, and it returns that opening.
        Assert.Equal(2.5, Assert.Single(back.Openings!).Y2);
    }

    [Fact]
    public void UnknownVersion_IsRefused()
    {
        // ThrowsAny accepts any exception type, so only the refusal itself is checked.
        Assert.ThrowsAny<Exception>(() => DataAccessService.ConvertStringToModel("{\"Version\": 99}"));
    }
}

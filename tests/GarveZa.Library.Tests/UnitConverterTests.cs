using System.Globalization;
using GarveZa.Library.Units;
using Xunit;

namespace GarveZa.Library.Tests;

public class UnitConverterTests
{
    [Fact]
    public void SIValue_ConvertsToTheSelectedUnit_AndFormatsWithIt()
    {
        var converter = new UnitConverter<Lenght> { SelectedUnit = new UnitSettings<Lenght> { DefaultUnit = Lenght.mm } };

        Assert.Equal(2500, converter.GetValue(2.5), 9);
        Assert.Equal(2.5, converter.GetSIValue(2500), 9);
        // Spaces and commas are removed so the number's grouping does not affect the check.
        Assert.Equal("2500mm", converter.GetDisplayString(2.5, true, culture: CultureInfo.InvariantCulture).Replace(" ", "").Replace(",", ""));

        // Changing DefaultUnit on the same settings object retargets the converter: 0.3048 m is 1
        // ft.
        converter.SelectedUnit.DefaultUnit = Lenght.feet;
        Assert.Equal(1, converter.GetValue(0.3048), 9);
        Assert.EndsWith("ft", converter.GetDisplayString(0.3048, true, culture: CultureInfo.InvariantCulture));
    }

    [Fact]
    public void ValueWithUnit_FollowsAChangeOfUnit()
    {
        var converter = new UnitConverter<Force> { SelectedUnit = new UnitSettings<Force> { DefaultUnit = Force.kN } };
        var value = converter.CreateValueWithUnit(12000);

        Assert.Equal("12kN", value.GetDisplayString(true).Replace(" ", ""));
        converter.SelectedUnit.DefaultUnit = Force.N;
        // The value made earlier now shows N, so its display follows the settings live.
        // Non-breaking spaces are removed because some cultures group digits with them.
        Assert.Equal("12000N", value.GetDisplayString(true).Replace(" ", "").Replace(",", "").Replace("\u00a0", ""));
    }

    [Theory]
    [InlineData("da-DK")]
    [InlineData("sv-SE")]
    public void Value_ReadsAndWritesDecimalCommaText_InCommaDecimalCultures(string cultureName)
    {
        // The culture is swapped for this test and restored in finally, so later tests on the
        // thread keep their own culture.
        var previous = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo(cultureName);
        try
        {
            var converter = new UnitConverter<Force> { SelectedUnit = new UnitSettings<Force> { DefaultUnit = Force.kN } };
            var value = converter.CreateValueWithUnit(12500);
            var nullable = converter.CreateNullableValueWithUnit(12500);

            Assert.Equal("12,5", value.Value);
            Assert.Equal("12,5", nullable.Value);
            // 1234000 N is 1234 kN, and Value carries no thousands separator.
            Assert.Equal("1234", converter.CreateValueWithUnit(1234000).Value);

            // Value is parsed with the comma culture: 7,25 kN gives 7250 N.
            value.Value = "7,25";
            nullable.Value = "7,25";
            Assert.Equal(7250, value.GetSIValue(), 9);
            Assert.Equal(7250, nullable.GetSIValue()!.Value, 9);
        }
        finally
        {
            CultureInfo.CurrentCulture = previous;
        }
    }
}

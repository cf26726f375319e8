/*
 * Computes Annex B damaged zones for a T-shaped section by treating the flange and the web as two
 * rectangles. The AnnexA must carry a TShapeSectionTemperatureCalculator, which supplies a
 * rectangular temperature calculator for each part. Each part's temperatures are calculated and
 * passed to its own DamagedZonesCalculator, and the resulting depths are copied into the flange
 * and web properties. The four inherited side properties stay 0.
 */
using BelveZa.Concrete.Library.EN1992_1_2.AnnexA_Temperature;
using BelveZa.Concrete.Library.EN1992_1_2.Section3_2_2_Concrete;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Concrete.Library.NationalAnnex.DKNA.EN1992_1_2.AnnexA_Temperature;

namespace BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;

/// <summary>
/// EN 1992-1-2 Annex B - 10.4 Damaged zones for T-shaped sections
/// </summary>
public class DamagedZonesCalculatorTShape : IDamagedZonesCalculator, ICharredDistancesTShape
{
    /// <summary>
    /// Precondition: annexA.SectionTemperatureCalculator must be a
    /// TShapeSectionTemperatureCalculator; otherwise the as cast yields null and reading the flange
    /// calculator throws.
    /// </summary>
    internal DamagedZonesCalculatorTShape(AnnexA annexA, IConcreteSection concreteSection, FireSettings fireSettings, List<(double θc, double y, double z)>? concreteTemperatures = null, Table3_1_ConcreteFireParameters? concreteFireParameters = null)
    {
        AnnexA = annexA;
        ConcreteTemperatures = concreteTemperatures ?? annexA.ConcreteTemperatures;
        SectionTemperatureCalculator = annexA.SectionTemperatureCalculator as TShapeSectionTemperatureCalculator;
        ConcreteSection = concreteSection;
        FireSettings = fireSettings;

        RectangularSectionTemperatureCalculator sectionTemperatureCalculatorFlange = SectionTemperatureCalculator.RectangularSectionTemperatureCalculatorFlange;
        RectangularSectionTemperatureCalculator sectionTemperatureCalculatorWeb = SectionTemperatureCalculator.RectangularSectionTemperatureCalculatorWeb;

        // The part calculators get no AnnexA and rely on the freshly calculated temperature lists,
        // so their fallback to AnnexA.ConcreteTemperatures is not taken while those lists are
        // non-null. Each part also uses the FireSettings of its own part calculator, not this
        // object's settings.
        DamagedZonesCalculatorFlange = new DamagedZonesCalculator(default, sectionTemperatureCalculatorFlange.ConcreteSection, sectionTemperatureCalculatorFlange.FireSettings, sectionTemperatureCalculatorFlange.CalculateConcreteTemperatures(), concreteFireParameters);
        DamagedZonesCalculatorWeb = new DamagedZonesCalculator(default, sectionTemperatureCalculatorWeb.ConcreteSection, sectionTemperatureCalculatorWeb.FireSettings, sectionTemperatureCalculatorWeb.CalculateConcreteTemperatures(), concreteFireParameters);

        // Left and right depths must match because they are collapsed into one sides value; since
        // DamagedZonesCalculator gives every exposed face the same value, a mismatch arises only
        // when exactly one of the two faces is exposed.
        if (DamagedZonesCalculatorFlange.azRight != DamagedZonesCalculatorFlange.azLeft)
            throw new Exception($"azLeft and azRight are different for flange");
        azFlangeSides = DamagedZonesCalculatorFlange.azRight;
        azFlangeTop = DamagedZonesCalculatorFlange.azTop;
        azFlangeBottom = DamagedZonesCalculatorFlange.azBottom;

        if (DamagedZonesCalculatorWeb.azRight != DamagedZonesCalculatorWeb.azLeft)
            throw new Exception($"azLeft and azRight are different for web");
        azWebSides = DamagedZonesCalculatorWeb.azRight;
        // The web's top depth is not copied; only its sides and bottom are reported.
        azWebBottom = DamagedZonesCalculatorWeb.azBottom;
    }

    /// <inheritdoc/>
    public IConcreteSection ConcreteSection { get; }
    /// <inheritdoc/>
    public AnnexA AnnexA { get; }
    /// <inheritdoc/>
    public List<(double θc, double y, double z)> ConcreteTemperatures { get; }
    /// <inheritdoc/>
    public FireSettings FireSettings { get; }
    internal TShapeSectionTemperatureCalculator SectionTemperatureCalculator { get; }
    /// <inheritdoc/>
    public double azLeft { get; } = 0;
    /// <inheritdoc/>
    public double azRight { get; } = 0;
    /// <inheritdoc/>
    public double azTop { get; } = 0;
    /// <inheritdoc/>
    public double azBottom { get; } = 0;
    /// <summary>
    /// Width of damaged zone at sides of flange [mm]
    /// </summary>
    public double azFlangeSides { get; }
    /// <summary>
    /// Height of damaged zone at top of flange [mm]
    /// </summary>
    public double azFlangeTop { get; }
    /// <summary>
    /// Height of damaged zone at bottom of flange [mm]
    /// </summary>
    public double azFlangeBottom { get; }
    /// <summary>
    /// Width of damaged zone at sides of web [mm]
    /// </summary>
    public double azWebSides { get; }
    /// <summary>
    /// Height of damaged zone at bottom of web [mm]
    /// </summary>
    public double azWebBottom { get; }
    /// <summary>
    /// The two part calculators are kept so their inputs and intermediate values stay reachable
    /// after construction.
    /// </summary>
    internal DamagedZonesCalculator DamagedZonesCalculatorFlange { get; }
    internal DamagedZonesCalculator DamagedZonesCalculatorWeb { get; }

    /// <inheritdoc/>
    public List<(string description, string symbol, double value)> GetDisplayParameters()
    {
        return new List<(string description, string symbol, double value)>
        {
            ("Flange damaged zones", "a_{z,top}", azFlangeTop),
            ("", "a_{z,sides}", azFlangeSides),
            ("", "a_{z,bottom}", azFlangeBottom),

            ("Web damaged zones", "a_{z,sides}", azWebSides),
            ("", "a_{z,bottom}", azWebBottom)
        };
    }
}

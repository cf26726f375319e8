using BelveZa.Concrete.Library.EN1992_1_2.AnnexA_Temperature;
using BelveZa.Concrete.Library.EN1992_1_2.Section3_2_2_Concrete;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;

/// <summary>
/// EN 1992-1-2 Annex B - 10.4 Damaged zones
/// </summary>
public interface IDamagedZonesCalculator : ICharredDistances
{
    AnnexA AnnexA { get; }
    IConcreteSection ConcreteSection { get; }
    List<(double θc, double y, double z)> ConcreteTemperatures { get; }
    FireSettings FireSettings { get; }
    /// <summary>
    /// Width of damaged zone on left side [mm]
    /// </summary>
    double azLeft { get; }
    /// <summary>
    /// Width of damaged zone on right side [mm]
    /// </summary>
    double azRight { get; }
    /// <summary>
    /// Height of damaged zone at top [mm]
    /// </summary>
    double azTop { get; }
    /// <summary>
    /// Height of damaged zone at bottom [mm]
    /// </summary>
    double azBottom { get; }

    List<(string description, string symbol, double value)> GetDisplayParameters();

    /// <summary>
    /// Creates IDamagedZonesCalculator based the type of concreteSection
    /// </summary>
    public static IDamagedZonesCalculator DamagedZonesCalculatorFactory(AnnexA annexA, IConcreteSection concreteSection, FireSettings fireSettings, List<(double θc, double y, double z)>? concreteTemperatures = null, Table3_1_ConcreteFireParameters? concreteFireParameters = null)
    {
        // T-shapes need a separate calculator for the flange and web; every other section type
        // goes to the general calculator.
        if (concreteSection is TShapeConcreteSection) return new DamagedZonesCalculatorTShape(annexA, concreteSection, fireSettings, concreteTemperatures, concreteFireParameters);
        // For section types other than rectangular or circular, the general calculator returns all
        // az values as 0.
        return new DamagedZonesCalculator(annexA, concreteSection, fireSettings, concreteTemperatures, concreteFireParameters);
    }
}

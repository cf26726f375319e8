/*
 * Defines a closed set of design codes on top of Enumeration. Each code is a private subclass held
 * in one public static instance with a fixed Id. Each one supplies its steel standard's
 * description and a tuple of steel partial factors, so callers call members on the instance
 * instead of testing which code it is. A default is picked once from the current culture when the
 * type is initialized.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V1.JsonConverters;
using System.Globalization;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Enums;

[JsonConverter(typeof(EnumerationConverter<DesignCode>))]
internal abstract class DesignCode : Enumeration
{
    internal abstract string SteelDesignCodeDescription { get; }

    private class EuroCode : DesignCode
    {
        internal override string SteelDesignCodeDescription { get; } = "EN 1993";

        internal EuroCode(int id) : base(id, "Eurocode")
        {
        }

        /// <summary>
        /// The tuple order is M0, M1, then fire, and this code returns 1.0 for all three.
        /// </summary>
        internal override (double gammaM0, double gammaM1, double gammaMfi) GetSteelPartialFactors()
        {
            var steelGammaM0 = 1.0;
            var steelGammaM1 = 1.0;
            var steelGammaMFire = 1.0;
            return (steelGammaM0, steelGammaM1, steelGammaMFire);
        }
    }

    private class EuroCodeDKNA : DesignCode
    {
        internal override string SteelDesignCodeDescription { get; } = "DS/EN 1993";

        internal EuroCodeDKNA(int id) : base(id, "Eurocode DKNA")
        {
        }

        /// <summary>
        /// Returns 1.1, 1.2 and 1.0, in the same M0, M1, fire order.
        /// </summary>
        internal override (double gammaM0, double gammaM1, double gammaMfi) GetSteelPartialFactors()
        {
            var steelGammaM0 = 1.1;
            var steelGammaM1 = 1.2;
            var steelGammaMFire = 1.0;
            return (steelGammaM0, steelGammaM1, steelGammaMFire);
        }
    }

    internal abstract (double gammaM0, double gammaM1, double gammaMfi) GetSteelPartialFactors();

    /// <summary>
    /// Reflection finds three public static fields here: Eurocode, EurocodeDKNA and
    /// DefaultDesignCode. The default holds one of the other two, and Distinct drops it because it
    /// is equal by type and Id, so two items come back.
    /// </summary>
    internal static IEnumerable<DesignCode> GetAll()
    {
        return GetAll<DesignCode>().Distinct();
    }

    public static readonly DesignCode Eurocode = new EuroCode(0);
    public static readonly DesignCode EurocodeDKNA = new EuroCodeDKNA(1);

    /// <summary>
    /// Static initializers run in text order, so both instances exist before this runs; placed
    /// above them, it would read null. It is a settable static, so later culture changes do not
    /// alter it.
    /// </summary>
    public static DesignCode DefaultDesignCode = GetDefaultDesignCode();

    private static DesignCode GetDefaultDesignCode()
    {
        // For example, a Danish culture gives "DAN" and picks EurocodeDKNA, and every other
        // culture falls back to Eurocode.
        return CultureInfo.CurrentCulture.ThreeLetterWindowsLanguageName switch
        {
            "DAN" => EurocodeDKNA,
            _ => Eurocode,
        };
    }

    protected DesignCode(int id, string name) : base(id, name)
    {
    }
}

/*
 * Defines a fixed set of design codes as a class-based enumeration: three singleton instances of
 * private nested subclasses, each supplying its own standard descriptions and constant
 * partial-factor tuples for steel, timber and concrete. A default is chosen once, at type
 * initialization, from the current culture's language. Values compare through Enumeration by
 * subclass type and Id, and JSON reading and writing goes through EnumerationConverter.
 */
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V6.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Enums;

/// <summary>
/// Properties typed DesignCode are read and written through EnumerationConverter instead of the
/// default object handling.
/// </summary>
[JsonConverter(typeof(EnumerationConverter<DesignCode>))]
internal abstract class DesignCode : Enumeration
{
    /// <summary>
    /// Ids 0, 1 and 2 must stay distinct, because FromValue returns the first field whose Id
    /// matches and Equals and GetHashCode rest on Id.
    /// </summary>
    public static readonly DesignCode Eurocode = new EuroCode(0);
    public static readonly DesignCode EurocodeDKNA = new EuroCodeDKNA(1);
    public static readonly DesignCode EurocodeSSNA = new EuroCodeSSNA(2);

    /// <summary>
    /// Static initializers run in textual order, so this must stay below the three instances;
    /// placed above them, GetDefaultDesignCode would read null fields and return null. The field is
    /// not readonly, so it can be reassigned at run time.
    /// </summary>
    public static DesignCode DefaultDesignCode = GetDefaultDesignCode();

    /// <summary>
    /// This also reads DefaultDesignCode, which is a public static field of this type; Distinct
    /// drops it, so each code appears once.
    /// </summary>
    internal static System.Collections.Generic.IEnumerable<DesignCode> GetAll()
    {
        // Distinct uses Enumeration.Equals and GetHashCode, both keyed on Id, to recognise the
        // default as one of the three instances.
        return GetAll<DesignCode>().Distinct();
    }

    private static DesignCode GetDefaultDesignCode()
    {
        // The culture is read only once, when the type initializes, so a later change of
        // CurrentCulture leaves the default as it was. A Danish culture gives "DAN" and so
        // EurocodeDKNA, while any other language, Swedish included, falls through to plain
        // Eurocode and never to EurocodeSSNA.
        string languageName = System.Globalization.CultureInfo.CurrentCulture.ThreeLetterWindowsLanguageName;

        return languageName switch
        {
            "DAN" => EurocodeDKNA
            , _ => Eurocode
        };
    }
    
    public abstract string SteelDesignCodeDescription { get; }
    public abstract string TimberDesignCodeDescription { get; }
    public abstract string ConcreteDesignCodeDescription { get; }

    /// <summary>
    /// Every override returns compile-time constants, so a result depends only on which of the
    /// three instances is asked.
    /// </summary>
    internal abstract (double gammaM0, double gammaM1, double gammaM2) GetSteelPartialFactors();
    internal abstract (double gammaM, double gammaM2, double kappaTE) GetTimberPartialFactors();
    internal abstract (double gammaC, double gammaS, double alphaCC, double alphaCT, double gamme_e, double alpha_e) GetConcretePartialFactors();

    /// <summary>
    /// The name passed here is what ToString and FromName use, e.g. "Eurocode DKNA" for id 1.
    /// </summary>
    protected DesignCode(int id, string name) : base(id, name)
    {
    }

    private class EuroCode : DesignCode
    {
        public override string SteelDesignCodeDescription { get; } = "EN 1993";
        public override string TimberDesignCodeDescription { get; } = "EN 1995";
        public override string ConcreteDesignCodeDescription { get; } = "EN 1992";

        internal EuroCode(int id): base(id, "Eurocode")
        {
        }

        internal override (double gammaM0, double gammaM1, double gammaM2) GetSteelPartialFactors()
        {
            const double gammaM0 = 1.0;
            const double gammaM1 = 1.0;
            const double gammaM2 = 1.0;
            return (gammaM0, gammaM1, gammaM2);
        }

        internal override (double gammaM, double gammaM2, double kappaTE) GetTimberPartialFactors()
        {
            const double gammaM = 1.25;
            const double gammaM2 = 1.30;
            const double kappaTE = 1.0;
            return (gammaM, gammaM2, kappaTE);
        }

        internal override (double gammaC, double gammaS, double alphaCC, double alphaCT, double gamme_e, double alpha_e) GetConcretePartialFactors()
        {
            const double gammaC = 1.4;
            const double gammaS = 1.2;
            const double alphaCC = 1.0;
            const double alphaCT = 1.0;
            const double gamme_e = 1.4;
            const double alpha_e = 1.0;
            return (gammaC, gammaS, alphaCC, alphaCT, gamme_e, alpha_e);
        }

    }

    /// <summary>
    /// Differs from Eurocode only in steel (1.10, 1.20, 1.00) and timber (1.30, 1.35); its concrete
    /// tuple is identical to Eurocode's.
    /// </summary>
    private class EuroCodeDKNA : DesignCode
    {
        public override string SteelDesignCodeDescription { get; } = "DS/EN 1993";
        public override string TimberDesignCodeDescription { get; } = "DS/EN 1995";
        public override string ConcreteDesignCodeDescription { get; } = "DS/EN 1992";

        internal EuroCodeDKNA(int id): base(id, "Eurocode DKNA")
        {
        }

        internal override (double gammaM0, double gammaM1, double gammaM2) GetSteelPartialFactors()
        {
            const double gammaM0 = 1.10;
            const double gammaM1 = 1.20;
            const double gammaM2 = 1.00;
            return (gammaM0, gammaM1, gammaM2);
        }

        internal override (double gammaM, double gammaM2, double kappaTE) GetTimberPartialFactors()
        {
            const double gammaM = 1.30;
            const double gammaM2 = 1.35;
            const double kappaTE = 1.00;
            return (gammaM, gammaM2, kappaTE);
        }

        internal override (double gammaC, double gammaS, double alphaCC, double alphaCT, double gamme_e, double alpha_e) GetConcretePartialFactors()
        {
            const double gammaC = 1.4;
            const double gammaS = 1.2;
            const double alphaCC = 1.0;
            const double alphaCT = 1.0;
            const double gamme_e = 1.4;
            const double alpha_e = 1.0;
            return (gammaC, gammaS, alphaCC, alphaCT, gamme_e, alpha_e);
        }
    }

    /// <summary>
    /// Steel and timber factors equal Eurocode's; only concrete differs, with gammaC 1.5, gammaS
    /// 1.15 and gamme_e 1.2 against 1.4, 1.2 and 1.4.
    /// </summary>
    private class EuroCodeSSNA : DesignCode
    {
        public override string SteelDesignCodeDescription { get; } = "SS/EN 1993";
        public override string TimberDesignCodeDescription { get; } = "SS/EN 1995";
        public override string ConcreteDesignCodeDescription { get; } = "SS/EN 1992";

        internal EuroCodeSSNA(int id): base(id, "Eurocode SSNA")
        {
        }

        internal override (double gammaM0, double gammaM1, double gammaM2) GetSteelPartialFactors()
        {
            const double gammaM0 = 1.00;
            const double gammaM1 = 1.00;
            const double gammaM2 = 1.00;
            return (gammaM0, gammaM1, gammaM2);
        }

        internal override (double gammaM, double gammaM2, double kappaTE) GetTimberPartialFactors()
        {
            const double gammaM = 1.25;
            const double gammaM2 = 1.30;
            const double kappaTE = 1.00;
            return (gammaM, gammaM2, kappaTE);
        }

        internal override (double gammaC, double gammaS, double alphaCC, double alphaCT, double gamme_e, double alpha_e) GetConcretePartialFactors()
        {
            const double gammaC = 1.5;
            const double gammaS = 1.15;
            const double alphaCC = 1.0;
            const double alphaCT = 1.0;
            const double gamme_e = 1.2;
            const double alpha_e = 1.0;
            return (gammaC, gammaS, alphaCC, alphaCT, gamme_e, alpha_e);
        }


    }
}

/*
 * Defines the design codes as a fixed set of class-based enumeration instances, each giving the
 * code descriptions per material and the partial factors for steel, timber and concrete design.
 * Instances are saved to JSON by Id through EnumerationConverter and restored with
 * Enumeration.FromValue, so the Ids 0 and 1 are part of the file format. The default code is
 * chosen once, when the type initializes, from the current culture.
 */
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V4.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Enums;

[JsonConverter(typeof(EnumerationConverter<DesignCode>))]
internal abstract class DesignCode : Enumeration
{
    /// <summary>
    /// The name each subclass passes to the base constructor is what ToString returns and what
    /// Enumeration.FromName matches.
    /// </summary>
    public static readonly DesignCode Eurocode = new EuroCode(0);
    public static readonly DesignCode EurocodeDKNA = new EuroCodeDKNA(1);
    /// <summary>
    /// Static initializers run in textual order, so this must stay below the three instances or it
    /// would be null. As a public static field, it is also read by GetAll, which drops it as
    /// a second reference to one of them.
    /// </summary>
    public static DesignCode DefaultDesignCode = GetDefaultDesignCode();

    public abstract string SteelDesignCodeDescription { get; }
    public abstract string TimberDesignCodeDescription { get; }
    public abstract string ConcreteDesignCodeDescription { get; }

    /// <summary>
    /// Distinct relies on Enumeration.Equals and GetHashCode, which match on runtime type and Id.
    /// </summary>
    internal static IEnumerable<DesignCode> GetAll()
    {
        return GetAll<DesignCode>().Distinct();
    }

    /// <summary>
    /// Callers read the factor tuples by position, so the element order of each tuple is part of
    /// the contract with every implementation.
    /// </summary>
    internal abstract (double ym0, double ym1, double ym2) GetSteelPartialFactors();
    internal abstract (double ym1, double ym2, double ym3) GetTimberPartialFactors();
    internal abstract (double gammaC, double gammaS, double gammaCE, double gammaAsw, double gammaSvAS, double epsilonC) GetConcretePartialFactors();

    private static DesignCode GetDefaultDesignCode()
    {
        // Read only during type initialization, so changing CurrentCulture later does not change
        // the default; a Danish culture yields "DAN" and picks EurocodeDKNA, and any other culture
        // picks Eurocode.
        var culture = System.Globalization.CultureInfo.CurrentCulture.ThreeLetterWindowsLanguageName;

        return culture switch
        {
            "DAN" => EurocodeDKNA,
            _ => Eurocode
        };
    }

    protected DesignCode(int id, string name) : base(id, name)
    {
    }
    
    private class EuroCode(int id) : DesignCode(id, "Eurocode")
    {
        public override string SteelDesignCodeDescription { get; } = "EN 1993";
        public override string TimberDesignCodeDescription { get; } = "EN 1995";
        public override string ConcreteDesignCodeDescription { get; } = "EN 1992";

        /// <summary>
        /// All three steel factors are 1.0 here, against 1.1 for ym0 and 1.2 for ym1 in
        /// EuroCodeDKNA.
        /// </summary>
        internal override (double ym0, double ym1, double ym2) GetSteelPartialFactors()
        {
            const double ym0 = 1.0;
            const double ym1 = 1.0;
            const double ym2 = 1.0;

            return (ym0, ym1, ym2);
        }

        internal override (double ym1, double ym2, double ym3) GetTimberPartialFactors()
        {
            const double ym1 = 1.25;
            const double ym2 = 1.3;
            const double ym3 = 1.0;

            return (ym1, ym2, ym3);
        }

        internal override (double gammaC, double gammaS, double gammaCE, double gammaAsw, double gammaSvAS, double epsilonC) GetConcretePartialFactors()
        {
            const double gammaC = 1.4;
            const double gammaS = 1.2;
            const double gammaCE = 1.0;
            const double gammaAsw = 1.0;
            const double gammaSvAS = 1.4;
            const double epsilonC = 1.0;

            return (gammaC, gammaS, gammaCE, gammaAsw, gammaSvAS, epsilonC);
        }
    }
    
    private class EuroCodeDKNA : DesignCode
    {
        public override string SteelDesignCodeDescription { get; } = "DS/EN 1993";
        public override string TimberDesignCodeDescription { get; } = "DS/EN 1995";
        public override string ConcreteDesignCodeDescription { get; } = "DS/EN 1992";

        internal EuroCodeDKNA(int id) : base(id, "Eurocode DKNA")
        {
        }

        internal override (double ym0, double ym1, double ym2) GetSteelPartialFactors()
        {
            const double ym0 = 1.1;
            const double ym1 = 1.2;
            const double ym2 = 1.0;

            return (ym0, ym1, ym2);
        }

        internal override (double ym1, double ym2, double ym3) GetTimberPartialFactors()
        {
            const double ym1 = 1.3;
            const double ym2 = 1.35;
            const double ym3 = 1.0;

            return (ym1, ym2, ym3);
        }

        /// <summary>
        /// Returns the same concrete values as EuroCode; the two codes differ only in their
        /// descriptions and their steel and timber factors.
        /// </summary>
        internal override (double gammaC, double gammaS, double gammaCE, double gammaAsw, double gammaSvAS, double epsilonC) GetConcretePartialFactors()
        {
            const double gammaC = 1.4;
            const double gammaS = 1.2;
            const double gammaCE = 1.0;
            const double gammaAsw = 1.0;
            const double gammaSvAS = 1.4;
            const double epsilonC = 1.0;

            return (gammaC, gammaS, gammaCE, gammaAsw, gammaSvAS, epsilonC);
        }
    }
}

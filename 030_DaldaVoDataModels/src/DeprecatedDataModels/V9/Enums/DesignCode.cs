/*
 * Defines a closed set of three design codes as singleton instances of private subclasses. Each
 * subclass supplies its own description strings for steel, timber and concrete, and its own tuples
 * of partial factors. Callers reach a code through the static fields, through GetAll, or through
 * DefaultDesignCode, which is picked from the current culture's Windows language name when the
 * type is first initialized. Lookup by id or name, and equality, come from Enumeration, which
 * finds the instances by reflecting over the public static fields declared here, so these three
 * fields are the whole set.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V9.JsonConverters;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;

/// <summary>
/// System.Text.Json uses EnumerationConverter&lt;DesignCode&gt; for values declared as DesignCode,
/// whichever private subclass they are at runtime.
/// </summary>
[JsonConverter(typeof(EnumerationConverter<DesignCode>))]
internal abstract class DesignCode(int id, string name) : Enumeration(id, name)
{
    /// <summary>
    /// Each subclass returns a fixed text per material; for example EurocodeDKNA gives "DS/EN 1993"
    /// for steel.
    /// </summary>
    public abstract string SteelDesignCodeDescription { get; }
    public abstract string TimberDesignCodeDescription { get; }
    public abstract string ConcreteDesignCodeDescription { get; }

    /// <summary>
    /// Eurocode.
    /// </summary>
    public static readonly DesignCode Eurocode = new EuroCode(0);
    /// <summary>
    /// Eurocode with Danish National Annex.
    /// </summary>
    public static readonly DesignCode EurocodeDKNA = new EuroCodeDKNA(1);
    /// <summary>
    /// Eurocode with Swedish National Annex. 
    /// </summary>
    public static readonly DesignCode EurocodeSSNA = new EuroCodeSSNA(2);
    
    /// <summary>
    /// Static initializers run in declaration order, so this property must stay below the three codes;
    /// above them it would pick a null field. It is evaluated once, on first use of the type, so
    /// later culture changes do not alter it. Being a property rather than a field, it is not
    /// returned by GetAll, which therefore yields each code once.
    /// </summary>
    public static DesignCode DefaultDesignCode { get; set; } = GetDefaultDesignCode();

    /// <summary>
    /// Yields Eurocode, EurocodeDKNA and EurocodeSSNA, the only public static fields declared on
    /// DesignCode; a new code reaches this list, FromValue and FromName only once it is added as
    /// such a field.
    /// </summary>
    internal static IEnumerable<DesignCode> GetAll() => GetAll<DesignCode>();

    private static DesignCode GetDefaultDesignCode()
    {
        // Any language name other than the four listed falls through to plain Eurocode; for
        // example "DAN" gives EurocodeDKNA, whose id is 1.
        return CultureInfo.CurrentCulture.ThreeLetterWindowsLanguageName switch
        {
            "DAN" => EurocodeDKNA,
            "SMF" or "SMK" or "SMB" => EurocodeSSNA,
            _ => Eurocode
        };
    }

    /// <summary>
    /// Callers that read these tuples by position rely on the element order declared here, not on
    /// the order of the constants inside each override.
    /// </summary>
    internal abstract (double actionsPermanent, double actionsVariable, double accidentalDeflection) GetSteelPartialFactors();
    internal abstract (double actionsPermanent, double actionsVariable, double accidentalDeflection) GetTimberPartialFactors();

    /// <summary>
    /// Each override's return statement must list the eight values in this declared order; the
    /// constants inside may be declared in any order, but swapping two arguments in the return
    /// would still compile and would silently swap factors, since all elements are double.
    /// </summary>
    internal abstract (double actionsPermanent, double actionsVariable, double accidentalDeflection, double concreteCompressionReduced, double concreteCompressionExceptional, double concreteCastAgainstRockOrPermanentFormwork, double concreteReinforcingSteel, double concreteShearWithoutStirrups) GetConcretePartialFactors();

    /// <summary>
    /// Named through nameof, so its Name is "Eurocode", the exact string FromName needs; the other
    /// two codes use names with a space, such as "Eurocode SSNA".
    /// </summary>
    private class EuroCode(int id) : DesignCode(id, nameof(Eurocode))
    {
        public override string SteelDesignCodeDescription { get; } = "EN 1993";
        public override string TimberDesignCodeDescription { get; } = "EN 1995";
        public override string ConcreteDesignCodeDescription { get; } = "EN 1992";

        /// <summary>
        /// All three steel factors are 1.0 here, as in EurocodeSSNA; only EurocodeDKNA differs,
        /// with 1.1 and 1.2.
        /// </summary>
        internal override (double actionsPermanent, double actionsVariable, double accidentalDeflection) GetSteelPartialFactors()
        {
            const double actionsPermanent = 1.0;
            const double actionsVariable = 1.0;
            const double accidentalDeflection = 1.0;

            return (actionsPermanent, actionsVariable, accidentalDeflection);
        }
        /// <summary>
        /// Same values as EurocodeSSNA's timber factors; EurocodeDKNA uses 1.3 and 1.35 instead.
        /// </summary>
        internal override (double actionsPermanent, double actionsVariable, double accidentalDeflection) GetTimberPartialFactors()
        {
            const double actionsPermanent = 1.25;
            const double actionsVariable = 1.3;
            const double accidentalDeflection = 1.0;

            return (actionsPermanent, actionsVariable, accidentalDeflection);
        }

        internal override (double actionsPermanent, double actionsVariable, double accidentalDeflection, double concreteCompressionReduced, double concreteCompressionExceptional, double concreteCastAgainstRockOrPermanentFormwork, double concreteReinforcingSteel, double concreteShearWithoutStirrups) GetConcretePartialFactors()
        {
            const double actionsPermanent = 1.4;
            const double actionsVariable = 1.2;
            const double accidentalDeflection = 1.0;
            const double concreteCastAgainstRockOrPermanentFormwork = 1.0;
            const double concreteCompressionExceptional = 1.4;
            const double concreteCompressionReduced = 1.0;
            const double concreteReinforcingSteel = 1.5;
            const double concreteShearWithoutStirrups = 1.0;

            // Returns (1.4, 1.2, 1.0, 1.0, 1.4, 1.0, 1.5, 1.0) in tuple order;
            // concreteCompressionReduced comes out fourth even though it is declared sixth.
            return (actionsPermanent, actionsVariable, accidentalDeflection, concreteCompressionReduced, concreteCompressionExceptional, concreteCastAgainstRockOrPermanentFormwork, concreteReinforcingSteel, concreteShearWithoutStirrups);
        }
    }

    /// <summary>
    /// Differs from Eurocode in its steel and timber action factors and in the reinforcing-steel
    /// factor for concrete.
    /// </summary>
    private class EuroCodeDKNA(int id) : DesignCode(id, "Eurocode DKNA")
    {
        public override string SteelDesignCodeDescription { get; } = "DS/EN 1993";
        public override string TimberDesignCodeDescription { get; } = "DS/EN 1995";
        public override string ConcreteDesignCodeDescription { get; } = "DS/EN 1992";
        
        internal override (double actionsPermanent, double actionsVariable, double accidentalDeflection) GetSteelPartialFactors()
        {
            const double actionsPermanent = 1.1;
            const double actionsVariable = 1.2;
            const double accidentalDeflection = 1.0;

            return (actionsPermanent, actionsVariable, accidentalDeflection);
        }
        internal override (double actionsPermanent, double actionsVariable, double accidentalDeflection) GetTimberPartialFactors()
        {
            const double actionsPermanent = 1.3;
            const double actionsVariable = 1.35;
            const double accidentalDeflection = 1.0;

            return (actionsPermanent, actionsVariable, accidentalDeflection);
        }

        internal override (double actionsPermanent, double actionsVariable, double accidentalDeflection, double concreteCompressionReduced, double concreteCompressionExceptional, double concreteCastAgainstRockOrPermanentFormwork, double concreteReinforcingSteel, double concreteShearWithoutStirrups) GetConcretePartialFactors()
        {
            const double actionsPermanent = 1.4;
            const double actionsVariable = 1.2;
            const double accidentalDeflection = 1.0;
            const double concreteCastAgainstRockOrPermanentFormwork = 1.0;
            const double concreteCompressionExceptional = 1.4;
            const double concreteCompressionReduced = 1.0;
            // This is the only concrete factor that differs from Eurocode: 1.7 instead of 1.5.
            const double concreteReinforcingSteel = 1.7;
            const double concreteShearWithoutStirrups = 1.0;

            return (actionsPermanent, actionsVariable, accidentalDeflection, concreteCompressionReduced, concreteCompressionExceptional, concreteCastAgainstRockOrPermanentFormwork, concreteReinforcingSteel, concreteShearWithoutStirrups);
        }
    }

    /// <summary>
    /// Shares Eurocode's steel and timber factors; only its concrete factors differ.
    /// </summary>
    private class EuroCodeSSNA(int id) : DesignCode(id, "Eurocode SSNA")
    {
        public override string SteelDesignCodeDescription { get; } = "SS/EN 1993";
        public override string TimberDesignCodeDescription { get; } = "SS/EN 1995";
        public override string ConcreteDesignCodeDescription { get; } = "SS/EN 1992";
        
        internal override (double actionsPermanent, double actionsVariable, double accidentalDeflection) GetSteelPartialFactors()
        {
            const double actionsPermanent = 1.0;
            const double actionsVariable = 1.0;
            const double accidentalDeflection = 1.0;

            return (actionsPermanent, actionsVariable, accidentalDeflection);
        }
        internal override (double actionsPermanent, double actionsVariable, double accidentalDeflection) GetTimberPartialFactors()
        {
            const double actionsPermanent = 1.25;
            const double actionsVariable = 1.3;
            const double accidentalDeflection = 1.0;

            return (actionsPermanent, actionsVariable, accidentalDeflection);
        }

        internal override (double actionsPermanent, double actionsVariable, double accidentalDeflection, double concreteCompressionReduced, double concreteCompressionExceptional, double concreteCastAgainstRockOrPermanentFormwork, double concreteReinforcingSteel, double concreteShearWithoutStirrups) GetConcretePartialFactors()
        {
            // Differs from Eurocode in three elements: actionsPermanent is 1.5 instead of 1.4,
            // actionsVariable is 1.15 instead of 1.2, and concreteCompressionExceptional is 1.2
            // instead of 1.4.
            const double actionsPermanent = 1.5;
            const double actionsVariable = 1.15;
            const double accidentalDeflection = 1.0;
            const double concreteCastAgainstRockOrPermanentFormwork = 1.0;
            const double concreteCompressionExceptional = 1.2;
            const double concreteCompressionReduced = 1.0;
            const double concreteReinforcingSteel = 1.5;
            const double concreteShearWithoutStirrups = 1.0;

            return (actionsPermanent, actionsVariable, accidentalDeflection, concreteCompressionReduced, concreteCompressionExceptional, concreteCastAgainstRockOrPermanentFormwork, concreteReinforcingSteel, concreteShearWithoutStirrups);
        }
    }
}

/*
 * Defines three design-code variants as singleton instances built on Enumeration, each giving its
 * EN reference strings and fixed partial-factor tuples for steel, timber and concrete. Callers
 * reach a variant through the static fields, through GetAll, or through the Enumeration lookups by
 * Id or Name, then read its factors through the abstract methods that each private subclass
 * overrides. A default variant is picked from the current culture once, when the type initializes.
 * JSON reading and writing of this type goes through EnumerationConverter.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V7.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Enums;

/// <summary>
/// The attribute makes System.Text.Json use EnumerationConverter wherever a DesignCode is
/// serialized, in place of its default property-by-property handling.
/// </summary>
[JsonConverter(typeof(EnumerationConverter<DesignCode>))]
internal abstract class DesignCode : Enumeration
{
    protected DesignCode(int id, string name) : base(id, name)
    {
    }
    
    /// <summary>
    /// FromValue matches on these Ids and FromName on the Name strings passed to the base
    /// constructor, so both must stay unique across the three instances.
    /// </summary>
    public static readonly DesignCode Eurocode = new EuroCode(0);
    public static readonly DesignCode EurocodeDKNA = new EuroCodeDKNA(1);
    public static readonly DesignCode EurocodeSSNA = new EuroCodeSSNA(2);
    /// <summary>
    /// Static fields initialize in textual order, so this line must stay below the three instances;
    /// moved above them, GetDefaultDesignCode would return null. Because it is public, static and
    /// not readonly, any caller can reassign it, and the reflection in GetAll also picks it up.
    /// </summary>
    public static DesignCode DefaultDesignCode = GetDefaultDesignCode();
    
    internal static IEnumerable<DesignCode> GetAll()
    {
        // The reflection in GetAll returns DefaultDesignCode as a fourth entry that refers to one
        // of the three instances; Distinct drops it through the overridden Equals and GetHashCode,
        // so three codes come back.
        return GetAll<DesignCode>().Distinct();
    }
    
    private static DesignCode GetDefaultDesignCode()
    {
        // This runs once during type initialization, so later changes to CurrentCulture do not
        // move the default. Example: a da-DK culture gives "DAN" and selects EurocodeDKNA; every
        // other language name falls back to plain Eurocode, and nothing here selects EurocodeSSNA
        // by default.
        var threeLetterWindowsLanguageName = CultureInfo.CurrentCulture.ThreeLetterWindowsLanguageName;
        return threeLetterWindowsLanguageName switch
        {
            "DAN" => EurocodeDKNA,
            _ => Eurocode
        };
    }
    
    /// <summary>
    /// Each subclass returns its own reference string; the two national variants put DS/ or SS/ in
    /// front of the EN number.
    /// </summary>
    public abstract string SteelDesignCodeDescription { get; }
    public abstract string TimberDesignCodeDescription { get; }
    public abstract string ConcreteDesignCodeDescription { get; }
    
    /// <summary>
    /// Overrides must repeat these tuple element names exactly, because C# rejects an override
    /// whose tuple names differ; callers can then read fields such as SteelYM1 by name.
    /// </summary>
    internal abstract (double SteelYM0, double SteelYM1, double SteelYM2) GetSteelPartialFactors();
    internal abstract (double TimberYM0, double TimberYM1, double TimberYM2) GetTimberPartialFactors();
    internal abstract (double ConcreteYGC, double ConcreteYGS, double ConcreteYC, double ConcreteYS, double ConcreteYFat, 
        double ConcreteYFck, double ConcreteYFTensile, double ConcreteYFCompression) GetConcretePartialFactors();
    
    /// <summary>
    /// Base variant with unprefixed EN references; the two variants below are described by how they
    /// differ from these values.
    /// </summary>
    private class EuroCode : DesignCode
    {
        public override string SteelDesignCodeDescription { get; } = "EN 1993";
        public override string TimberDesignCodeDescription { get; } = "EN 1995";
        public override string ConcreteDesignCodeDescription { get; } = "EN 1992";
        
        internal EuroCode(int id) : base(id, "Eurocode") { }
        
        /// <summary>
        /// The values are literals, so every call returns the same triple; all three steel factors
        /// are 1.0 in this variant.
        /// </summary>
        internal override (double SteelYM0, double SteelYM1, double SteelYM2) GetSteelPartialFactors()
        {
            var steelYM0 = 1.0;
            var steelYM1 = 1.0;
            var steelYM2 = 1.0;
            return (steelYM0, steelYM1, steelYM2);
        }

        internal override (double TimberYM0, double TimberYM1, double TimberYM2) GetTimberPartialFactors()
        {
            var timberYM0 = 1.25;
            var timberYM1 = 1.30;
            var timberYM2 = 1.00;
            return (timberYM0, timberYM1, timberYM2);
        }
        
        /// <summary>
        /// YC, YS, YFck and YFCompression are 1.0 in all three variants; only YGC, YGS, YFat and
        /// YFTensile vary between them.
        /// </summary>
        internal override (double ConcreteYGC, double ConcreteYGS, double ConcreteYC, double ConcreteYS, 
            double ConcreteYFat, double ConcreteYFck, double ConcreteYFTensile, 
            double ConcreteYFCompression) GetConcretePartialFactors()
        {
            var concreteYGC = 1.4;
            var concreteYGS = 1.2;
            var concreteYC = 1.0;
            var concreteYS = 1.0;
            var concreteYFat = 1.4;
            var concreteYFck = 1.0;
            var concreteYFTensile = 1.5;
            var concreteYFCompression = 1.0;
            return (concreteYGC, concreteYGS, concreteYC, concreteYS, concreteYFat, concreteYFck, concreteYFTensile, 
                concreteYFCompression);
        }
    }
    
    /// <summary>
    /// DS-prefixed variant, selected as the default when the culture's language name is DAN.
    /// </summary>
    private class EuroCodeDKNA : DesignCode
    {
        public override string SteelDesignCodeDescription { get; } = "DS/EN 1993";
        public override string TimberDesignCodeDescription { get; } = "DS/EN 1995";
        public override string ConcreteDesignCodeDescription { get; } = "DS/EN 1992";
        
        internal EuroCodeDKNA(int id) : base(id, "Eurocode DKNA") { }
        
        internal override (double SteelYM0, double SteelYM1, double SteelYM2) GetSteelPartialFactors()
        {
            // Steel YM0 1.1 and YM1 1.2 are above the 1.0 used by the other two variants, and the
            // timber factors below rise to 1.30 and 1.35 from 1.25 and 1.30.
            var steelYM0 = 1.1;
            var steelYM1 = 1.2;
            var steelYM2 = 1.0;
            return (steelYM0, steelYM1, steelYM2);
        }
        
        internal override (double TimberYM0, double TimberYM1, double TimberYM2) GetTimberPartialFactors()
        {
            var timberYM0 = 1.30;
            var timberYM1 = 1.35;
            var timberYM2 = 1.00;
            return (timberYM0, timberYM1, timberYM2);
        }
        
        internal override (double ConcreteYGC, double ConcreteYGS, double ConcreteYC, double ConcreteYS, 
            double ConcreteYFat, double ConcreteYFck, double ConcreteYFTensile, 
            double ConcreteYFCompression) GetConcretePartialFactors()
        {
            var concreteYGC = 1.4;
            var concreteYGS = 1.2;
            var concreteYC = 1.0;
            var concreteYS = 1.0;
            var concreteYFat = 1.4;
            var concreteYFck = 1.0;
            // 1.7 is the only concrete factor in this variant that differs from EuroCode, which
            // uses 1.5.
            var concreteYFTensile = 1.7;
            var concreteYFCompression = 1.0;
            return (concreteYGC, concreteYGS, concreteYC, concreteYS, concreteYFat, concreteYFck, concreteYFTensile, 
                concreteYFCompression);
        }
    }

    /// <summary>
    /// SS-prefixed variant; no code in this type selects it automatically, so callers reach it
    /// through EurocodeSSNA, FromValue(2) or FromName("Eurocode SSNA").
    /// </summary>
    private class EuroCodeSSNA : DesignCode
    {
        public override string SteelDesignCodeDescription { get; } = "SS/EN 1993";
        public override string TimberDesignCodeDescription { get; } = "SS/EN 1995";
        public override string ConcreteDesignCodeDescription { get; } = "SS/EN 1992";

        internal EuroCodeSSNA(int id) : base(id, "Eurocode SSNA") { }
        
        internal override (double SteelYM0, double SteelYM1, double SteelYM2) GetSteelPartialFactors()
        {
            // The steel and timber factors here are exactly the same as EuroCode's.
            var steelYM0 = 1.0;
            var steelYM1 = 1.0;
            var steelYM2 = 1.0;
            return (steelYM0, steelYM1, steelYM2);
        }
        
        internal override (double TimberYM0, double TimberYM1, double TimberYM2) GetTimberPartialFactors()
        {
            var timberYM0 = 1.25;
            var timberYM1 = 1.30;
            var timberYM2 = 1.00;
            return (timberYM0, timberYM1, timberYM2);
        }
        
        internal override (double ConcreteYGC, double ConcreteYGS, double ConcreteYC, double ConcreteYS, 
            double ConcreteYFat, double ConcreteYFck, double ConcreteYFTensile, 
            double ConcreteYFCompression) GetConcretePartialFactors()
        {
            // YGC 1.5, YGS 1.15 and YFat 1.2 are the only values in this variant that differ from
            // EuroCode.
            var concreteYGC = 1.5;
            var concreteYGS = 1.15;
            var concreteYC = 1.0;
            var concreteYS = 1.0;
            var concreteYFat = 1.2;
            var concreteYFck = 1.0;
            var concreteYFTensile = 1.5;
            var concreteYFCompression = 1.0;
            return (concreteYGC, concreteYGS, concreteYC, concreteYS, concreteYFat, concreteYFck, concreteYFTensile, 
                concreteYFCompression);
        }
    }
}

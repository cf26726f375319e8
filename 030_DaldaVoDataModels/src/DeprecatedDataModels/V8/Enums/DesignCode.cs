/*
 * Sets up a fixed group of design code instances. Each is a private subclass that supplies its own
 * partial factors for steel, timber and concrete, plus the standard names shown for each material.
 * The instances sit in public static fields, so Enumeration.GetAll finds them by reflection and
 * EnumerationConverter handles them in JSON. A default is chosen from the current culture when the
 * type is first initialized.
 */
using System.Globalization;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V8.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;

[JsonConverter(typeof(EnumerationConverter<DesignCode>))]
internal abstract class DesignCode : Enumeration
{
    public static readonly DesignCode Eurocode = new EuroCode(0);
    public static readonly DesignCode EurocodeDKNA = new EuroCodeDKNA(1);
    public static readonly DesignCode EurocodeSSNA = new EuroCodeSSNA(2);
    /// <summary>
    /// Static initializers run in textual order, so this field must stay below the three instances;
    /// moved above them, it would read null fields. Because it is a public static field, GetAll
    /// returns it too.
    /// </summary>
    public static DesignCode DefaultDesignCode = GetDefaultDesignCode();

    protected DesignCode(int id, string name) : base(id, name)
    {
    }

    /// <summary>
    /// Callers read the three steel factors by position. The subclasses name them differently, so
    /// only the slot order ties them together.
    /// </summary>
    internal abstract System.ValueTuple<double, double, double> GetSteelPartialFactors();

    internal abstract (double, double, double) GetTimberPartialFactors();

    /// <summary>
    /// The eight values come in a fixed order: gamma_c, gamma_G, gamma_Q, psi0, gamma_c_slab,
    /// gamma_Q_slab, gamma_Escr, kESd.
    /// </summary>
    internal abstract (double, double, double, double, double, double, double, double) GetConcretePartialFactors();

    public abstract string SteelDesignCodeDescription { get; }

    public abstract string TimberDesignCodeDescription { get; }

    public abstract string ConcreteDesignCodeDescription { get; }

    internal static IEnumerable<DesignCode> GetAll()
    {
        // The reflected fields include DefaultDesignCode, which holds one of the instances.
        // Distinct drops that duplicate through Equals (same type and Id).
        return GetAll<DesignCode>().Distinct();
    }

    private static DesignCode GetDefaultDesignCode()
    {
        // A Danish culture gives "DAN" and selects the Danish annex; every other culture, Swedish
        // included, falls back to plain Eurocode.
        var language = CultureInfo.CurrentCulture.ThreeLetterWindowsLanguageName;
        return language switch
        {
            "DAN" => EurocodeDKNA,
            _ => Eurocode
        };
    }

    /// <summary>
    /// Each subclass gets its Id from the static field that creates it, and the name fixed here is
    /// what FromName matches.
    /// </summary>
    private class EuroCode(int id) : DesignCode(id, "Eurocode")
    {
        public override string SteelDesignCodeDescription { get; } = "EN 1993";
        public override string TimberDesignCodeDescription { get; } = "EN 1995";
        public override string ConcreteDesignCodeDescription { get; } = "EN 1992";

        internal override System.ValueTuple<double, double, double> GetSteelPartialFactors()
        {
            const double gamma_M0 = 1.0;
            const double gamma_M1 = 1.0;
            const double gamma_M2 = 1.0;
            return (gamma_M0, gamma_M1, gamma_M2);
        }

        internal override (double, double, double) GetTimberPartialFactors()
        {
            const double gamma_M = 1.25;
            const double gamma_G = 1.30;
            const double gamma_Q = 1.00;
            return (gamma_M, gamma_G, gamma_Q);
        }

        internal override (double, double, double, double, double, double, double, double) GetConcretePartialFactors()
        {
            const double gamma_c = 1.4;
            const double gamma_G = 1.20;
            const double gamma_Q = 1.00;
            const double psi0 = 1;
            const double gamma_c_slab = 1.4;
            const double gamma_Q_slab = 1.00;
            const double gamma_Escr = 1.50;
            const double kESd = 1;
            return (gamma_c, gamma_G, gamma_Q, psi0, gamma_c_slab, gamma_Q_slab, gamma_Escr, (kESd));
        }
    }

    private class EuroCodeDKNA(int id) : DesignCode(id, "Eurocode DKNA")
    {
        public override string SteelDesignCodeDescription { get; } = "DS/EN 1993";
        public override string TimberDesignCodeDescription { get; } = "DS/EN 1995";
        public override string ConcreteDesignCodeDescription { get; } = "DS/EN 1992";


        /// <summary>
        /// These are named mY, mF and mM and are not all 1.0, but they fill the same three tuple
        /// positions as the other sets.
        /// </summary>
        internal override System.ValueTuple<double, double, double> GetSteelPartialFactors()
        {
            const double mY = 1.1;
            const double mF = 1.2;
            const double mM = 1.0;
            return (mY, mF, mM);
        }

        internal override (double, double, double) GetTimberPartialFactors()
        {
            const double gamma_M = 1.3;
            const double gamma_G = 1.35;
            const double gamma_Q = 1.00;

            return (gamma_M, gamma_G, gamma_Q);
        }

        internal override (double, double, double, double, double, double, double, double) GetConcretePartialFactors()
        {
            const double gamma_c = 1.4;
            const double gamma_G = 1.2;
            const double gamma_Q = 1.00;
            const double psi0 = 1.0;
            const double gamma_c_slab = 1.4;
            const double gamma_Q_slab = 1.00;
            // gamma_Escr is 1.7 here against 1.50 in the other sets; the other concrete values
            // match plain Eurocode.
            const double gamma_Escr = 1.7;
            const double kESd = 1;
            return (gamma_c, gamma_G, gamma_Q, psi0, gamma_c_slab, gamma_Q_slab, gamma_Escr, (kESd));
        }
    }

    private class EuroCodeSSNA(int id) : DesignCode(id, "Eurocode SSNA")
    {
        public override string SteelDesignCodeDescription { get; } = "SS/EN 1993";
        public override string TimberDesignCodeDescription { get; } = "SS/EN 1995";
        public override string ConcreteDesignCodeDescription { get; } = "SS/EN 1992";


        internal override System.ValueTuple<double, double, double> GetSteelPartialFactors()
        {
            const double gammaM0 = 1.00;
            const double gammaM1 = 1.00;
            const double gammaM2 = 1.00;
            return (gammaM0, gammaM1, gammaM2);
        }

       /// <summary>
       /// The timber and steel factors equal plain Eurocode; only the descriptions and concrete
       /// factors differ.
       /// </summary>
       internal override (double, double, double) GetTimberPartialFactors()
        {
            const double gamma_M = 1.25;
            const double gamma_G = 1.30;
            const double gamma_Q = 1.00;
            return (gamma_M, gamma_G, gamma_Q);
        }

        internal override (double, double, double, double, double, double, double, double) GetConcretePartialFactors()
        {
            // Concrete differs from plain Eurocode in gamma_c (1.50 vs 1.4), gamma_G (1.15 vs
            // 1.20) and gamma_c_slab (1.20 vs 1.4).
            const double gamma_c = 1.50;
            const double gamma_G = 1.15;
            const double gamma_Q = 1.00;
            const double psi0 = 1.0;
            const double gamma_c_slab = 1.20;
            const double gamma_Q_slab = 1.00;
            const double gamma_Escr = 1.50;
            const double kESd = 1;

            return (gamma_c, gamma_G, gamma_Q, psi0, gamma_c_slab, gamma_Q_slab, gamma_Escr, (kESd));
        }
    }
}

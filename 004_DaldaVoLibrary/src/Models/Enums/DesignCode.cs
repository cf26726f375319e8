/*
 * Models a fixed set of design code choices as Enumeration objects, one instance per private
 * nested subclass, with ids 0, 1 and 2. Each subclass supplies three description strings. It also
 * copies steel, timber and concrete partial factors out of the matching design code classes in the
 * BelveZa steel, timber and concrete libraries and returns them as named tuples. The three public
 * static readonly fields hold one instance of each nested subclass. DefaultDesignCode picks one of
 * them from the current region when the type is first initialised. Because Enumeration.Equals
 * requires the same runtime type and the same id, the three instances never equal each other, and
 * callers can compare codes with == or look them up with FromValue and FromName.
 */
using BelveZa.Concrete.Library.Models;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace DaldaVo.Library.Models.Enums
{
    public abstract class DesignCode : Enumeration
    {
        #region Design codes
        /// <summary>
        /// Base Eurocode variant: every value it returns is read directly from the EuroCode entries
        /// of the BelveZa steel, timber and concrete libraries, so changing a factor means changing
        /// it there.
        /// </summary>
        private class EuroCode : DesignCode
        {
            #region Properties
            public override string SteelDesignCodeDescription { get; } = "EN 1993";
            public override string TimberDesignCodeDescription { get; } = "EN 1995";
            public override string ConcreteDesignCodeDescription { get; } = "EN 1992";

            /// <summary>
            /// Id 0 and the name "Eurocode" are the keys that Enumeration.FromValue and FromName
            /// match, and the name is also what ToString returns.
            /// </summary>
            internal EuroCode(int id) : base(id, "Eurocode") { }
            #endregion

            #region Methods
            /// <summary>
            /// Returns the three steel factors in the order M0, M1, fire, so callers that
            /// deconstruct by position rely on that order staying aligned with the tuple element
            /// names.
            /// </summary>
            internal override (double GammaM0, double GammaM1, double GammaMFi) GetSteelPartialFactors()
            {
                double gammaM0 = BelveZa.Steel.Library.Enums.DesignCode.EuroCode.GammaM0;
                double gammaM1 = BelveZa.Steel.Library.Enums.DesignCode.EuroCode.GammaM1;
                double gammaMFi = BelveZa.Steel.Library.Enums.DesignCode.EuroCode.GammaMFi;

                return (gammaM0, gammaM1, gammaMFi);
            }

            internal override (double GammaGlulam, double GammaLT, double GammaSaw, double GammaMFi) GetTimberPartialFactors()
            {
                // First throws if the timber library has no entry for the material type. LVL
                // supplies the LT factor and SolidTimber supplies the Saw factor.
                double gammaGlulam = BelveZa.Timber.Library.Enums.DesignCode.EuroCode.GammaValues.First(item => item.Item1 == BelveZa.Timber.Library.Enums.MaterialType.GluedLaminatedTimber).Item2;
                double gammaLT = BelveZa.Timber.Library.Enums.DesignCode.EuroCode.GammaValues.First(item => item.Item1 == BelveZa.Timber.Library.Enums.MaterialType.LVL).Item2;
                double gammaSaw = BelveZa.Timber.Library.Enums.DesignCode.EuroCode.GammaValues.First(item => item.Item1 == BelveZa.Timber.Library.Enums.MaterialType.SolidTimber).Item2;
                double gammaMFi = BelveZa.Timber.Library.Enums.DesignCode.EuroCode.GammaMFi;

                return (gammaGlulam, gammaLT, gammaSaw, gammaMFi);
            }

            /// <summary>
            /// The eight concrete factors are read one by one and returned in the declared tuple
            /// order, which is the same in all three subclasses and in the abstract declaration.
            /// </summary>
            internal override (double GammaC,
                               double GammaS,
                               double GammaCAcc,
                               double GammaCFi,
                               double GammaSFi,
                               double GammaCE,
                               double GammaCEFi,
                               double GammaCTension) GetConcretePartialFactors()
            {
                double gammaC = BelveZa.Concrete.Library.Enums.DesignCode.EuroCode.GammaC;
                double gammaS = BelveZa.Concrete.Library.Enums.DesignCode.EuroCode.GammaS;
                double gammaCAcc = BelveZa.Concrete.Library.Enums.DesignCode.EuroCode.GammaCAcc;
                double gammaCFi = BelveZa.Concrete.Library.Enums.DesignCode.EuroCode.GammaCFi;
                double gammaSFi = BelveZa.Concrete.Library.Enums.DesignCode.EuroCode.GammaSFi;
                double gammaCE = BelveZa.Concrete.Library.Enums.DesignCode.EuroCode.GammaCE;
                double gammaCEFi = BelveZa.Concrete.Library.Enums.DesignCode.EuroCode.GammaCEFi;
                double gammaCTension = BelveZa.Concrete.Library.Enums.DesignCode.EuroCode.GammaCTension;

                return (gammaC, gammaS, gammaCAcc, gammaCFi, gammaSFi, gammaCE, gammaCEFi, (gammaCTension));
            }
            #endregion
        }
        /// <summary>
        /// Same shape as EuroCode, but every factor is read from the EuroCodeDKNA entries of the
        /// BelveZa libraries.
        /// </summary>
        private class EuroCodeDKNA : DesignCode
        {
            #region Properties
            public override string SteelDesignCodeDescription { get; } = "DS/EN 1993";
            public override string TimberDesignCodeDescription { get; } = "DS/EN 1995";
            public override string ConcreteDesignCodeDescription { get; } = "DS/EN 1992";

            /// <summary>
            /// Id 1 and the name "Eurocode DKNA"; GetDefaultDesignCode returns this instance when
            /// the region code is "DK".
            /// </summary>
            internal EuroCodeDKNA(int id) : base(id, "Eurocode DKNA") { }
            #endregion

            #region Methods
            internal override (double GammaM0, double GammaM1, double GammaMFi) GetSteelPartialFactors()
            {
                double gammaM0 = BelveZa.Steel.Library.Enums.DesignCode.EuroCodeDKNA.GammaM0;
                double gammaM1 = BelveZa.Steel.Library.Enums.DesignCode.EuroCodeDKNA.GammaM1;
                double gammaMFi = BelveZa.Steel.Library.Enums.DesignCode.EuroCodeDKNA.GammaMFi;

                return (gammaM0, gammaM1, gammaMFi);
            }

            /// <summary>
            /// Same three GammaValues lookups as EuroCode, run against the DKNA table, so First
            /// throws here too if that table lacks glued laminated timber, LVL or solid timber.
            /// </summary>
            internal override (double GammaGlulam, double GammaLT, double GammaSaw, double GammaMFi) GetTimberPartialFactors()
            {
                double gammaGlulam = BelveZa.Timber.Library.Enums.DesignCode.EuroCodeDKNA.GammaValues.First(item => item.Item1 == BelveZa.Timber.Library.Enums.MaterialType.GluedLaminatedTimber).Item2;
                double gammaLT = BelveZa.Timber.Library.Enums.DesignCode.EuroCodeDKNA.GammaValues.First(item => item.Item1 == BelveZa.Timber.Library.Enums.MaterialType.LVL).Item2;
                double gammaSaw = BelveZa.Timber.Library.Enums.DesignCode.EuroCodeDKNA.GammaValues.First(item => item.Item1 == BelveZa.Timber.Library.Enums.MaterialType.SolidTimber).Item2;
                double gammaMFi = BelveZa.Timber.Library.Enums.DesignCode.EuroCodeDKNA.GammaMFi;

                return (gammaGlulam, gammaLT, gammaSaw, gammaMFi);
            }

            internal override (double GammaC,
                               double GammaS,
                               double GammaCAcc,
                               double GammaCFi,
                               double GammaSFi,
                               double GammaCE,
                               double GammaCEFi,
                               double GammaCTension) GetConcretePartialFactors()
            {
                double gammaC = BelveZa.Concrete.Library.Enums.DesignCode.EuroCodeDKNA.GammaC;
                double gammaS = BelveZa.Concrete.Library.Enums.DesignCode.EuroCodeDKNA.GammaS;
                double gammaCAcc = BelveZa.Concrete.Library.Enums.DesignCode.EuroCodeDKNA.GammaCAcc;
                double gammaCFi = BelveZa.Concrete.Library.Enums.DesignCode.EuroCodeDKNA.GammaCFi;
                double gammaSFi = BelveZa.Concrete.Library.Enums.DesignCode.EuroCodeDKNA.GammaSFi;
                double gammaCE = BelveZa.Concrete.Library.Enums.DesignCode.EuroCodeDKNA.GammaCE;
                double gammaCEFi = BelveZa.Concrete.Library.Enums.DesignCode.EuroCodeDKNA.GammaCEFi;
                double gammaCTension = BelveZa.Concrete.Library.Enums.DesignCode.EuroCodeDKNA.GammaCTension;

                return (gammaC, gammaS, gammaCAcc, gammaCFi, gammaSFi, gammaCE, gammaCEFi, (gammaCTension));
            }
            #endregion
        }
        /// <summary>
        /// Variant used for the region "SE", reading every factor from the EuroCodeSSNA entries of
        /// the BelveZa libraries.
        /// </summary>
        private class EuroCodeSSNA : DesignCode
        {
            #region Properties
            public override string SteelDesignCodeDescription { get; } = "SS/EN 1993";
            public override string TimberDesignCodeDescription { get; } = "SS/EN 1995";
            public override string ConcreteDesignCodeDescription { get; } = "SS/EN 1992";

            /// <summary>
            /// Id 2 and the name "Eurocode SSNA" are the keys used by FromValue and FromName.
            /// </summary>
            internal EuroCodeSSNA(int id) : base(id, "Eurocode SSNA") { }
            #endregion

            #region Methods
            internal override (double GammaM0, double GammaM1, double GammaMFi) GetSteelPartialFactors()
            {
                double gammaM0 = BelveZa.Steel.Library.Enums.DesignCode.EuroCodeSSNA.GammaM0;
                double gammaM1 = BelveZa.Steel.Library.Enums.DesignCode.EuroCodeSSNA.GammaM1;
                double gammaMFi = BelveZa.Steel.Library.Enums.DesignCode.EuroCodeSSNA.GammaMFi;

                return (gammaM0, gammaM1, gammaMFi);
            }

            /// <summary>
            /// Same lookups as the other two variants, run against the SSNA table; the tuple order
            /// glulam, LT, saw, fire must stay aligned with the abstract declaration.
            /// </summary>
            internal override (double GammaGlulam, double GammaLT, double GammaSaw, double GammaMFi) GetTimberPartialFactors()
            {
                double gammaGlulam = BelveZa.Timber.Library.Enums.DesignCode.EuroCodeSSNA.GammaValues.First(item => item.Item1 == BelveZa.Timber.Library.Enums.MaterialType.GluedLaminatedTimber).Item2;
                double gammaLT = BelveZa.Timber.Library.Enums.DesignCode.EuroCodeSSNA.GammaValues.First(item => item.Item1 == BelveZa.Timber.Library.Enums.MaterialType.LVL).Item2;
                double gammaSaw = BelveZa.Timber.Library.Enums.DesignCode.EuroCodeSSNA.GammaValues.First(item => item.Item1 == BelveZa.Timber.Library.Enums.MaterialType.SolidTimber).Item2;
                double gammaMFi = BelveZa.Timber.Library.Enums.DesignCode.EuroCodeSSNA.GammaMFi;

                return (gammaGlulam, gammaLT, gammaSaw, gammaMFi);
            }

            internal override (double GammaC,
                               double GammaS,
                               double GammaCAcc,
                               double GammaCFi,
                               double GammaSFi,
                               double GammaCE,
                               double GammaCEFi,
                               double GammaCTension) GetConcretePartialFactors()
            {
                double gammaC = BelveZa.Concrete.Library.Enums.DesignCode.EuroCodeSSNA.GammaC;
                double gammaS = BelveZa.Concrete.Library.Enums.DesignCode.EuroCodeSSNA.GammaS;
                double gammaCAcc = BelveZa.Concrete.Library.Enums.DesignCode.EuroCodeSSNA.GammaCAcc;
                double gammaCFi = BelveZa.Concrete.Library.Enums.DesignCode.EuroCodeSSNA.GammaCFi;
                double gammaSFi = BelveZa.Concrete.Library.Enums.DesignCode.EuroCodeSSNA.GammaSFi;
                double gammaCE = BelveZa.Concrete.Library.Enums.DesignCode.EuroCodeSSNA.GammaCE;
                double gammaCEFi = BelveZa.Concrete.Library.Enums.DesignCode.EuroCodeSSNA.GammaCEFi;
                double gammaCTension = BelveZa.Concrete.Library.Enums.DesignCode.EuroCodeSSNA.GammaCTension;

                return (gammaC, gammaS, gammaCAcc, gammaCFi, gammaSFi, gammaCE, gammaCEFi, (gammaCTension));
            }
            #endregion
        }
        #endregion

        #region Static methods
        /// <summary>
        /// Also reads DefaultDesignCode because it is public static; Distinct drops it, so each
        /// code appears once.
        /// </summary>
        internal static IEnumerable<DesignCode> GetAll() => Enumeration.GetAll<DesignCode>().Distinct();

        /// <summary>
        /// Runs once, while the static fields are initialised, so the choice reflects the region
        /// when DesignCode is first used; changing the culture later does not update
        /// DefaultDesignCode unless code reassigns it.
        /// </summary>
        private static DesignCode GetDefaultDesignCode()
        {
            // Example: a region of "DK" yields EurocodeDKNA, "SE" yields EurocodeSSNA, and any
            // other code such as "DE" or "US" falls back to Eurocode.
            return RegionInfo.CurrentRegion.TwoLetterISORegionName switch
            {
                "DK" => EurocodeDKNA, "SE" => EurocodeSSNA, _ => Eurocode
            };
        }
        #endregion

        /// <summary>
        /// Static fields initialise in textual order, so these three must stay above
        /// DefaultDesignCode; if it moved above them, GetDefaultDesignCode would return null.
        /// </summary>
        public static readonly DesignCode Eurocode = new EuroCode(0);
        public static readonly DesignCode EurocodeDKNA = new EuroCodeDKNA(1);
        public static readonly DesignCode EurocodeSSNA = new EuroCodeSSNA(2);
        /// <summary>
        /// Not readonly, so code can swap the default at run time.
        /// </summary>
        public static DesignCode DefaultDesignCode = GetDefaultDesignCode();

        #region Methods
        /// <summary>
        /// Each variant returns a fixed label per material, for example "DS/EN 1993" for steel
        /// under EurocodeDKNA and "EN 1993" under Eurocode.
        /// </summary>
        public abstract string SteelDesignCodeDescription { get; }
        public abstract string TimberDesignCodeDescription { get; }
        public abstract string ConcreteDesignCodeDescription { get; }

        /// <summary>
        /// Internal abstract members can only be overridden inside this assembly, so types in other
        /// assemblies cannot derive from DesignCode.
        /// </summary>
        internal abstract (double GammaM0, double GammaM1, double GammaMFi) GetSteelPartialFactors();

        /// <summary>
        /// Timber factors come back as glulam, LT, saw and fire; in every variant LT is taken from
        /// the LVL entry and saw from the solid timber entry.
        /// </summary>
        internal abstract (double GammaGlulam, double GammaLT, double GammaSaw, double GammaMFi) GetTimberPartialFactors();

        /// <summary>
        /// Eight values in the same order in every override, so adding a factor means changing this
        /// signature and all three overrides together.
        /// </summary>
        internal abstract (double GammaC,
                           double GammaS,
                           double GammaCAcc,
                           double GammaCFi,
                           double GammaSFi,
                           double GammaCE,
                           double GammaCEFi,
                           double GammaCTension) GetConcretePartialFactors();

        /// <summary>
        /// Protected, so instances come only from derived classes such as the three nested
        /// variants.
        /// </summary>
        protected DesignCode(int id, string name) : base(id, name) { }
        #endregion
    }
}

/*
 * Defines a closed set of four design code variants, each exposing its partial safety factors,
 * alpha coefficients and reinforcement standard, and acting as a factory for the clause
 * calculation objects used in shear, torsion, crack width, fire, spacing and minimum-reinforcement
 * checks. EuroCodeType holds the base values and constructs the base calculation classes.
 * EuroCodeDKNAType, EuroCodeSSNAType and EuroCodeNONAType derive from it and override only some
 * factors and factories, so anything they leave alone falls back to the base. Callers work only
 * against the abstract return types, so swapping the DesignCode instance changes which clause
 * implementation runs without touching the calling code.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithoutStirrups;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_3_CrackControl;
using BelveZa.Concrete.Library.EN1992_1_1.Section8_2_SpacingOfBars;
using BelveZa.Concrete.Library.EN1992_1_1.Section9_MinimumReinforcement;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexA_Temperature;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion.WithoutStirrups;
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Concrete.Library.EN1992_1_2.Section3_2_2_Concrete;
using BelveZa.Concrete.Library.EN1992_1_2.Section3_2_3_ReinforcingSteel;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Material;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Concrete.Library.NationalAnnex.DKNA.EN1992_1_2;
using BelveZa.Concrete.Library.NationalAnnex.DKNA.EN1992_1_2.AnnexA_Temperature;
using BelveZa.Concrete.Library.NationalAnnex.DKNA.EN1992_1_2.Section3_2_3_ReinforcingSteel;
using BelveZa.Concrete.Library.NationalAnnex.DKNA.Section6_2_Shear;
using BelveZa.Concrete.Library.NationalAnnex.DKNA.Section6_3_Torsion;
using BelveZa.Concrete.Library.NationalAnnex.DKNA.Section7_3_CrackControl;
using BelveZa.Concrete.Library.NationalAnnex.DKNA.Section9_MinimumReinforcement;
using BelveZa.Concrete.Library.NationalAnnex.NONA.EN1992_1_2.Section3_2_2_Concrete;
using BelveZa.Concrete.Library.NationalAnnex.NONA.Section6_2_Shear;
using BelveZa.Concrete.Library.NationalAnnex.NONA.Section7_3_CrackControl;
using BelveZa.Concrete.Library.NationalAnnex.NONA.Section8_2_SpacingOfBars;
using BelveZa.Concrete.Library.NationalAnnex.NONA.Section9_MinimumReinforcement;
using BelveZa.Concrete.Library.NationalAnnex.SSNA.Section9_MinimumReinforcement;
using BelveZa.Concrete.Library.Services.ConcreteSectionChecker;
using System.Text.Json.Serialization;

namespace BelveZa.Concrete.Library.Enums
{
    /// <summary>
    /// JSON serialization is delegated to EnumerationConverter&lt;DesignCode&gt;. Because every
    /// concrete subclass is private, the four static fields further down are the only DesignCode
    /// instances that can exist.
    /// </summary>
    [JsonConverter(typeof(EnumerationConverter<DesignCode>))]
    public abstract class DesignCode : Enumeration
    {
        /// <summary>
        /// Partial safety factors, read by name wherever a check needs them. Each variant supplies
        /// a value, either its own or the one inherited from EuroCodeType. For example, GammaS is
        /// 1.15 in the base but resolves to 1.2 for the DKNA instance.
        /// </summary>
        public abstract double GammaS { get; }
        public abstract double GammaC { get; }
        public abstract double GammaCE { get; }
        public abstract double GammaCTension { get; }
        public abstract double GammaSAcc { get; }
        public abstract double GammaCAcc { get; }
        public abstract double GammaCFi { get; }
        public abstract double GammaCEFi { get; }
        public abstract double GammaSFi { get; }
        public abstract double GammaCTensionFi { get; }
        /// <summary>
        /// AlphaCC and AlphaCT are 1 in the base and 0.85 for NONA. The alphaCC parameter of the
        /// Eq6_2a, Eq6_2b and Eq6_9 factories below takes a coefficient from the caller rather than
        /// reading this property.
        /// </summary>
        public abstract double AlphaCC { get; }
        public abstract double AlphaCT { get; }
        /// <summary>
        /// Reinforcement standard tied to the code variant. It is EN10080 for every variant except
        /// NONA, which overrides it to NS3576.
        /// </summary>
        public abstract ReinforcementStandard ReinforcementStandard { get; }

        /// <summary>
        /// Factory for the shear-resistance object of equation 6.2a. Every overload forwards its
        /// arguments unchanged to a constructor, so the instance that receives the call decides
        /// which class does the computation.
        /// </summary>
        internal abstract Eq6_2a_VRdc GetEq6_2a_VRdc(ConcreteMaterial material, double gammaC, double Asl, double bw, double d, double NEd, double Ac, double alphaCC);
        /// <summary>
        /// Same forwarding pattern as GetEq6_2a_VRdc. DKNA and NONA return their own subclasses of
        /// Eq6_2b_VRdcMin.
        /// </summary>
        internal abstract Eq6_2b_VRdcMin GetEq6_2b_VRdcMin(double fck, double gammaC, double bw, double d, double NEd, double Ac, double alphaCC);
        /// <summary>
        /// Only DKNA overrides this factory. The base, SSNA and NONA all build the plain
        /// Eq6_9_VRdMax.
        /// </summary>
        internal abstract Eq6_9_VRdMax GetEq6_9_VRdMax(double fck, double gammaC, double CotTheta, double bw, double z, double sigmaCp, double alphaCC);
        /// <summary>
        /// The base, DKNA and NONA each return a different Section7_3_4 class. SSNA inherits the
        /// base one.
        /// </summary>
        internal abstract Section7_3_4 GetSection7_3_4_CrackWidths(BeamSection beamSection, SLSSettings slsSettings);
        internal abstract AnnexA GetAnnexA(IConcreteSection concreteSection, FireSettings fireSettings);
        internal abstract Section3_2_3 GetSection3_2_3();
        internal abstract Table3_1_ConcreteFireParameters GetSection3_2_2_ConcreteFireParameters();

        /// <summary>
        /// The GammaS and GammaC parameters are supplied by the caller and are passed through as
        /// given rather than read from this instance's properties.
        /// </summary>
        internal abstract Section9_2_1_LongitudinalReinforcement GetMinimumLongitudinalReinforcement_Beams(
            BeamSection beamSection, MomentValueType momentValueType, double GammaS, double GammaC);
        internal abstract Section9_2_2_ShearReinforcement GetMinimumShearReinforcement(BeamSection beamSection);
        internal abstract Section9_5_2_LongitudinalReinforcement GetMinimumLongitudinalReinforcement_Columns(BeamSection beamSection, double GammaS);
        internal abstract Section9_6_2_VerticalLongitudinalReinforcement GetMinimumVerticalLongitudinalReinforcement_Wall(BeamSection beamSection);
        internal abstract Section9_5_3_ShearReinforcement GetSection9_5_3_ShearReinforcement(IConcreteSection concreteSection);
        internal abstract Section8_2 GetSection8_2(IConcreteSection concreteSection, ConcreteSectionType sectionType);
        /// <summary>
        /// Returns a plain number instead of a calculation object, so variants differ only in which
        /// static helper they call.
        /// </summary>
        internal abstract double GetMinSpacingBetweenLayers(double dg, double nominelDiameter);
        internal abstract Section6_2_2_WithoutStirrups_YAxis GetSection6_2_2_WithoutStirrups_YAxis(
            BeamSection beamSection, IConcreteDesignFactors designFactors, DesignSettings designSettings);
        internal abstract Section6_2_2_WithoutStirrups_ZAxis GetSection6_2_2_WithoutStirrups_ZAxis(
            BeamSection beamSection, IConcreteDesignFactors designFactors, DesignSettings designSettings);
        internal abstract Section6_3_TorsionStirrups GetSection6_3_TorsionStirrups(BeamSection beamSection, IConcreteDesignFactors designFactors);
        internal abstract Section6_2_2_WithoutStirrups_YAxis_Fire GetSection6_2_2_WithoutStirrups_YAxis_Fire(
            BeamSection beamSection, FireSettings fireSettings, DesignSettings designSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers);
        internal abstract Section6_2_2_WithoutStirrups_ZAxis_Fire GetSection6_2_2_WithoutStirrups_ZAxis_Fire(BeamSection beamSection,
            FireSettings fireSettings, DesignSettings designSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers);
        /// <summary>
        /// Returns warning strings for a batch of sections. Only NONA yields anything. Every other
        /// variant returns an empty list.
        /// </summary>
        internal abstract List<string> GetCotThetaWarnings(List<BeamSection> beamSections);

        /// <summary>
        /// Protected so that only the nested variants can construct instances. The id and name go
        /// to the Enumeration base.
        /// </summary>
        protected DesignCode(int id, string name) : base(id, name) { }
        /// <summary>
        /// The four instances, with ids 1 to 4, are created once during static initialization and
        /// shared. The variants hold no mutable state of their own.
        /// </summary>
        public static readonly DesignCode EuroCode = new EuroCodeType(id: 1, name: "Eurocode");
        public static readonly DesignCode EuroCodeDKNA = new EuroCodeDKNAType(id: 2, name: "Eurocode DKNA");
        public static readonly DesignCode EuroCodeSSNA = new EuroCodeSSNAType(id: 3, name: "Eurocode SSNA");
        public static readonly DesignCode EuroCodeNONA = new EuroCodeNONAType(id: 4, name: "Eurocode NONA");

        /// <summary>
        /// Base implementation and parent of the other three variants. Each of its factories
        /// constructs the base class for its clause, and its property initializers define every
        /// factor a subclass does not override.
        /// </summary>
        private class EuroCodeType : DesignCode
        {
            /// <summary>
            /// Base factor values: 1.15 and 1.5 for steel and concrete, 1.2 for GammaCE and
            /// GammaCAcc, and 1 for the accidental steel factor and all four fire factors.
            /// </summary>
            public override double GammaS { get; } = 1.15;
            public override double GammaC { get; } = 1.5;
            public override double GammaCTension { get; } = 1.5;
            public override double GammaCE { get; } = 1.2;
            public override double GammaCAcc { get; } = 1.2;
            public override double GammaSAcc { get; } = 1;
            public override double GammaCFi { get; } = 1;
            public override double GammaCEFi { get; } = 1;
            public override double GammaSFi { get; } = 1;
            public override double GammaCTensionFi { get; } = 1;
            public override double AlphaCC { get; } = 1;
            public override double AlphaCT { get; } = 1;
            public override ReinforcementStandard ReinforcementStandard { get; } = ReinforcementStandard.EN10080;
            public EuroCodeType(int id, string name) : base(id, name) { }

            /// <summary>
            /// An empty collection expression here produces a new empty List&lt;string&gt; on each
            /// call, so callers can append to it without affecting later calls.
            /// </summary>
            internal override List<string> GetCotThetaWarnings(List<BeamSection> beamSections)
            {
                return [];
            }

            internal override Eq6_2a_VRdc GetEq6_2a_VRdc(ConcreteMaterial material, double gammaC, double Asl, double bw, double d, double NEd, double Ac, double alphaCC)
            {
                return new Eq6_2a_VRdc(material, gammaC, Asl, bw, d, NEd, Ac, alphaCC);
            }

            internal override Eq6_2b_VRdcMin GetEq6_2b_VRdcMin(double fck, double gammaC, double bw, double d, double NEd, double Ac, double alphaCC)
            {
                return new Eq6_2b_VRdcMin(fck, gammaC, bw, d, NEd, Ac, alphaCC);
            }

            internal override Eq6_9_VRdMax GetEq6_9_VRdMax(double fck, double gammaC, double CotTheta, double bw, double z, double sigmaCp, double alphaCC)
            {
                return new Eq6_9_VRdMax(fck, gammaC, CotTheta, bw, z, sigmaCp, alphaCC);
            }

            internal override Section7_3_4 GetSection7_3_4_CrackWidths(BeamSection beamSection, SLSSettings slsSettings)
            {
                return new Section7_3_4(beamSection, slsSettings);
            }

            internal override AnnexA GetAnnexA(IConcreteSection concreteSection, FireSettings fireSettings)
            {
                return new AnnexA_DKNA(concreteSection, fireSettings);
            }

            internal override Section3_2_3 GetSection3_2_3()
            {
                return new Section3_2_3();
            }

            internal override Table3_1_ConcreteFireParameters GetSection3_2_2_ConcreteFireParameters()
            {
                return new Table3_1_ConcreteFireParameters();
            }

            internal override Section9_2_1_LongitudinalReinforcement GetMinimumLongitudinalReinforcement_Beams(BeamSection beamSection,
                MomentValueType momentValueType, double GammaS, double GammaC)
            {
                return new Section9_2_1_LongitudinalReinforcement(beamSection, momentValueType, GammaS, GammaC);
            }

            internal override Section9_2_2_ShearReinforcement GetMinimumShearReinforcement(BeamSection beamSection)
            {
                // Only the concrete section and the MyEd value type are passed on, not the whole
                // BeamSection. The NONA and DKNA overrides follow the same argument shape.
                return new Section9_2_2_ShearReinforcement(beamSection.ConcreteSection, beamSection.SectionalForce.MyEdValueType);
            }

            internal override Section9_5_2_LongitudinalReinforcement GetMinimumLongitudinalReinforcement_Columns(BeamSection beamSection, double GammaS)
            {
                return new Section9_5_2_LongitudinalReinforcement(beamSection, GammaS);
            }

            internal override Section9_6_2_VerticalLongitudinalReinforcement GetMinimumVerticalLongitudinalReinforcement_Wall(BeamSection beamSection)
            {
                return new Section9_6_2_VerticalLongitudinalReinforcement(beamSection);
            }

            internal override Section9_5_3_ShearReinforcement GetSection9_5_3_ShearReinforcement(IConcreteSection concreteSection)
            {
                return new Section9_5_3_ShearReinforcement(concreteSection);
            }

            internal override Section8_2 GetSection8_2(IConcreteSection concreteSection, ConcreteSectionType sectionType)
            {
                return new Section8_2(concreteSection, sectionType);
            }

            /// <summary>
            /// Delegates to the static Section8_2.GetMinSpacing, passing both arguments straight
            /// through. NONA replaces this with its own helper.
            /// </summary>
            internal override double GetMinSpacingBetweenLayers(double dg, double nominelDiameter)
            {
                return Section8_2.GetMinSpacing(dg, nominelDiameter);
            }

            /// <summary>
            /// The shear checks without stirrups are built separately for the Y and Z axes. DKNA
            /// overrides both; NONA and SSNA keep these base versions.
            /// </summary>
            internal override Section6_2_2_WithoutStirrups_YAxis GetSection6_2_2_WithoutStirrups_YAxis(BeamSection beamSection, IConcreteDesignFactors designFactors, DesignSettings designSettings)
            {
                return new Section6_2_2_WithoutStirrups_YAxis(beamSection, designFactors, designSettings);
            }

            internal override Section6_2_2_WithoutStirrups_ZAxis GetSection6_2_2_WithoutStirrups_ZAxis(
                BeamSection beamSection, IConcreteDesignFactors designFactors, DesignSettings designSettings)
            {
                return new Section6_2_2_WithoutStirrups_ZAxis(beamSection, designFactors, designSettings);
            }

            internal override Section6_3_TorsionStirrups GetSection6_3_TorsionStirrups(
                BeamSection beamSection, IConcreteDesignFactors designFactors)
            {
                return new Section6_3_TorsionStirrups(beamSection, designFactors);
            }

            /// <summary>
            /// Fire variants of the axis shear checks also receive the
            /// ReducedConcreteSectionHelpers instance from the caller, so the reduced-section data
            /// is shared rather than rebuilt inside the factory.
            /// </summary>
            internal override Section6_2_2_WithoutStirrups_YAxis_Fire GetSection6_2_2_WithoutStirrups_YAxis_Fire(BeamSection beamSection,
                FireSettings fireSettings, DesignSettings designSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers)
            {
                return new Section6_2_2_WithoutStirrups_YAxis_Fire(beamSection, fireSettings, designSettings, reducedConcreteSectionHelpers);
            }

            internal override Section6_2_2_WithoutStirrups_ZAxis_Fire GetSection6_2_2_WithoutStirrups_ZAxis_Fire(
                BeamSection beamSection, FireSettings fireSettings, DesignSettings designSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers)
            {
                return new Section6_2_2_WithoutStirrups_ZAxis_Fire(beamSection, fireSettings, designSettings, reducedConcreteSectionHelpers);
            }
        }

        /// <summary>
        /// DKNA overrides GammaS to 1.2, GammaC to 1.45, GammaCE to 1.4, GammaCTension to 1.7 and
        /// GammaCAcc to 1. It inherits GammaSAcc, the fire factors, AlphaCC, AlphaCT and EN10080
        /// from the base.
        /// </summary>
        private class EuroCodeDKNAType : EuroCodeType
        {
            public override double GammaS { get; } = 1.2;
            public override double GammaC { get; } = 1.45;
            public override double GammaCE { get; } = 1.4;
            public override double GammaCTension { get; } = 1.7;
            public override double GammaCAcc { get; } = 1;

            public EuroCodeDKNAType(int id, string name) : base(id, name)
            {

            }

            /// <summary>
            /// DKNA swaps in its own classes for Eq6_2b, Eq6_9, crack widths, Annex A, section
            /// 3.2.3, section 9.2.2, axis shear, torsion and fire axis shear. Eq6_2a, the section
            /// 9.2.1, 9.5.2, 9.5.3 and 9.6.2 checks, section 8.2 spacing, Table 3.1 and the cot
            /// theta warnings come from the base.
            /// </summary>
            internal override Eq6_2b_VRdcMin GetEq6_2b_VRdcMin(double fck, double gammaC, double bw, double d, double NEd, double Ac, double alphaCC)
            {
                return new Eq6_2b_VRdcMin_DKNA(fck, gammaC, bw, d, NEd, Ac, alphaCC);
            }

            internal override Eq6_9_VRdMax GetEq6_9_VRdMax(double fck, double gammaC, double CotTheta, double bw, double z, double sigmaCp, double alphaCC)
            {
                return new Eq6_9_VRdMax_DKNA(fck, gammaC, CotTheta, bw, z, sigmaCp, alphaCC);
            }

            internal override Section7_3_4 GetSection7_3_4_CrackWidths(BeamSection beamSection, SLSSettings slsSettings)
            {
                return new Section7_3_4_DKNA(beamSection, slsSettings);
            }

            internal override AnnexA GetAnnexA(IConcreteSection concreteSection, FireSettings fireSettings)
            {
                return new AnnexA_DKNA(concreteSection, fireSettings);
            }

            internal override Section3_2_3 GetSection3_2_3()
            {
                return new Section3_2_3_DKNA();
            }

            internal override Section9_2_2_ShearReinforcement GetMinimumShearReinforcement(BeamSection beamSection)
            {
                return new Section9_2_2_ShearReinforcement_DKNA(beamSection.ConcreteSection, beamSection.SectionalForce.MyEdValueType);
            }

            internal override Section6_2_2_WithoutStirrups_YAxis GetSection6_2_2_WithoutStirrups_YAxis(BeamSection beamSection, IConcreteDesignFactors designFactors, DesignSettings designSettings)
            {
                return new Section6_2_2_WithoutStirrups_YAxis_DKNA(beamSection, designFactors, designSettings);
            }

            internal override Section6_2_2_WithoutStirrups_ZAxis GetSection6_2_2_WithoutStirrups_ZAxis(
                BeamSection beamSection, IConcreteDesignFactors designFactors, DesignSettings designSettings)
            {
                return new Section6_2_2_WithoutStirrups_ZAxis_DKNA(beamSection, designFactors, designSettings);
            }

            internal override Section6_3_TorsionStirrups GetSection6_3_TorsionStirrups(BeamSection beamSection, IConcreteDesignFactors designFactors)
            {
                return new Section6_3_TorsionStirrups_DKNA(beamSection, designFactors);
            }

            internal override Section6_2_2_WithoutStirrups_YAxis_Fire GetSection6_2_2_WithoutStirrups_YAxis_Fire(
                BeamSection beamSection, FireSettings fireSettings, DesignSettings designSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers)
            {
                return new Section6_2_2_WithoutStirrups_YAxis_Fire_DKNA(beamSection, fireSettings, designSettings, reducedConcreteSectionHelpers);
            }

            internal override Section6_2_2_WithoutStirrups_ZAxis_Fire GetSection6_2_2_WithoutStirrups_ZAxis_Fire(
                BeamSection beamSection, FireSettings fireSettings, DesignSettings designSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers)
            {
                return new Section6_2_2_WithoutStirrups_ZAxis_Fire_DKNA(beamSection, fireSettings, designSettings, reducedConcreteSectionHelpers);
            }
        }

        /// <summary>
        /// SSNA keeps every base factor and every other factory. It overrides only the minimum
        /// longitudinal reinforcement for beams and columns and the vertical reinforcement for
        /// walls.
        /// </summary>
        private class EuroCodeSSNAType : EuroCodeType
        {
            public EuroCodeSSNAType(int id, string name) : base(id, name)
            {

            }

            /// <summary>
            /// The GammaS and GammaC arguments are forwarded unchanged, so the factors applied are
            /// those the caller chose, even though SSNA inherits the base values.
            /// </summary>
            internal override Section9_2_1_LongitudinalReinforcement GetMinimumLongitudinalReinforcement_Beams(BeamSection beamSection, MomentValueType momentValueType, double GammaS, double GammaC)
            {
                return new Section9_2_1_LongitudinalReinforcement_SSNA(beamSection, momentValueType, GammaS, GammaC);
            }

            internal override Section9_5_2_LongitudinalReinforcement GetMinimumLongitudinalReinforcement_Columns(BeamSection beamSection, double GammaS)
            {
                return new Section9_5_2_LongitudinalReinforcement_SSNA(beamSection, GammaS);
            }

            internal override Section9_6_2_VerticalLongitudinalReinforcement GetMinimumVerticalLongitudinalReinforcement_Wall(BeamSection beamSection)
            {
                return new Section9_6_2_VerticalLongitudinalReinforcement_SSNA(beamSection);
            }
        }

        /// <summary>
        /// NONA keeps the base gamma factors but lowers AlphaCC and AlphaCT to 0.85 and uses
        /// NS3576. Its factories replace the base versions for Eq6_2a and Eq6_2b, crack widths, the
        /// section 9.2.2, 9.5.2 and 9.5.3 checks, section 8.2 spacing, layer spacing, Table 3.1 and
        /// the cot theta warnings.
        /// </summary>
        private class EuroCodeNONAType : EuroCodeType
        {
            public override double AlphaCC { get; } = 0.85;
            public override double AlphaCT { get; } = 0.85;
            public override ReinforcementStandard ReinforcementStandard { get; } = ReinforcementStandard.NS3576;

            public EuroCodeNONAType(int id, string name) : base(id, name)
            {

            }

            /// <summary>
            /// Flags a section when its axial stress NEd/Ac is at least fctk005 and its CotTheta
            /// exceeds 1.25. For example, NEd = 300000 and Ac = 100000 give 3.0; with fctk005 = 2.0
            /// and CotTheta = 2.5, that section is flagged. An empty input list yields an empty
            /// result.
            /// </summary>
            internal override List<string> GetCotThetaWarnings(List<BeamSection> beamSections)
            {
                List<string> warnings = [];
                // Double division is used, so Ac = 0 gives an infinite ratio when NEd is positive,
                // which is then flagged. If NEd is also 0 the ratio is NaN, every comparison with
                // NaN is false, and the section passes.
                var failedCotTheta = beamSections.Where(item => item.SectionalForce.NEd / item.ConcreteSection.Ac >= item.ConcreteSection.Material.fctk005 && item.CotTheta > 1.25).ToList();
                // All failing sections collapse into at most one warning. The returned list
                // therefore has zero or one entries regardless of how many sections fail.
                if (failedCotTheta.Count > 0)
                {
                    // The message reports the largest CotTheta among the failing sections only. A
                    // section with a higher CotTheta that failed only the stress test is not
                    // included.
                    var maxCotTheta = failedCotTheta.Max(item => item.CotTheta);
                    // The N2 format gives two decimals with culture-dependent group and decimal
                    // separators, so a CotTheta of 2.5 prints as 2.50.
                    warnings.Add($"Not OK - Cot(θ) is outside limit acc. NS-EN 1992-1-1 NA.6.2.3(2) for σt ≥ fctk,0.05 Cot(θ) = {maxCotTheta:N2} > 1.25");
                }
                return warnings;
            }

            internal override Eq6_2a_VRdc GetEq6_2a_VRdc(ConcreteMaterial material, double gammaC, double Asl, double bw, double d, double NEd, double Ac, double alphaCC)
            {
                return new Eq6_2a_VRdc_NONA(material, gammaC, Asl, bw, d, NEd, Ac, alphaCC);
            }

            internal override Eq6_2b_VRdcMin GetEq6_2b_VRdcMin(double fck, double gammaC, double bw, double d, double NEd, double Ac, double alphaCC)
            {
                return new Eq6_2b_VRdcMin_NONA(fck, gammaC, bw, d, NEd, Ac, alphaCC);
            }

            internal override Section7_3_4 GetSection7_3_4_CrackWidths(BeamSection beamSection, SLSSettings slsSettings)
            {
                return new Section7_3_4_NONA(beamSection, slsSettings);
            }

            internal override Section9_2_2_ShearReinforcement GetMinimumShearReinforcement(BeamSection beamSection)
            {
                return new Section9_2_2_ShearReinforcement_NONA(beamSection.ConcreteSection, beamSection.SectionalForce.MyEdValueType);
            }

            internal override Section9_5_2_LongitudinalReinforcement GetMinimumLongitudinalReinforcement_Columns(BeamSection beamSection, double GammaS)
            {
                return new Section9_5_2_LongitudinalReinforcement_NONA(beamSection, GammaS);
            }

            internal override Section9_5_3_ShearReinforcement GetSection9_5_3_ShearReinforcement(IConcreteSection concreteSection)
            {
                return new Section9_5_3_ShearReinforcement_NONA(concreteSection);
            }

            internal override Section8_2 GetSection8_2(IConcreteSection concreteSection, ConcreteSectionType sectionType)
            {
                return new Section8_2_NONA(concreteSection, sectionType);
            }

            internal override double GetMinSpacingBetweenLayers(double dg, double nominelDiameter)
            {
                // Always passes ConcreteSectionType.Beam to the NONA helper, because this method
                // receives no section type, unlike GetSection8_2 above.
                return Section8_2_NONA.GetMinSpacingBetweenLayers_NONA(dg, nominelDiameter, ConcreteSectionType.Beam);
            }

            /// <summary>
            /// NONA replaces the concrete fire parameter table with its own Table3_1 subclass. The
            /// base, DKNA and SSNA all share the base table.
            /// </summary>
            internal override Table3_1_ConcreteFireParameters GetSection3_2_2_ConcreteFireParameters()
            {
                return new Table3_1_ConcreteFireParameters_NONA();
            }
        }

    }
}

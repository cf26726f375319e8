/*
 * Computes the fire-situation equivalent bow imperfection e0 of a member about its strong or weak
 * axis, plus a simple global buckling utilization. The two static factories differ only in the
 * axis flag. The constructor stores the inputs and runs Calculate. It then sets Utilization to 0
 * when AlphaCr exceeds 10; otherwise it builds SimpleGlobalBucklingUtilization from Chi, GammaM,
 * kMod and AlphaUltk. Calculate takes a reduced section from the supplied reduced-section
 * calculator and forms NRk and MRk from its 20-suffixed strengths. It gets chi and slenderness
 * from AyrtonPerry and evaluates e0 from them.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_4_Compression;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling;
using BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Compression;
using BelveZa.Timber.Library.Extensions;
using BelveZa.Timber.Library.Models;
using System;
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Enums;
using GarveZa.Library.Units;
using GarveZa.Library;

namespace BelveZa.Timber.Library.GlobalStability.Imperfections.EquivalentImperfections
{
    public class FireImperfection_e0 : Imperfection_e0
    {
        public static FireImperfection_e0 GetStrongAxisCalculator(BeamSection beamSection, BeamParameters beamParameters,
            TimberMaterial material, double alhapa_cr, double gamma, Section4_2_2Base reducedTimberSectionCalculator)
        {
            return new FireImperfection_e0(beamSection, beamParameters, material, alhapa_cr, gamma,reducedTimberSectionCalculator, true);
        }

        public static FireImperfection_e0 GetWeakAxisCalculator(BeamSection beamSection, BeamParameters beamParameters,
            TimberMaterial material, double alhapa_cr, double gamma, Section4_2_2Base reducedTimberSectionCalculator)
        {
            return new FireImperfection_e0(beamSection, beamParameters, material, alhapa_cr, gamma, reducedTimberSectionCalculator, false);
        }
        /// <summary>
        /// kMod is fixed at 1. It scales the compression utilization in getAlphaUltk and enters the
        /// e0 formula through Math.Min(1, kMod).
        /// </summary>
        public double kMod { get; } = 1;
        /// <summary>
        /// Leaves every result at its default and runs no calculation.
        /// </summary>
        public FireImperfection_e0() { }
        internal FireImperfection_e0(BeamSection beamSection, BeamParameters beamParameters, TimberMaterial material, double alhapa_cr, double gammaM , Section4_2_2Base reducedTimberSectionCalculator, bool isStrongAxis = true)
        {
            BeamSection = beamSection;
            Material = material;
            AlphaCr = alhapa_cr;
            ReducedTimberSectionCalculator = reducedTimberSectionCalculator;
            GammaM = gammaM;
            BeamParameters = beamParameters;
            IsStrongAxis = isStrongAxis;
            Calculate();

            // Above 10, Calculate leaves Lambda null and computes no Chi or AlphaUltk, so the
            // utilization is reported as 0 instead of being built without them.
            if (AlphaCr > 10)
            {
                Utilization = 0;
                
            }
            else
            {
                SimpleGlobalBucklingUtilization = new SimpleGlobalBucklingUtilization(Chi,
                    GammaM, kMod, AlphaUltk);
                Utilization = SimpleGlobalBucklingUtilization.Utilization;
                SimpleGlobalBucklingUtilization.SetEquationLatexStringForFire();
            }
            // A NaN utilization leaves Calculated at its default of false.
            if (!double.IsNaN(Utilization))
            {
                Calculated = true;
            }
        }

        BeamSection BeamSection { get; }
        Section4_2_2Base ReducedTimberSectionCalculator { get; }
        BeamParameters BeamParameters { get; }
        TimberMaterial Material { get; }
        bool IsStrongAxis { get; }
        public override EquationType EquationType => EquationType.FireStabilityCheck;
        /// <summary>
        /// Both axes use the same e0 formula and differ only in the moment subscript, y or z. The
        /// appended value is e0 formatted by the supplied length converter.
        /// </summary>
        public override string GetEquationLatexStringWithResults(IUnitConverter<Lenght> geometryConverter)
        {
            if (IsStrongAxis)
                return @$"e_{{0}} = \beta_{{c}} (\overline{{\lambda}} - 0.3) \frac{{M_{{y,Rk,fi}}}}{{N_{{Rk,fi}}}} \frac{{1 - \chi  \overline{{\lambda}}^2 / (\gamma_{{Mfi}} / k_{{mod}})}}{{1 - \chi \overline{{\lambda}}^2}} = " + geometryConverter.GetDisplayString(e0);
            else
                return @$"e_{{0}} = \beta_{{c}} (\overline{{\lambda}} - 0.3) \frac{{M_{{z,Rk,fi}}}}{{N_{{Rk,fi}}}} \frac{{1 - \chi  \overline{{\lambda}}^2 / (\gamma_{{Mfi}} / k_{{mod}})}}{{1 - \chi \overline{{\lambda}}^2}} = " + geometryConverter.GetDisplayString(e0);
        }
        private protected override void Calculate()
        {
            if (AlphaCr > 10)
            {
                Lambda = null;
            }
            else
            {
                // The resistances below come from the reduced section. The compression check
                // behind AlphaUltk is built from the original BeamSection together with the
                // reduced-section calculator.
                var reducedTimberSection = ReducedTimberSectionCalculator.GetBeamSectionFire(BeamSection);

                // The strength calculator is given 1 and kMod, and NRk multiplies its f20 result
                // by the reduced area.
                var acNRk = Eq2_1_DesignStrength.GetDesignResistanceCalulator(1, kMod, reducedTimberSection.TimberMaterial.fc0k20,
                   "f_{c,0,d,fi,20}",
                  "f_{c,0,k,20}");
                NRk = acNRk.f20 * reducedTimberSection.TimberSection.A;
                double f;
                // The strong axis pairs the y bending strength with Wely, and the weak axis pairs
                // the z strength with Welz. The first argument of GetBendingStrength selects the
                // axis.
                if (IsStrongAxis)
                {
                    var bendingStrength = reducedTimberSection.TimberMaterial.GetBendingStrength(true, true);
                    var acMRk = Eq2_1_DesignStrength.GetDesignResistanceCalulator(1, kMod, bendingStrength.value,
                        1,
                       "f_{m,y,d,fi,20}",
                      bendingStrength.tag);
                    MRk = acMRk.f20 * reducedTimberSection.TimberSection.Wely;
                }
                else if (!IsStrongAxis)
                {
                    var bendingStrength = reducedTimberSection.TimberMaterial.GetBendingStrength(false, true);
                    var acMRk = Eq2_1_DesignStrength.GetDesignResistanceCalulator(1, kMod, bendingStrength.value,
                        1,
                       "f_{m,z,d,fi,20}",
                      bendingStrength.tag);
                    MRk = acMRk.f20 * reducedTimberSection.TimberSection.Welz;
                }
                else
                    throw new Exception($"Buckling axis {IsStrongAxis} is not set");

                // BetaC depends only on the material type of the original material, not the
                // reduced one.
                BetaC = Section6_3_2_BetaCFactor.GetBetaCFactor(Material.Type);
                AlphaUltk = getAlphaUltk();
                // AyrtonPerry receives the reduced section, AlphaCr, AlphaUltk and 0.3, and
                // supplies both chi (kept in f) and the relative slenderness.
                Chi = new AyrtonPerry(reducedTimberSection, AlphaCr, AlphaUltk, 0.3);
                f = Chi.Chi;
                Lambda = Chi.Lambda;

                // At a slenderness of 0.3 or less, the factor (lambda - 0.3) would be zero or
                // negative, so e0 is set to 0 directly.
                if (Lambda.Lambda <= 0.3)
                {
                    e0 = 0;
                }
                else
                {
                    if (MRk == double.NaN || NRk == double.NaN)
                        throw new Exception("Characteristic resistance is NaN");
                    // Example: BetaC 0.1, lambda 0.8, MRk/NRk 0.05, chi 0.7, GammaM 1.0 and kMod 1
                    // give chi·lambda² = 0.448. The last fraction is then (1 - 0.448)/(1 - 0.448)
                    // = 1, so e0 = 0.1 · 0.5 · 0.05 = 0.0025. A GammaM above 1 makes the numerator
                    // exceed the denominator.
                    e0 = BetaC * (Lambda.Lambda - 0.3) * MRk / NRk * (1 - f * Math.Pow(Lambda.Lambda, 2) / (GammaM / Math.Min(1, kMod))) / (1 - f * Math.Pow(Lambda.Lambda, 2));
                    // e0 turns negative when chi·lambda² lies between 1 and GammaM/min(1, kMod).
                    // In that range the denominator is negative while the numerator is still
                    // positive, and that case throws.
                    if (e0 < 0)
                        throw new Exception("Negative amplitude");
                }
            }
        }

        /// <summary>
        /// AlphaUltk is the inverse of the fire compression utilization times kMod; for example, a
        /// utilization of 0.5 gives 2. A zero, negative or NaN product returns NaN instead of
        /// dividing.
        /// </summary>
        private double getAlphaUltk()
        {
            var acUtil = GetCompressionCheck().Utilization;
            var u = acUtil * kMod;
            if (!double.IsNaN(u)&&u>0)
            {
                double AlphaUltk1 = 1 / u;
                return AlphaUltk1;
            }
            else
                return double.NaN;
        }

        private protected override ITimberCalculation GetCompressionCheck()
        {
            // The fire compression check is built from the unreduced BeamSection, the value 1 and
            // the reduced-section calculator, and its utilization drives AlphaUltk.
            return new Section6_1_4_Compression_Fire(BeamSection, 1,ReducedTimberSectionCalculator);
        }
    }
}

/*
 * Computes the fire-design equivalent bow imperfection amplitude e0 about one buckling axis, plus
 * a general-method stability utilization, for a single beam section. The two static factories fix
 * the axis. The private constructor copies the temperature reduction factors and then runs
 * CalculateWithAlpha. When alpha_cr is at most 10, that method derives the fire characteristic
 * resistances NRk and MRk by cross-section class, then the slenderness, chi_fi and e0. The
 * constructor then builds Eq6_63_GMUtilization from chi_fi for the same range and otherwise sets
 * utilization to 0, and the LaTeX methods format these results with op subscripts rewritten as
 * fire ones.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section5_3_Imperfection;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling.Section6_3_1_2_BucklingCurves;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_4_GeneralMethod;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.BendingAndAxialForce;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Compression;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Buckling;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Material.Library.Models;
using GarveZa.Library;
using Units = GarveZa.Library.Units;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Steel.Library.EN1993_1_2.Imerfection
{
    public class Section5_3_2_e0_fi : Section5_3_2_e0
    {
        /// <summary>
        /// Returns a calculator for buckling about y-y, so MRk and the LaTeX string use the y-axis
        /// moduli and M_{y,Rk}.
        /// </summary>
        public static Section5_3_2_e0_fi GetStrongAxisCalculator(BeamSection beamSection, SteelMaterial material, double alhapa_cr, double gammaMFi, SectionFireProperties sectionFireProperties)
        {
            return new Section5_3_2_e0_fi(beamSection, material, alhapa_cr, gammaMFi, sectionFireProperties, BucklingAxis.y_y);
        }
        /// <summary>
        /// Same as GetStrongAxisCalculator but about z-z, so the z-axis section moduli and M_{z,Rk}
        /// are used instead.
        /// </summary>
        public static Section5_3_2_e0_fi GetWeakAxisCalculator(BeamSection beamSection, SteelMaterial material, double alhapa_cr, double gammaMFi, SectionFireProperties sectionFireProperties)
        {
            return new Section5_3_2_e0_fi(beamSection, material, alhapa_cr, gammaMFi, sectionFireProperties, BucklingAxis.z_z);
        }

        private Section5_3_2_e0_fi(BeamSection beamSection,
            SteelMaterial material,
            double alhapa_cr, 
            double gammaMFi, 
            SectionFireProperties sectionFireProperties, 
            BucklingAxis bucklingAxis) 
        {
            BeamSection = beamSection;
            BucklingAxis = bucklingAxis;
            AlphaCr = alhapa_cr;
            Fy = BeamSection.Fy;
            Ky_theta = sectionFireProperties.ky_Theta;
            KE_Theta = sectionFireProperties.kE_Theta;
            Kp02_theta = sectionFireProperties.kp02_Theta;
            GammaMFi = gammaMFi;

            // This call must follow all the assignments above, because it reads AlphaCr,
            // BucklingAxis, Fy, Ky_theta, Kp02_theta and GammaMFi.
            CalculateWithAlpha(alhapa_cr);
            // Above 10 the same bound has already made CalculateWithAlpha return early, so no
            // slenderness or chi_fi exists and utilization is fixed at 0.
            if (alhapa_cr > 10)
            {
                Utilization = 0.0;
            }
            else
            {
                // Needs Eq4_6_Chi, which CalculateWithAlpha creates for any LambdaTheta.
                Eq6_63_GMUtilization = new Eq6_63_GMUtilization(Eq4_6_Chi.Chi_fi, 
                    AlphaUltk, 
                    GammaMFi);
                Utilization = Eq6_63_GMUtilization.Utilization;
            }
            // A zero utilization is not NaN, so the branch for alpha_cr above 10 also marks the
            // result as calculated.
            if (!double.IsNaN(Utilization))
            {
                Calculated = true;
            }
        }
        public double GammaMFi { get; }
        public double Ky_theta { get; }
        public double KE_Theta { get; }
        public double Kp02_theta { get; }
        /// <summary>
        /// Zero when alpha_cr exceeds 10; otherwise taken from Eq6_63_GMUtilization.
        /// </summary>
        public override double Utilization { get; }

        BeamSection BeamSection { get; }
        private protected override BucklingAxis BucklingAxis { get; set; }
        /// <summary>
        /// Eq4_6_Chi, Eq4_6_Phi and Eq4_6_LambdaTheta are set only by CalculateWithAlpha and stay
        /// null when it returns early.
        /// </summary>
        public Eq4_6_Chi Eq4_6_Chi { get; private set; }
        public Eq4_6_Phi Eq4_6_Phi { get; private set; }
        public Eq4_6_LambdaTheta Eq4_6_LambdaTheta { get; private set; }
        /// <summary>
        /// Left null when alpha_cr exceeds 10, since the constructor builds it only in the other
        /// branch.
        /// </summary>
        public override Eq6_63_GMUtilization Eq6_63_GMUtilization { get; private protected set; }

        public override string GetEquationLatexStringWithResults(IUnitConverter<Units.Lenght>? geometryConverter)
        {
            // The two strings differ only in M_{y,Rk} versus M_{z,Rk}; both end with e0 formatted
            // by geometryConverter.
            if (BucklingAxis == BucklingAxis.y_y)
                return "e_{0} = \\alpha (\\overline{\\lambda} - 0.2) \\frac{M_{y,Rk}}{N_{Rk}} \\frac{1 - \\chi_{fi}  \\overline{\\lambda}^2 / \\gamma_{M, fi}}{1 - \\chi_{fi} \\overline{\\lambda}^2} = " + geometryConverter.GetDisplayString(e0) ;
            else
                return "e_{0} = \\alpha (\\overline{\\lambda} - 0.2) \\frac{M_{z,Rk}}{N_{Rk}} \\frac{1 - \\chi_{fi}  \\overline{\\lambda}^2 / \\gamma_{M, fi}}{1 - \\chi_{fi} \\overline{\\lambda}^2} = " + geometryConverter.GetDisplayString(e0);
        }

        public override double? GetLambda()
        {
            // Null means CalculateWithAlpha returned early for alpha_cr above 10 and no
            // slenderness was computed.
            if(Eq4_6_LambdaTheta == null)
                return null;
            return Eq4_6_LambdaTheta.LambdaTheta;
        }

        public override string GetLambdaEquationLatexStringWithResults()
        {
            // Removing ",op" before "op" turns a subscript such as _{cr,op} into _{cr}; in the
            // reverse order it would become _{cr,}.
            var equation = Lambda.GetEquationLatexStringWithResults()
                .Replace(",op", "")
                .Replace("op", "");
            return equation;
        }

        public override string GetStabilityCheckEquationLatexStringWithResults(IUnitConverter<Units.Number>? unitConverter = null)
        {
            // Only the chi symbol is renamed; other op subscripts in the utilization equation stay
            // as produced.
            var equation = Eq6_63_GMUtilization.GetEquationLatexStringWithResults(unitConverter)
                .Replace("\\chi_{op}", "\\chi_{fi}");
            return equation;
        }

        private protected override void CalculateWithAlpha(double alhapa_cr)
        {
            // Tests the AlphaCr property rather than the argument, so the constructor must set it
            // first; the alhapa_cr argument goes only to the slenderness calculator.
            if ( AlphaCr > 10.0 )
                return;
            // NRk and MRk are the fire characteristic resistances for the section class and, for
            // MRk, the axis chosen by the factory; both feed e0 below.
            NRk = GetNRkFi();
            MRk = GetMRkFi();
            Lambda = GetLambdaCalculator(alhapa_cr);

            // Both factors are passed as 1.0, unlike BucklingLoadFactor_ab_fi, which passes
            // KE_Theta.
            Eq4_6_LambdaTheta = new Eq4_6_LambdaTheta(Lambda.LambdaOp, 1.0, 1.0);
            double LambdaTheta = Eq4_6_LambdaTheta.LambdaTheta;
            Alpha = new Eq4_6_Alpha(Fy).Alpha;
            // Phi must come before chi_fi, because Eq4_6_Chi takes PhiTheta together with
            // LambdaTheta.
            Eq4_6_Phi = new Eq4_6_Phi(Alpha, LambdaTheta);
            Eq4_6_Chi = new Eq4_6_Chi(Eq4_6_Phi.PhiTheta, LambdaTheta);
            // At or below 0.2 the (LambdaTheta - 0.2) factor would be zero or negative, so e0 is
            // set to 0 directly; Calculated is not set here and is left to the constructor.
            if (LambdaTheta <= 0.2)
            {
                e0 = 0.0;
            }
            else
            {
                double Chi = Eq4_6_Chi.Chi_fi;

                if( MRk == double.NaN || NRk == double.NaN)
                    throw new Exception("Characteristic resistance is NaN");
                // For example, Alpha 0.5, LambdaTheta 1.0, MRk/NRk 0.1, Chi 0.5 and GammaMFi 1.0
                // give 0.5·0.8·0.1 = 0.04, times (1 − 0.5)/(1 − 0.5) = 1, so e0 = 0.04; with
                // GammaMFi 1.0 that last ratio is always 1.
                e0 = (Alpha * (LambdaTheta - 0.2) * MRk / NRk) * (1 - Chi * Math.Pow(LambdaTheta, 2) / GammaMFi) / (1 - Chi * Math.Pow(LambdaTheta, 2));

                if (!double.IsNaN(e0))
                {
                    Calculated = true;
                }
            }
        }

        private double GetNRkFi()
        {
            // Class 1 to 3 use the gross area with ky,θ and Class 4 the effective area with
            // kp0.2,θ; Unknown or any other class throws.
            switch (BeamSection.ClassificationFire)
            {
                case CrossSectionClassification.Class1:
                case CrossSectionClassification.Class2:
                case CrossSectionClassification.Class3:
                    return new Eq4_5_BucklingResistance(Fy, BeamSection.Section.A, 1.0, 1.0, Ky_theta).NbfiRd;
                case CrossSectionClassification.Class4:
                    return new Eq4_5_BucklingResistance_Class4(Fy, BeamSection.Aeff, 1.0, 1.0, Kp02_theta).NbfiRd;
                case CrossSectionClassification.Unknown:
                default:
                    throw new Exception($"Unknown Section Class - {BeamSection.ClassificationFire}");
            }
        }

        private double GetMRkFi()
        {
            // The modulus follows the class: plastic for Classes 1 and 2, minimum elastic for 3
            // and minimum effective for 4, each about the factory's axis; Class 4 uses kp0.2,θ
            // instead of ky,θ.
            switch (BeamSection.ClassificationFire)
            {
                case CrossSectionClassification.Class1:
                case CrossSectionClassification.Class2:
                    if (BucklingAxis == BucklingAxis.y_y)
                        return new Eq6_13_McFiRd(Fy, 1.0, Ky_theta, BeamSection.Section.Wpl_Y).McFiRd;
                    else
                        return new Eq6_13_McFiRd(Fy, 1.0, Ky_theta, BeamSection.Section.Wpl_Z).McFiRd;

                case CrossSectionClassification.Class3:
                    if (BucklingAxis == BucklingAxis.y_y)
                        return new Eq6_14_McFiRd(Fy, 1.0, Ky_theta, BeamSection.Section.Welmin_Y).McFiRd;
                    else
                        return new Eq6_14_McFiRd(Fy, 1.0, Ky_theta, BeamSection.Section.Welmin_Z).McFiRd;

                case CrossSectionClassification.Class4:
                    if (BucklingAxis == BucklingAxis.y_y)
                        return new Eq6_15_McFiRd(Fy, 1.0, Kp02_theta, BeamSection.Weffmin_Y).McFiRd;
                    else
                        return new Eq6_15_McFiRd(Fy, 1.0, Kp02_theta, BeamSection.Weffmin_Z).McFiRd;

                case CrossSectionClassification.Unknown:
                default:
                    throw new Exception($"Unknown Section Class - {BeamSection.ClassificationFire}");
            }
        }

        /// <summary>
        /// Returns one fire compression check for this section, chosen by its fire classification:
        /// FR3010_Compression with ky,θ for Class 1 to 3 and FR3011_CompressionClass4 with kp0.2,θ
        /// for Class 4; other classes throw.
        /// </summary>
        private protected override List<ISteelCalculation> GetCompressionChecks()
        {
            var calculations = new List<ISteelCalculation>(); 
            switch (BeamSection.ClassificationFire)
            {
                case CrossSectionClassification.Class1:
                case CrossSectionClassification.Class2:
                case CrossSectionClassification.Class3:
                    calculations.Add(new FR3010_Compression(BeamSection, 1.0, Ky_theta));
                    break;
                case CrossSectionClassification.Class4:
                    calculations.Add(new FR3011_CompressionClass4(BeamSection, 1.0, Kp02_theta));
                    break;
                case CrossSectionClassification.Unknown:
                default:
                    throw new Exception($"Unknown Section Class - {BeamSection.Classification}");
            }

            if (!calculations.Any())
                throw new Exception("There is no valid cross-section checks");

            return calculations;
        }



    }
}

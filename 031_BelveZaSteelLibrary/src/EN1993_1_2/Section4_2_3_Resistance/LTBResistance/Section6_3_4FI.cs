/*
 * Runs the general-method out-of-plane buckling check for a beam in fire, entirely inside the
 * constructor. Each step reads the results of the one before it. A compression-bending check is
 * built per section, and the highest utilization gives AlphaUltk = 1 / max. AlphaUltk and
 * AlphaCrOp give LambdaOp, which drives the flexural (Chi) and lateral-torsional (ChiLT) reduction
 * factors, and ChiOp is the smaller of the two. ChiOp then feeds the Equation 6.63 or 6.66
 * utilization. The temperature factors of the governing section are stored as a side effect of the
 * AlphaUltk step.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_4_GeneralMethod;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndAxialForce;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Buckling;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json.Serialization;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.LTBResistance
{
    public class Section6_3_4FI
    {
        #region Members

        /// <summary>
        /// Stays 1 when every section has a zero MyEd and no lateral-torsional calculator is built.
        /// </summary>
        public double ChiLT { get; } = 1;

        /// <summary>
        /// Stays 1 unless some section carries compression (NEd &lt; 0) and a flexural calculator
        /// is built.
        /// </summary>
        public double Chi { get; } = 1;

        /// <summary>
        /// Set true only when the final Utilization is a number.
        /// </summary>
        public bool Calculated { get; } = false;

        public string Comment { get; private set; } = "";
        public string Description { get; } = $"Out-Of-Plane Buckling - General Method (EN 1993-1-1 6.3.4)";
        public string SectionNo { get; } = "6.3.4";

        /// <summary>
        /// Assigned only in the Equation 6.66 branch, so it stays null whenever the Equation 6.63
        /// formula is used.
        /// </summary>
        public BeamSection? CriticalBeamSection { get; } = null;
        #endregion

        #region Constructors

        internal Section6_3_4FI(List<BeamSection> beamSections, BeamParameters beamParameters, double gammaMFi,
            IEnumerable<SectionFireProperties> sectionFireProperties, GeneralMethodCheckType generalMethodCheckType)
        {
            GammaMFi = gammaMFi;
            BeamSections = beamSections;
            BeamParameters = beamParameters;
            // Materialized because each section's fire factors are looked up in it repeatedly.
            SectionFireProperties = sectionFireProperties.ToList();

            // Must be assigned before checkInput, which validates it.
            AlphaCrOp = BeamParameters.AlphaCrOp;

            checkInput();

            // Must precede getAlphaUltk, which reads the utilizations of these checks.
            CompressionBendingChecks = GetCompressionBendingChecks();

            // Besides returning AlphaUltk, this call sets Ky_Theta, Kp02_Theta and KE_Theta from
            // the governing section.
            AlphaUltk = getAlphaUltk();

            // LambdaOp has to exist before either reduction-factor calculator runs, since both use
            // it.
            Eq6_64 = new Eq6_64_LambdaOp(AlphaUltk, AlphaCrOp);
            LambdaOp = Eq6_64.LambdaOp;

            // Negative NEd is treated as compression. With all NEd >= 0, Eq_Chi stays null and Chi
            // stays 1.
            if (BeamSections.Any(item => item.SectionalForce.NEd < 0))
            {
                Eq_Chi = getChiCalculator();
                if (Eq_Chi != null) Chi = Eq_Chi.Chi_fi;
            }

            Eq_ChiLT = getChiLTCalculator();
            ChiLT = Eq_ChiLT != null ? Eq_ChiLT.chiLt_fi : 1;

            // Both Chi and ChiLT must be final here, because getChiOp compares them.
            ChiOp = getChiOp();

            GeneralMethodCheckType = generalMethodCheckType;
            // && binds tighter than ||. The 6.63 formula therefore runs when it is requested, or
            // when 6.66 is requested but the governing check is the Class 4 FR3062 check.
            if (generalMethodCheckType == GeneralMethodCheckType.Equation6_63 ||
                generalMethodCheckType == GeneralMethodCheckType.Equation6_66 &&
                    CompressionBendingChecks.OrderByDescending(item => item.Utilization).FirstOrDefault()
                        is FR3062_BendingAndAxialForce)
            {
                Eq6_3_4_GMUtilization = new Eq6_63_GMUtilization(ChiOp, AlphaUltk, GammaMFi);
                Utilization = Eq6_3_4_GMUtilization.Utilization;
            }
            else if (generalMethodCheckType == GeneralMethodCheckType.Equation6_66)
            {
                // The governing check is the one with the highest utilization. On ties the first
                // in section order wins, because OrderByDescending is stable.
                ISteelCalculation maxUtilCheck = CompressionBendingChecks.OrderByDescending(item => item.Utilization).FirstOrDefault();
                CriticalBeamSection = maxUtilCheck.BeamSection;

                double NRd;
                double msRd;

                switch (maxUtilCheck)
                {
                    case FR3060_BendingAndAxialForce check:
                        NRd = check.Section6_2_9_2_Class1_2Fi.NRd;
                        // For a rotated cross section the in-plane moment resistance is the
                        // minor-axis MzRd instead of MyRd.
                        msRd = !BeamParameters.IsCrossSectionRotated ? check.Section6_2_9_2_Class1_2Fi.MyRd : check.Section6_2_9_2_Class1_2Fi.MzRd;
                        break;
                    case FR3061_BendingAndAxialForce check:
                        NRd = check.Section6_2_9_2_Class3.NRd;
                        msRd = !BeamParameters.IsCrossSectionRotated ? check.Section6_2_9_2_Class3.MyRd : check.Section6_2_9_2_Class3.MzRd;
                        break;
                    case FR3062_BendingAndAxialForce check:
                        NRd = double.NaN;
                        msRd = double.NaN;
                        break;
                    default:
                        throw new Exception($"Check is of unknown type - {maxUtilCheck.GetType()}");
                }

                var sectionalForce = maxUtilCheck.BeamSection.SectionalForce;
                // The design moment follows the same axis choice as msRd, so a rotated section
                // pairs MzEd with MzRd.
                double ms = sectionalForce.MyEd;
                if (BeamParameters.IsCrossSectionRotated) ms = sectionalForce.MzEd;

                Eq6_3_4_GMUtilization = new Eq6_66_GMUtilization(sectionalForce.NEd, NRd, ChiOp, ms, msRd, GammaMFi);
                Utilization = Eq6_3_4_GMUtilization.Utilization;
            }
            else
            {
                throw new Exception($"Check is of unknown type for General Method - {generalMethodCheckType}");
            }


            // Utilization can be NaN, for example when AlphaUltk was NaN because no check reported
            // a positive utilization.
            if (!double.IsNaN(Utilization))
            {
                Calculated = true;
            }
        }


        #endregion

        #region Properties
        public List<BeamSection> BeamSections { get; }
        public double GammaMFi { get; }
        public BeamParameters BeamParameters { get; }
        public double AlphaCrOp { get; }
        public bool IsSectionRotated { get; }

        public GeneralMethodCheckType GeneralMethodCheckType { get; }
        public List<SectionFireProperties> SectionFireProperties { get; }
        public double Ky_Theta { get; private set; }
        public double Kp02_Theta { get; private set; }
        public double KE_Theta { get; private set; }

        public double AlphaUltk { get; }
        public double ChiOp { get; }
        public double LambdaOp { get; }

        public double Utilization { get; }

        public IEq6_3_4_GMUtilization? Eq6_3_4_GMUtilization { get; }
        public Eq6_55_MbRd? Eq6_55 { get; }
        public Eq4_6_Chi? Eq_Chi { get; }
        public Eq4_12_ChiLT? Eq_ChiLT { get; }
        public Eq6_64_LambdaOp? Eq6_64 { get; }

        public Section6_3_2? Section6_3_2 { get; }

        public List<ISteelCalculation> CompressionBendingChecks { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Picks the governing reduction factor. If one calculator is absent, the other factor is
        /// used; an absent ChiLT calculator leaves ChiLT at 1. Example: Chi 0.70 and ChiLT 0.85
        /// give 0.70.
        /// </summary>
        private double getChiOp()
        {
            if (Eq_Chi == null) return ChiLT;
            else if (Eq_ChiLT == null) return Chi;
            else return Math.Min(Chi, ChiLT);
        }

        /// <summary>
        /// AlphaUltk is the load multiplier that brings the governing check to utilization 1.
        /// Example: a maximum utilization of 0.5 gives 2.0. A NaN or non-positive maximum returns
        /// NaN and leaves the temperature factors at 0.
        /// </summary>
        private double getAlphaUltk()
        {
            var check = CompressionBendingChecks.OrderByDescending(item => item.Utilization).FirstOrDefault();

            var maxUtilization =  CompressionBendingChecks.Max(item => item.Utilization);

            if (!double.IsNaN(maxUtilization) && maxUtilization > 0)
            { 
                var alphaUltk = 1 / maxUtilization;

                // The temperature factors come from the section of the governing check, matched by
                // Section equality.
                var temp = SectionFireProperties.FirstOrDefault(item => item.Section == check.BeamSection.Section);
                Ky_Theta = temp.ky_Theta;
                Kp02_Theta = temp.kp02_Theta;
                KE_Theta = temp.kE_Theta;

                return alphaUltk;
            }
            else return double.NaN;
        }

        /// <summary>
        /// Builds a ChiLT calculator for each section from that section's Fy and the shared
        /// LambdaOp, and keeps the one with the smallest chiLt_fi. Returns null when no section has
        /// bending about the major axis.
        /// </summary>
        private Eq4_12_ChiLT? getChiLTCalculator()
        {
            List<Eq4_12_ChiLT> results = new List<Eq4_12_ChiLT>();

            if (BeamSections.All(item => Math.Abs(item.SectionalForce.MyEd) == 0)) return null;

            foreach (var beamSection in BeamSections)
            {
                Eq4_14_Alpha eq_Alpha = new Eq4_14_Alpha(beamSection.Fy);
                double alpha = eq_Alpha.alpha;

                Eq4_13_PhiLT eq_PhiLT = new Eq4_13_PhiLT(alpha, LambdaOp);
                double phiLt_Theta = eq_PhiLT.phiLt_fi;

                results.Add(new Eq4_12_ChiLT(phiLt_Theta, LambdaOp));
            }

            if (results != null && results.Count > 0)
            {
                double chiLTMin = results.Min(item => item.chiLt_fi);
                // Find returns the first calculator whose value equals the minimum, so it cannot
                // miss.
                Eq4_12_ChiLT eqChiLT = results.Find(item => item.chiLt_fi == chiLTMin);
                return eqChiLT;
            }

            else return null;
        }

        /// <summary>
        /// Same pattern for flexural buckling: a calculator per section from Fy and LambdaOp, and
        /// the one with the smallest Chi_fi is kept. Returns null when no section is in
        /// compression.
        /// </summary>
        private Eq4_6_Chi? getChiCalculator()
        {
            List<Eq4_6_Chi> results = new List<Eq4_6_Chi>();

            if (BeamSections.All(item => item.SectionalForce.NEd >= 0)) return null;

            foreach (var beamSection in BeamSections)
            {
                Section section = beamSection.Section;

                Eq4_6_Alpha eq6_2_5_Alpha = new Eq4_6_Alpha(beamSection.Fy);
                double alpha = eq6_2_5_Alpha.Alpha;

                Eq4_6_Phi eq6_2_6_Phi = new Eq4_6_Phi(alpha, LambdaOp);
                Eq4_6_Chi eq6_2_4 = new Eq4_6_Chi(eq6_2_6_Phi.PhiTheta, LambdaOp);
                results.Add(eq6_2_4);
            }

            if (results != null && results.Count > 0)
            {
                double chiMin = results.Min(item => item.Chi_fi);
                Eq4_6_Chi eqChi = results.Find(item => item.Chi_fi == chiMin);
                return eqChi;
            }

            else return null;
        }


        /// <summary>
        /// Creates one cross-section check per beam section, chosen by its fire classification:
        /// FR3060 for Class 1 and 2, FR3061 for Class 3 and FR3062 for Class 4. Any other
        /// classification throws.
        /// </summary>
        private List<ISteelCalculation> GetCompressionBendingChecks()
        {
            List<ISteelCalculation> result = new List<ISteelCalculation>();
            foreach (var beamSection in BeamSections)
            {
                var temp = SectionFireProperties.FirstOrDefault(item => item.Section == beamSection.Section);
                double ky_Theta = temp.ky_Theta;
                double kE_Theta = temp.kE_Theta;
                double kp02_Theta = temp.kp02_Theta;

                switch (beamSection.ClassificationFire)
                {
                    case CrossSectionClassification.Class1:
                    case CrossSectionClassification.Class2:
                        result.Add(new FR3060_BendingAndAxialForce(beamSection, 1, ky_Theta));
                        break;
                    case CrossSectionClassification.Class3:
                        result.Add(new FR3061_BendingAndAxialForce(beamSection, 1, ky_Theta));
                        break;
                    case CrossSectionClassification.Class4:
                        result.Add(new FR3062_BendingAndAxialForce(beamSection, 1, ky_Theta));
                        break;
                    case CrossSectionClassification.Unknown:
                    default:
                        throw new Exception($"Unknown Section Class - {beamSection.Classification}");
                }
            }
            // An empty BeamSections list is stopped here. Without this, Max in getAlphaUltk would
            // throw on an empty sequence.
            if (!result.Any()) throw new Exception("There is no valid cross-section checks");
            return result;
        }
        /// <summary>
        /// Returns the section modulus for the bending axis and class: plastic for Class 1 and 2,
        /// minimum elastic for Class 3, and minimum effective for Class 4. The z-axis value is used
        /// when the section is rotated.
        /// </summary>
        private double getWy(BeamSection beamSection)
        {
            switch (beamSection.ClassificationFire)
            {
                case CrossSectionClassification.Class1:
                case CrossSectionClassification.Class2:
                    if (!BeamParameters.IsCrossSectionRotated) return beamSection.Section.Wpl_Y;
                    else return beamSection.Section.Wpl_Z;
                case CrossSectionClassification.Class3:
                    if (!BeamParameters.IsCrossSectionRotated) return beamSection.Section.Welmin_Y;
                    else return beamSection.Section.Welmin_Z;
                case CrossSectionClassification.Class4:
                    if (!BeamParameters.IsCrossSectionRotated) return beamSection.Weffmin_Y;
                    else return beamSection.Weffmin_Z;
                default:
                    throw new Exception("Unknown Section Class");
            }
        }
        #endregion

        #region Errors
        /// <summary>
        /// Throws ArgumentException for a missing BeamParameters, a non-positive AlphaCrOp or
        /// GammaMFi, or any section without a Section object.
        /// </summary>
        private void checkInput()
        {
            if (BeamParameters == null) throw new ArgumentException("BeamParameters is not set");
            if (AlphaCrOp <= 0) throw new ArgumentException($"AlphaCrOp value out of range - {AlphaCrOp}");
            if (GammaMFi <= 0) throw new ArgumentException($"γM1 value out of range - {GammaMFi}");
            if (!BeamSections.TrueForAll(item => item.Section != null)) throw new ArgumentException("Section is not set");
        }
        #endregion
    }
}

/*
 * Runs the crack width check of EN 1992-1-1 7.3.4 for one beam section, entirely in the
 * constructor. It takes the resultant moment and compares it with the cracking moment. For a
 * cracked section it builds a full-parabola section calculator, with creep when the settings ask
 * for it, to get the neutral axis depth, tension steel area and steel stress. Those values feed a
 * chain of equation objects: effective height, effective area, reinforcement ratio, strain
 * difference, equivalent diameter and the two crack spacings, whose minimum gives wk. Each step
 * reads properties set by earlier steps, so the order of the assignments matters. The utilization
 * wk / wkLimit is then passed through GetCalculationParameters.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.BendingMomentCapacity.Library.Services;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Concrete.Library.Services;
using BelveZa.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Collections.Generic;
using System.Linq;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Helpers;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section7_3_CrackControl
{
    public class Section7_3_4 : IConcreteCalculation
    {
        internal Section7_3_4(BeamSection beamSection, SLSSettings slsSettings)
        {
            BeamSection = beamSection;
            ConcreteSection = BeamSection.ConcreteSection;
            SLSSettings = slsSettings;
            // Held at 1, so the effective creep coefficient below equals the final creep
            // coefficient.
            M0Eqp_M0Ed_Ratio = 1;
            MEd = ResultingMomentEquation.Create(BeamSection).MEd;

            // Set early because getUtilization reads it at the end.
            wkLimit = GetwkLimit();

            double NEd = BeamSection.SectionalForce.NEd;
            double MyEd = BeamSection.SectionalForce.MyEd;
            double MzEd = BeamSection.SectionalForce.MzEd;

            var crackMomentService = CrackingMomentServices.CreateForCharacteristic(ConcreteSection);

            // When creep and shrinkage are included, the cracking moment comes from the
            // creep-including variant, which uses RH, t0 and the moment ratio.
            if (SLSSettings.IncludeCreepAndShringkage)
            {
                Mcr = crackMomentService.GetMcr_Biaxial_IncludingCreep(NEd, MyEd, MzEd, SLSSettings.RH, SLSSettings.t0, M0Eqp_M0Ed_Ratio);
            }
            else
            {
                Mcr = crackMomentService.GetMcr_Biaxial(NEd, MyEd, MzEd);
            }
             

            // The comparison is strict, so a cracking moment equal in magnitude to MEd leaves the
            // section uncracked.
            if (Math.Abs(Mcr) < Math.Abs(MEd))
            {
                IsSectionCracked = true;
            }
            else
            {
                IsSectionCracked = false;
            }

            if (IsSectionCracked)
            {
                Es = YoungsModulusServices.GetEs(ConcreteSection);

                if (slsSettings.IncludeCreepAndShringkage)
                {
                    // With creep included, the loading is treated as long-term, which gives kt =
                    // 0.4 in Eq. 7.9.
                    ShortTermLoading = false;
                    Alpha = YoungsModulusServices.GetAlphaEff(ConcreteSection,1,SLSSettings.RH, SLSSettings.t0, NEd,M0Eqp_M0Ed_Ratio);


                    double phi_Inf_t0 = Section3_1_Concrete.Section3_1_4_Creep.Eq3_7_NonLinearCreepCoefficient(BeamSection.ConcreteSection, SLSSettings.RH,SLSSettings.t0, NEd);
                    double phi_Eff_t0 = phi_Inf_t0 * M0Eqp_M0Ed_Ratio;

                    ConcreteSectionCalculator = BeamSection.ConcreteSection.ConcreteSectionCalculatorService.GetFullParabolaConcreteSectionCalculator_IncludingCreep(1, 1, 1, NEd, MyEd, MzEd, phi_Eff_t0);

                    
                }
                else
                {
                    ShortTermLoading = true;
                    Alpha = YoungsModulusServices.GetAlpha(ConcreteSection,1);
                    
                    ConcreteSectionCalculator = BeamSection.ConcreteSection.ConcreteSectionCalculatorService.GetFullParabolaConcreteSectionCalculator(1, 1, 1, NEd, MyEd, MzEd);
                }

                
                x = ConcreteSectionCalculator.GetNeutralAxisDepth();
                // Bars with negative force are in tension, and only their areas make up As.
                As = ConcreteSectionCalculator.GetReinforcementContribution()
                    .Where(item => item.Force < 0)
                    .Sum(item => item.LongitudinalReinforcement.Area);
                // The most negative steel stress is the largest tensile one, and its magnitude is
                // σs; stresses of −250 and 40 give 250.
                SigmaS = Math.Abs(ConcreteSectionCalculator.GetReinforcementContribution().Min(item => item.SteelStress));

                // Needs ConcreteSectionCalculator and x already set, since the virtual GetEq_hcEff
                // reads both.
                Eq7_3_2_3_hc_Eff = GetEq_hcEff();

                // The effective area is the slice of the rotated outline from its lowest Y up to
                // hc_eff above it.
                double y0 = ConcreteSectionCalculator.RotatedConcreteSection.Coordinates.Min(item => item.Y);
                double yMax = y0 + Eq7_3_2_3_hc_Eff.hc_Eff;

                double Ac_eff = 0;
                // When hc_eff is zero, the slice has no height and Ac_eff stays 0, so Rho_pEff
                // becomes As / 0.
                if(yMax != y0)
                {
                    Ac_eff = new TrapezoidalDecomposition().ClipPolygonWithBoundsToPolygon(ConcreteSectionCalculator.RotatedConcreteSection.Coordinates, y0,  yMax).Area;
                }
                

                Eq7_10 = new Eq7_10_rho_pEff(As, Ac_eff);

                // The effective tensile strength is taken as the mean tensile strength fctm.
                double fctEff = ConcreteSection.Material.fctm;
                Eq7_9 = new Eq7_9_DeltaEpsilon(ShortTermLoading, SigmaS, fctEff, Eq7_10.Rho_pEff, Alpha, Es);

                // Eq7_12 must exist before GetEq7_11_Srmax, which reads its Øeq along with Eq7_10.
                Eq7_12 = GetEq7_12_Øeq();
                Eq7_11 = GetEq7_11_Srmax();

                Eq7_14 = new Eq7_14_Srmax(ConcreteSectionCalculator.GetTotalRotatedConcreteSectionDepth(), x);

                // The smaller spacing governs, e.g. min(238, 455) = 238.
                Sr_max = Math.Min(Eq7_11.S_rmax, Eq7_14.S_rmax);

                Eq7_8 = new Eq7_8_CrackWidth(Sr_max, Eq7_9.DeltaEpsilon);
                wk = Eq7_8.wk;



            }
            else
            {
                // An uncracked section gets wk = 0, leaves the equation objects null and keeps the
                // intermediate values at 0.
                wk = 0;
            }

            Utilization = getUtilization();
            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Crack width is not checked");
        }
        public BeamSection BeamSection { get; }
        public IConcreteSection ConcreteSection { get; }
        public SLSSettings SLSSettings { get; }
        public double M0Eqp_M0Ed_Ratio { get; }
        public double MEd { get; }
        public bool ShortTermLoading { get; }
        public double Alpha { get; }
        public double Es { get; }
        public double SigmaS { get; }
        public double x { get; }
        public double As { get; }
        public ConcreteSectionCalculator ConcreteSectionCalculator { get; }
        public double Mcr { get; }
        public double wk { get; }
        public double wkLimit { get; }
        public double Utilization { get; } = double.NaN;
        public bool Calculated { get; } = false;
        public bool ValidInput { get; } = true;
        public int EquationNo { get; } = 2030;
        public bool IsSectionCracked { get; }
        public Eq7_8_CrackWidth Eq7_8 { get; }
        public Eq7_9_DeltaEpsilon Eq7_9 { get; }
        public Eq7_10_rho_pEff Eq7_10 { get; }
        public Eq7_3_2_3_hc_eff Eq7_3_2_3_hc_Eff { get; }
        public Eq7_11_Srmax Eq7_11 { get; }
        public Eq7_14_Srmax Eq7_14 { get; }
        public Eq7_12_Øeq Eq7_12 { get; }
        /// <summary>
        /// Used by GetwkLimit when the limit in the settings is NaN.
        /// </summary>
        public double Recommended_wk_Limit { get; } = 0.0004;
        public double Sr_max { get; }
        public string Description { get; } = "Crack Width (EN 1992-1-1 7.3.4)";
        public string ErrorMessage { get; }

        /// <summary>
        /// Renders wk ≤ wkLimit in display units, colored by comparing the two converted values.
        /// </summary>
        public string GetCrackWidthUtilizationLatexStringWithResults(IUnitConverter<Lenght> unitConverter)
        {
            var wkDisplay = unitConverter.GetDisplayDouble(wk);
            var wkLimitDisplay = unitConverter.GetDisplayDouble(wkLimit);

            return $@"w_{{k}} = " +
                $"{DisplayStringHelpers.GetColorString(wkDisplay,wkLimitDisplay)}"+
                $@"{unitConverter.GetDisplayString(wk, true)}" + @"\leq" + 
                $"{unitConverter.GetDisplayString(wkLimit, true)}";
        }
        private double GetwkLimit()
        {
            if (double.IsNaN(SLSSettings.wkLimit))
            {
                return Recommended_wk_Limit;
            }
            return SLSSettings.wkLimit;
        }
        /// <summary>
        /// Overridable source of hc_eff. Here h is the total depth of the rotated section, d is the
        /// DepthTension from the calculator's forces, and no lower bound is applied.
        /// </summary>
        protected virtual Eq7_3_2_3_hc_eff GetEq_hcEff()
        {
            double h = ConcreteSectionCalculator.GetTotalRotatedConcreteSectionDepth();
            double d = ConcreteSectionCalculator.GetForces().DepthTension;

            return new Eq7_3_2_3_hc_eff(h, d, x, 0);
        }
        private Eq7_12_Øeq GetEq7_12_Øeq()
        {
            // Only tensioned bars (negative force) count, matching the bars that make up As.
            // The contributions come in the order of the section's bars.
            List<double> øValues = ConcreteSection.LongitudinalReinforcements
                .Zip(ConcreteSectionCalculator.GetReinforcementContribution())
                .Where(item => item.Second.Force < 0)
                .Select(item => item.First.Rebar.GetActualDiameter())
                .ToList();
            return new Eq7_12_Øeq(øValues);
        }
        protected virtual Eq7_11_Srmax GetEq7_11_Srmax()
        {
            // The k arguments are omitted and default to NaN, so the standard k1–k4 values apply.
            return new Eq7_11_Srmax(GetCDistance(), Eq7_10.Rho_pEff, Eq7_12.Øeq);

        }
        /// <summary>
        /// Gets the smallest distance between longitudinal reinforcement and the section edge
        /// </summary>
        protected double GetCDistance()
        {
            // Min throws on an empty list, so the section needs at least one distance.
            List<double> distances = ConcreteSection.GetMinDistanceFromLongitudinalReinforcementToEdge();

            return distances.Min();
        }

        private double getUtilization()
        {
            // Returns NaN unless wk is a non-negative number and the limit is positive; wk =
            // 0.00024 with a limit of 0.0004 gives 0.6.
            if (!double.IsNaN(wk) && wk >= 0 && 
                !double.IsNaN(wkLimit) && wkLimit > 0)
            {
                return wk / wkLimit;
            }
            return double.NaN;
        }
    }
}

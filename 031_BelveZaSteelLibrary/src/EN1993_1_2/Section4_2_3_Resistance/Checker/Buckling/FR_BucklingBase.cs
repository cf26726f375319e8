/*
 * Base class for fire buckling checks that runs the whole calculation in its constructor. It
 * stores the inputs, asks the derived CheckInput whether they are usable and, if so, builds the
 * equations in a fixed order, each using the previous result. The order is slenderness, fire
 * slenderness, imperfection factor from Fy, phi, reduction factor chi_fi, buckling resistance and
 * the utilization of NEd against it. Derived classes supply the critical force, the slenderness
 * and resistance equations and the buckling length. The final Calculated, Utilization and
 * ErrorMessage come from GetCalculationParameters.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_1_General;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Buckling;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Linq;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Buckling
{
    public abstract class FR_BucklingBase : ISteelCalculation
    {
        public abstract int EquationNo { get; protected set; }

        public abstract string Description { get; protected set; }

        public BeamSection BeamSection { get; }
        public BeamParameters BeamParameters { get; }
        public double NEd { get; }
        public double Fy { get; }
        public double ky_Theta { get; }
        public double kE_Theta { get; }
        public double kp02_Theta { get; }
        public double GammaMfi { get; }

        public string EquationDescription => $"FR{EquationNo}";
        public EquationType EquationType => EquationType.FireStabilityCheck;

        public string ErrorMessage { get; }
        public bool ValidInput { get; }

        public double Ls { get; }
        public IEq_Lambda Eq_Lambda { get; }
        public IEq4_6_LambdaTheta Eq4_6_LambdaTheta { get; }
        public Eq4_6_Chi Eq4_6_Chi { get; }
        public Eq4_6_Phi Eq4_6_Phi { get; }
        public Eq4_6_Alpha Eq4_6_Alpha { get; }
        public IEq4_5_BucklingResistance Eq_BucklingResistance { get; protected set; }
        public Eq4_1_Utilization Eq4_1_Utilization { get; }

        public double NbfiRd { get; }

        public string Message { get; } = "";
        public double Utilization { get; }
        /// <summary>
        /// Defaults to true, so a check with invalid input, which never reaches the chi_fi test,
        /// still reports itself as prone to buckling.
        /// </summary>
        public bool IsProneToBuckling { get; } = true;
        public bool Calculated { get; } = false;

        internal FR_BucklingBase(BeamSection beamSection, BeamParameters beamParameters, double gammaMfi, double kE_Theta, double ky_Theta, double kp02_Theta)
        {
            BeamSection = beamSection;
            BeamParameters = beamParameters;
            NEd = BeamSection.SectionalForce.NEd;
            Fy = BeamSection.Fy;
            this.ky_Theta = ky_Theta;
            this.kp02_Theta = kp02_Theta;
            this.kE_Theta = kE_Theta;
            GammaMfi = gammaMfi;

            // CheckInput is virtual and is called from this constructor; derived overrides run
            // their own tests before calling this base version.
            ValidInput = CheckInput();

            if (ValidInput)
            {
                // ******************************************************************
                // Basic calculation
                // ******************************************************************
                Eq_Lambda = GetLambdaCalculator();
                Eq4_6_LambdaTheta = GetLambdaThetaCalculator(Eq_Lambda.Lambda);
                // Alpha depends only on Fy, so it is built before Phi, which needs both Alpha and
                // LambdaTheta.
                Eq4_6_Alpha = new Eq4_6_Alpha(Fy);
                Eq4_6_Phi = new Eq4_6_Phi(Eq4_6_Alpha.Alpha, Eq4_6_LambdaTheta.LambdaTheta);
                Eq4_6_Chi = new Eq4_6_Chi(Eq4_6_Phi.PhiTheta, Eq4_6_LambdaTheta.LambdaTheta);
                Ls = GetLs();
                Eq_BucklingResistance = GetBucklingResistance(Eq4_6_Chi.Chi_fi);
                NbfiRd = Eq_BucklingResistance.NbfiRd;
                Eq4_1_Utilization = new Eq4_1_Utilization(NEd, NbfiRd, "N_{Ed}", @"N_{b,fi,\theta,Rd}");

                // ******************************************************************
                // Results
                // ******************************************************************
                Utilization = Eq4_1_Utilization.Utilization;
                // chi_fi is rounded to three decimals before the comparison, so a value such as
                // 0.9996 counts as 1.000; the member is then declared not prone to buckling and
                // its utilization set to zero.
                if (Math.Round(Eq4_6_Chi.Chi_fi, 3) < 1.0)
                {
                    Utilization = Eq4_1_Utilization.Utilization;
                }
                else if (Math.Round(Eq4_6_Chi.Chi_fi, 3) >= 1.0)
                {
                    Utilization = 0.0;
                    IsProneToBuckling = false;
                    Message = "χ_{fi} ≥ 1.0 - The structure is not prone to buckling.";
                }
            }

            string unCheckedInfo = "Buckling is not checked.";
            // GetNcr runs even when the input was invalid, and an Ncr of exactly zero replaces the
            // generic message with one stating instability.
            if (GetNcr() == 0)
                unCheckedInfo = "Ncr = 0 - The structure is unstable with respect to buckling.";

            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters(unCheckedInfo);
        }

        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null) => $@"u = {DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter)}";
        public string GetMessage(IUnitConverter<Force> unitConverter)
        {
            // The message is non-empty only after chi_fi reached 1.0, which requires valid input,
            // so Eq_Lambda has been built when it is read.
            if (!IsProneToBuckling)
            {
                string message = @$"N_{{cr}} = {unitConverter.GetDisplayString(Eq_Lambda.Ncr)} ⇒ {Message}";
                return message;
            }
            return "";
        }

        protected abstract double GetLs();
        /// <summary>
        /// Gives the Euler length from Ncr as Ls = sqrt(π²·E·I/Ncr). For example, E = 210000, I =
        /// 1e7 and Ncr = 2e6 give 9.8696·210000·1e7/2e6 ≈ 1.036e7, so Ls ≈ 3219.
        /// </summary>
        protected double GetLs(double I)
        {
            double squarePI = Math.Pow(Math.PI, 2);
            double E = BeamSection.Material.E;
            double Ncr = GetNcr();
            double ls = Math.Sqrt(squarePI * E * I / Ncr);
            return ls;
        }

        protected abstract double GetNcr();

        protected abstract IEq_Lambda GetLambdaCalculator();

        protected abstract IEq4_6_LambdaTheta GetLambdaThetaCalculator(double lambda);

        protected abstract IEq4_5_BucklingResistance GetBucklingResistance(double chi_fi);

        /// <summary>
        /// Shared tests: Section and Material must be present, and Fy, kE_Theta and GammaMfi must
        /// be positive and not NaN; ky_Theta and kp02_Theta are left to the derived classes.
        /// </summary>
        protected virtual bool CheckInput()
        {
            if (BeamSection.Section == null) return false;
            if (BeamSection.Material == null) return false;

            if (BeamSection.Fy <= 0) return false;
            if (double.IsNaN(BeamSection.Fy)) return false;

            if (kE_Theta <= 0) return false;
            if (double.IsNaN(kE_Theta)) return false;

            if (GammaMfi <= 0) return false;
            if (double.IsNaN(GammaMfi)) return false;

            return true;
        }

        /// <summary>
        /// Takes the lower of the two critical forces; for example, 800 and 650 give 650.
        /// </summary>
        protected static double GetNcrTorsional(double Ncr_TF, double Ncr_T)
        {
            double Ncr = Ncr_TF;
            return Math.Min(Ncr, Ncr_T);
        }
    }
}

/*
 * Provides the shared torsional buckling check for one beam section, using two critical forces,
 * Ncr_TF and Ncr_T. The constructor first combines them into the governing Ncr through
 * Section6_3_1_4.GetNcr, and then validates the raw pair. If the ratio test says buckling matters,
 * it builds a Section6_3_1_4 calculation and uses its reduction factor to choose between that
 * calculation's utilization and a not-prone result. A final tuple assignment from
 * GetCalculationParameters sets Calculated, Utilization and ErrorMessage. ST1310 and ST1311 differ
 * only in numbering and relevance.
 */
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling.Section6_3_1_4_TorsionalBuckling;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.Buckling
{
    public abstract class ST_TorsionalBucklingBase : ISteelCalculation
    {

        public abstract int EquationNo { get; }
        public abstract string Description { get; }
        public string Message { get; } = "";
        public bool IsProneToBuckling { get; } = true;
        public bool Calculated { get; } = false;

        internal ST_TorsionalBucklingBase(BeamSection beamSection,
            double gammaM1, double Ncr_TF, double Ncr_T)
        {
            BeamSection = beamSection;
            GammaM1 = gammaM1;
            // The combined Ncr is derived before validation, so it is computed from unchecked
            // values. It is kept alongside the two raw inputs for messages and display.
            Ncr = Section6_3_1_4.GetNcr(Ncr_TF, Ncr_T);
            this.Ncr_TF = Ncr_TF;
            this.Ncr_T = Ncr_T;

            // On invalid input Section6_3_1_4 remains null, and the ratio test is skipped.
            ValidInput = CheckInput();

            if (ValidInput)
            {
                // The ratio test receives both raw forces, while the message below divides NEd by
                // the combined Ncr. Example: NEd = -20, Ncr = 800 shows 0.025.
                if (Section6_3_1_4.IsCheckRelevantAcc6_3_1_2_4_NEdRatioCheck(beamSection.SectionalForce.NEd, Ncr_TF, Ncr_T) == false)
                {
                    Utilization = 0;
                    IsProneToBuckling = false;
                    Message = "N_{Ed}/N_{cr,T}=" + (Math.Abs(beamSection.SectionalForce.NEd / Ncr)).ToString("N3") + "≤ 0.04 - The beam is not prone to buckling.";
                }
                else
                {
                    // Created only when buckling must be considered, from the raw forces rather
                    // than the combined Ncr.
                    Section6_3_1_4 = Section6_3_1_4.Create(BeamSection, Ncr_TF, Ncr_T, GammaM1);

                    // If χT is below 1, the computed utilization is taken. If it is 1 or more, the
                    // result is zero utilization with a not-prone message. A NaN χT leaves both
                    // branches unentered.
                    if (Section6_3_1_4.Eq6_49_Chi.Chi < 1.0)
                    {
                        Utilization = Section6_3_1_4.Utilization;
                    }
                    else if (Section6_3_1_4.Eq6_49_Chi.Chi >= 1.0)
                    {
                        Utilization = 0;
                        IsProneToBuckling = false;
                        Message = "χT ≥ 1.0 - The beam is not prone to buckling.";
                    }
                }
            }

            var message = "Torsional buckling is not checked.";

            // This tests the combined Ncr for exact zero. Validation checks only Ncr_TF and Ncr_T,
            // so whether this message can appear depends on what GetNcr returns.
            if (Ncr == 0)
                message = "Ncr = 0 - The structure is unstable with respect to torsional buckling.";

            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters(message);
        }
        
        public BeamSection BeamSection { get; }
        public double GammaM1 { get; }
        public double Ncr_TF { get; }
        public double Ncr_T { get; }
        /// <summary>
        /// Holds the governing critical force from GetNcr, used in the messages and in the zero
        /// test.
        /// </summary>
        public double Ncr { get; }

        public string EquationDescription => $"ST{EquationNo}";
        public EquationType EquationType => EquationType.StabilityCheck;
        public string ErrorMessage { get; }
        public bool ValidInput { get; }
        public Section6_3_1_4? Section6_3_1_4 { get; }
        public double Utilization { get; }

        /// <summary>
        /// Returns empty text while buckling is considered. Otherwise it shows the combined Ncr in
        /// display units ahead of the stored message.
        /// </summary>
        public string GetMessage(IUnitConverter<Force> unitConverter)
        {
            if (IsProneToBuckling)
                return "";

            var message = "N_{cr} = " + unitConverter.GetDisplayString(Ncr) + " ⇒ " + Message;

            return message;
        }
        /// <summary>
        /// Prefixes the formatted utilization with "u = ".
        /// </summary>
        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
        {
            return "u = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }


        /// <summary>
        /// Validates the two raw critical forces but not the combined Ncr. It rejects zero,
        /// negative or NaN values of Fy, GammaM1, Ncr_TF and Ncr_T, and a missing section or
        /// material.
        /// </summary>
        protected virtual bool CheckInput()
        {
            if (BeamSection.Section == null)
                return false;
            if (BeamSection.Material == null)
                return false;
            if (BeamSection.Fy <= 0)
                return false;
            if (double.IsNaN(BeamSection.Fy))
                return false;
            if (GammaM1 <= 0)
                return false;
            if (double.IsNaN(GammaM1))
                return false;
            if (Ncr_TF <= 0)
                return false;
            if (double.IsNaN(Ncr_TF))
                return false;
            if (Ncr_T <= 0)
                return false;
            if (double.IsNaN(Ncr_T))
                return false;

            return true;
        }


    }
}

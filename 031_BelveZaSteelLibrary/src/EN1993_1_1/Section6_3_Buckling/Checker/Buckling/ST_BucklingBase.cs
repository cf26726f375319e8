/*
 * Provides the shared flexural buckling check for one beam section against a given critical force
 * Ncr, about the strong or the weak axis. The constructor validates the inputs and then applies
 * the NEd/Ncr ratio test. If buckling must be considered, it computes the buckling length and
 * builds Section6_3_1, whose reduction factor decides between its utilization and a not-prone
 * result. The final tuple from GetCalculationParameters sets Calculated, Utilization and
 * ErrorMessage. Its fallback message names the Ncr = 0 case specially.
 */
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.Buckling
{
    public abstract class ST_BucklingBase : ISteelCalculation
    {
        public abstract int EquationNo { get; }
        public abstract string Description { get; }
        public string Message { get; } = "";
        public bool IsProneToBuckling { get; } = true;
        public bool Calculated { get; } = false;

        /// <summary>
        /// Ncr comes from the caller for the chosen axis, and isStrongAxisBuckling selects Iy or Iz
        /// for the buckling length.
        /// </summary>
        internal ST_BucklingBase(BeamSection beamSection,
            double gammaM1, double Ncr, bool isStrongAxisBuckling)
        {
            BeamSection = beamSection;
            GammaM1 = gammaM1;
            this.Ncr = Ncr;

            // Ls and Section6_3_1 keep their defaults (0 and null) unless validation and the ratio
            // test both pass.
            ValidInput = CheckInput();

            if (ValidInput)
            {
                if(Section6_3_1.IsCheckRelevantAcc6_3_1_2_4_NEdRatioCheck(beamSection.SectionalForce.NEd, Ncr) == false)
                {
                    Utilization = 0;
                    IsProneToBuckling = false;
                    // The displayed ratio is |NEd / Ncr| with three decimals. Example: NEd = -30,
                    // Ncr = 1000 shows 0.030.
                    Message = "N_{Ed}/N_{cr}=" + (Math.Abs(beamSection.SectionalForce.NEd / Ncr)).ToString("N3") + "≤ 0.04 - The beam is not prone to buckling.";
                }
                else
                {
                    // Ls is computed before Section6_3_1 is created, and only in this branch.
                    // Validation has already guaranteed that Ncr > 0 for the division.
                    Ls = GetLs(isStrongAxisBuckling);
                    Section6_3_1 = Section6_3_1.Create(BeamSection, Ncr, GammaM1, isStrongAxisBuckling);

                    // A Chi below 1 takes the computed utilization. A Chi of 1 or more gives zero
                    // utilization. A NaN Chi matches neither branch.
                    if (Section6_3_1.Eq6_49_Chi.Chi < 1.0)
                    {
                        Utilization = Section6_3_1.Utilization;
                    }
                    else if (Section6_3_1.Eq6_49_Chi.Chi >= 1.0)
                    {
                        Utilization = 0;
                        IsProneToBuckling = false;
                        Message = "χ ≥ 1.0 - The structure is not prone to buckling.";
                    }
                }
            }

            var message = "Buckling is not checked.";

            // Only an exact zero changes the message. Because validation rejects Ncr ≤ 0, this
            // text belongs to the invalid-input path.
            if (Ncr == 0)
                message = "Ncr = 0 - The structure is unstable with respect to buckling.";

            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters( message);
        }
        
        public BeamSection BeamSection { get; }
        public double GammaM1 { get; }
        public double Ncr { get; }

        public string EquationDescription => $"ST{EquationNo}";
        public EquationType EquationType => EquationType.StabilityCheck;
        public string ErrorMessage { get; }
        public bool ValidInput { get; }
        public double Ls { get; }
        public Section6_3_1? Section6_3_1 { get;}
        public double Utilization { get;}
        /// <summary>
        /// Returns empty text while buckling is considered. Otherwise it prefixes the stored
        /// not-prone message with Ncr, converted for display.
        /// </summary>
        public string GetMessage(IUnitConverter<Force> unitConverter)
        {
            if (IsProneToBuckling)
                return "";

            var message = "N_{cr} = " + unitConverter.GetDisplayString(Ncr) + " ⇒ " + Message;

            return message;
        }
        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
        {            
            return "u = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }
        
        /// <summary>
        /// Inverts the Euler formula Ncr = π²EI/L² to get L. Example: E = 210000, I = 1e7 and Ncr ≈
        /// 2.0726e7 give Ls² = 1e6 and Ls = 1000, in whatever consistent units the inputs use.
        /// </summary>
        private double GetLs(bool isStrongAxisBuckling)
        {
            var pi2 = Math.Pow(Math.PI, 2);
            var E = BeamSection.Material.E;
            var I = isStrongAxisBuckling ? BeamSection.Section.Iy : BeamSection.Section.Iz;

            double Ls = Math.Sqrt(pi2 * E * I / Ncr);
            return Ls;
        }
       

        /// <summary>
        /// Rejects a missing section or material, and any zero, negative or NaN Fy, GammaM1 or Ncr.
        /// BeamSection itself is dereferenced without a null check.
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
            if (Ncr <= 0)
                return false;
            if (double.IsNaN(Ncr))
                return false;

            return true;
        }


    }
}

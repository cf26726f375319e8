/*
 * Shared calculation for the fire bending-and-shear checks. The constructor stores the inputs,
 * reads MyEd, VzEd and fy from the beam section, and asks the subclass's CheckInput whether to
 * calculate. On valid input, the shear resistance VfiRd gives the shear reduction factor rho, and
 * rho reduces the bending capacity. Eq4_8 turns that capacity into MfiRd using ky_Theta and the
 * partial factors, and MyEd is compared with MfiRd to get the utilization. Subclasses choose the
 * shear source through GetShearBase or by overriding GetVfiRd.
 */
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_1_General;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Shear;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.BendingAndShearResistance;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.MomentResistance;
using BelveZa.Steel.Library.Enums;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndShear
{
    public abstract class FR_BendingAndShearBase : Models.Interfaces.ISteelCalculation
    {
        public abstract int EquationNo { get; protected set; }
        public abstract string Description { get; protected set; }

        protected abstract FR_ShearBase? GetShearBase();
        
        public bool Calculated { get; } = false;
        /// <summary>
        /// Both reduction factors default to NaN. The subclasses shown pass ky_Theta, and the
        /// calculation below reads only ky_Theta.
        /// </summary>
        internal FR_BendingAndShearBase(BeamSection beamSection, double gammaM0, double gammaMfi, double ky_Theta = double.NaN, double kp02_Theta = double.NaN)
        {
            BeamSection = beamSection;
            MyEd = BeamSection.SectionalForce.MyEd;
            VzEd = BeamSection.SectionalForce.VzEd;
            Fy = BeamSection.Fy;
            this.ky_Theta = ky_Theta;
            this.kp02_Theta = kp02_Theta;
            GammaM0 = gammaM0;
            GammaMfi = gammaMfi;

            // CheckInput is virtual and runs during construction, so overrides may rely only on
            // the properties assigned above.
            ValidInput = CheckInput();

            if (ValidInput)
            {
                // GetShearBase must run before GetVfiRd, because the default GetVfiRd reads
                // FR_ShearBase.
                FR_ShearBase = GetShearBase();
                VfiRd = GetVfiRd();
                // Each step feeds the next: VfiRd sets rho, rho enters the reduced-fy bending
                // capacity, and that capacity is the input to the fire moment resistance.
                Eq_RhoShear = new Eq_RhoShear(VzEd, VfiRd);
                Eq_BendingAndShearCapacity = 
                    new Eq_BendingAndShearCapacity(BeamSection, Fy, Eq_RhoShear.rho, GammaM0);
                MRdReducedFy = Eq_BendingAndShearCapacity.MRdReducedFy;
                Eq4_8_MomentResistance = new Eq4_8_MomentResistance(MRdReducedFy, GammaM0, GammaMfi, ky_Theta);
                MfiRd = Eq4_8_MomentResistance.MfiRd;

                Eq4_1_Utilization =
                    new Eq4_1_Utilization(MyEd, MfiRd, "M_{Ed}", @"M_{fi,\theta,Rd}");
                Utilization = Eq4_1_Utilization.Utilization;
            }

            (Calculated, Utilization, ErrorMessage) =
                Models.Interfaces.ISteelCalculationExtension.GetCalculationParameters(this,
                "Bending and Shear is not checked");
        }

        public BeamSection BeamSection { get; }
        public double MyEd { get; }
        public double VzEd { get; }
        public double Fy { get; }
        public double ky_Theta { get; }
        public double kp02_Theta { get; }
        public double GammaM0 { get; }
        public double GammaMfi { get; }
        public string EquationDescription => $"FR{EquationNo}";

        public EquationType EquationType => EquationType.FireCrossSectionCheck;

        public string ErrorMessage { get; }

        /// <summary>
        /// When ValidInput is false, the nullable equation objects stay null and the numeric
        /// results keep their defaults. The shared helper then sets Calculated, Utilization and
        /// ErrorMessage.
        /// </summary>
        public bool ValidInput { get; }
        public FR_ShearBase? FR_ShearBase { get; }
        public Eq_RhoShear? Eq_RhoShear { get; }
        public Eq_BendingAndShearCapacity? Eq_BendingAndShearCapacity { get; }
        public Eq4_8_MomentResistance? Eq4_8_MomentResistance { get; }
        public Eq4_1_Utilization? Eq4_1_Utilization { get; }
        public double VfiRd { get; }
        public double MRdReducedFy { get; }
        public double MfiRd { get; }
        public double Utilization { get; }

        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
        {
            return @"u = " + BelveZa.Steel.Library.Helpers.DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }

        protected virtual double GetVfiRd()
        {
            return FR_ShearBase!.VfiRd;
        }

        /// <summary>
        /// Rejects a missing section or material, and any fy, gammaM0 or gammaMfi that is zero,
        /// negative or NaN. NaN needs its own test because every comparison with NaN is false.
        /// </summary>
        protected virtual bool CheckInput()
        {
            if(BeamSection.Section == null)
                return false;

            if(BeamSection.Material == null)
                return false;

            if(BeamSection.Fy <= 0)
                return false;

            if(double.IsNaN(BeamSection.Fy))
                return false;

            if(GammaM0 <= 0)
                return false;

            if(double.IsNaN(GammaM0))
                return false;
            
            if(GammaMfi <= 0)
                return false;

            if(double.IsNaN(GammaMfi))
                return false;

            return true;
        }
    }
}

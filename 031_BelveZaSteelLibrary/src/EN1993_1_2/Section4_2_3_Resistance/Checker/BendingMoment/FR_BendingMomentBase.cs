/*
 * Shared calculation for the fire bending-moment checks about a single axis. The constructor
 * stores the design moment and inputs, then runs the subclass's CheckInput. Only on valid input
 * does it ask GetMomentResistance for the subclass's resistance equation, read its MfiRd, and
 * compare MEd with it to get the utilization. A shared helper then sets Calculated, Utilization
 * and ErrorMessage from the result.
 */
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_1_General;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.MomentResistance;
using BelveZa.Steel.Library.Enums;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingMoment
{
    public abstract class FR_BendingMomentBase : Models.Interfaces.ISteelCalculation
    {
        public abstract int EquationNo { get; protected set; }
        public abstract string Description { get; protected set; }

        protected abstract IEq_MomentResistance GetMomentResistance();
        
        public bool Calculated { get; } = false;
        /// <summary>
        /// MEd is passed in so each subclass can pick the axis. Each subclass supplies the
        /// reduction factor its equation uses, and the other factor stays NaN.
        /// </summary>
        internal FR_BendingMomentBase(BeamSection beamSection, double gammaM0, double gammaMfi, double MEd, double ky_Theta = double.NaN, double kp02_Theta = double.NaN)
        {
            BeamSection = beamSection;
            this.MEd = MEd;
            Fy = BeamSection.Fy;
            this.ky_Theta = ky_Theta;
            this.kp02_Theta = kp02_Theta;
            GammaM0 = gammaM0;
            GammaMfi = gammaMfi;

            // Runs the overridden CheckInput inside the constructor, after all the inputs it reads
            // have been assigned.
            ValidInput = CheckInput();

            if (ValidInput)
            {
                Eq_MomentResistance = GetMomentResistance();
                MfiRd = Eq_MomentResistance.MfiRd;

                Eq4_1_Utilization =
                    new Eq4_1_Utilization(MEd, MfiRd, "M_{Ed}", @"M_{ fi,\theta,Rd}");
                Utilization = Eq4_1_Utilization.Utilization;
            }

            (Calculated, Utilization, ErrorMessage) =
                Models.Interfaces.ISteelCalculationExtension.GetCalculationParameters(this,
                "Bending Moment is not checked");
        }

        public BeamSection BeamSection { get; }
        public double MEd { get; }
        public double Fy { get; }
        public double ky_Theta { get; }
        public double kp02_Theta { get; }
        public double GammaM0 { get; }
        public double GammaMfi { get; }

        public string EquationDescription => $"FR{EquationNo}";

        public EquationType EquationType => EquationType.FireCrossSectionCheck;

        public string ErrorMessage { get; }

        public bool ValidInput { get; }
        /// <summary>
        /// Eq_MomentResistance and Eq4_1_Utilization are assigned only when ValidInput is true, so
        /// readers should test ValidInput first.
        /// </summary>
        public IEq_MomentResistance Eq_MomentResistance { get; }
        public Eq4_1_Utilization Eq4_1_Utilization { get; }
        public double MfiRd { get; }
        public double Utilization { get; }

        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
        {
            return @"u = " + BelveZa.Steel.Library.Helpers.DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }

        /// <summary>
        /// Rejects a missing section or material, and a zero, negative or NaN fy, gammaM0 or
        /// gammaMfi. The NaN tests are separate because NaN fails every comparison.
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

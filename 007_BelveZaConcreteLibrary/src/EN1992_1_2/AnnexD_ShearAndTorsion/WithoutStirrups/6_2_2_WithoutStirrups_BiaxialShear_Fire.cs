/*
 * Checks shear capacity of a beam without stirrups under biaxial shear in fire. The biaxial class
 * validates the fire partial factors, VyEd, VzEd and the section. It then has the design code from
 * DesignSettings build the Y and Z calculations. Each of these reduces the section for fire in its
 * base constructor and supplies its own shear component, bending calculator and web width. The two
 * design shears and VRd_c values are combined into one utilization, reported with the calculated
 * flag and error message.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithoutStirrups;
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Library;
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Library.Models;

namespace BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion.WithoutStirrups
{
    public class Section6_2_2_WithoutStirrups_BiaxialShear_Fire : IConcreteCalculation
    {
        public double Utilization { get; } = double.NaN;
        public bool Calculated { get; } = false;
        public string Description { get; } = "Biaxial Shear Capacity (EN 1992-1-2 D.3)";
        public bool ValidInput { get; } = false;
        public int EquationNo { get; } = 3032;
        internal Section6_2_2_WithoutStirrups_BiaxialShear_Fire(BeamSection beamSection, FireSettings fireSettings, DesignSettings designSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers)
        {
            BeamSection = beamSection;
            ConcreteSection = beamSection.ConcreteSection;
            // Kept because both the axis factories and the axis base constructor take
            // DesignSettings.
            DesignSettings = designSettings;            
            FireSettings = fireSettings;
            GammaC = fireSettings.GammaCfi;
            GammaS = fireSettings.GammaSfi;
            CotTheta = BeamSection.CotTheta;

            // Runs before the axis calculations are requested, and they are requested whatever it
            // returns.
            ValidInput = CheckInput();

            // The design code decides which Y-axis calculation to return. It receives the
            // unreduced beamSection, and the reduction happens in the axis base constructor.
            Section6_2_2_WithoutStirrups_YAxis_Fire = DesignSettings.DesignCode.GetSection6_2_2_WithoutStirrups_YAxis_Fire(BeamSection, FireSettings, DesignSettings, reducedConcreteSectionHelpers);
            Section6_2_2_WithoutStirrups_ZAxis_Fire = DesignSettings.DesignCode.GetSection6_2_2_WithoutStirrups_ZAxis_Fire(BeamSection, FireSettings, DesignSettings, reducedConcreteSectionHelpers);
            // The capacity here is each axis's VRd_c, passed in the order Y shear, Z shear, Y
            // capacity, Z capacity.
            Eq_BiaxialShearUtilization = new Eq_BiaxialShearUtilization(Section6_2_2_WithoutStirrups_YAxis_Fire.VEd, Section6_2_2_WithoutStirrups_ZAxis_Fire.VEd, Section6_2_2_WithoutStirrups_YAxis_Fire.VRd_c, Section6_2_2_WithoutStirrups_ZAxis_Fire.VRd_c);
            // Set here so that the object handed to GetCalculationParameters on the next statement
            // already carries the combined utilization. The tuple from that call then gives the
            // final Calculated, Utilization and ErrorMessage.
            Utilization = Eq_BiaxialShearUtilization.Utilization;

            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters(errorMessage: "Shear is not checked");
        }
        public BeamSection BeamSection { get; }
        public IConcreteSection ConcreteSection { get; }
        public DesignSettings DesignSettings { get; }        
        public FireSettings FireSettings { get; }
        public double GammaC { get; }
        public double GammaS { get; }
        public double CotTheta { get; }
        public Section6_2_2_WithoutStirrups_YAxis_Fire Section6_2_2_WithoutStirrups_YAxis_Fire { get; }
        public Section6_2_2_WithoutStirrups_ZAxis_Fire Section6_2_2_WithoutStirrups_ZAxis_Fire { get; }
        public Eq_BiaxialShearUtilization Eq_BiaxialShearUtilization { get; }
        public string ErrorMessage { get; }
        /// <summary>
        /// Returns false for a zero or negative fire partial factor, a zero VyEd or VzEd, or a
        /// missing section, checked in that order. Example: GammaCfi = 1.0, GammaSfi = 1.0, VyEd =
        /// 30, VzEd = 20 with a section present gives true.
        /// </summary>
        private bool CheckInput()
        {
            if (GammaS <= 0) return false;
            else if (GammaC <= 0) return false;
            else if (BeamSection.SectionalForce.VyEd == 0) return false;
            else if (BeamSection.SectionalForce.VzEd == 0) return false;
            else if(ConcreteSection == null) return false;
            else return true;
        }
    }

    /// <summary>
    /// Swaps in the fire-reduced section before the general no-stirrup check runs and forwards the
    /// design settings. Equation number 3032 matches the biaxial class.
    /// </summary>
    public abstract class Section6_2_2_WithoutStirrups_Fire_Base : Section6_2_2_WithoutStirrups_Base
    {
        public override int EquationNo { get; } = 3032;
        internal Section6_2_2_WithoutStirrups_Fire_Base(BeamSection beamSection, FireSettings fireSettings, DesignSettings designSettings, double VEd, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers) 
            : base(reducedConcreteSectionHelpers.GetBeamSectionFire(beamSection), fireSettings, designSettings, VEd)
        {
        }
    }

    public class Section6_2_2_WithoutStirrups_YAxis_Fire : Section6_2_2_WithoutStirrups_Fire_Base
    {
        public override string Description { get; } = "Shear Capacity Y-Axis (EN 1992-1-2 D.3)";
        /// <summary>
        /// Passes VyEd, the same component CheckInput tests, as this axis's design shear.
        /// </summary>
        internal Section6_2_2_WithoutStirrups_YAxis_Fire(BeamSection beamSection, FireSettings fireSettings, DesignSettings designSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers) 
            : base(beamSection, fireSettings, designSettings, beamSection.SectionalForce.VyEd, reducedConcreteSectionHelpers)
        {
        }
        /// <summary>
        /// Y shear pairs with bending about z, so the calculator uses NEd and MzEd with the fire
        /// partial factors and AlphaCC.
        /// </summary>
        protected override ConcreteSectionCalculator GetConcreteSectionCalculator()
        {
            return ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMzBending(GammaC, GammaS, BeamSection.SectionalForce.NEd,
                                                                                                                  BeamSection.SectionalForce.MzEd, BeamSection.SectionalForce.MzEdValueType, AlphaCC);
        }
        /// <summary>
        /// Web width for Y shear, taken from the inherited ConcreteSection.
        /// </summary>
        protected override double GetBw()
        {            
            return ConcreteSection.GetBwShearY();
        }
    }

    public class Section6_2_2_WithoutStirrups_ZAxis_Fire : Section6_2_2_WithoutStirrups_Fire_Base
    {
        public override string Description { get; } = "Shear Capacity Z-Axis (EN 1992-1-2 D.3)";
        internal Section6_2_2_WithoutStirrups_ZAxis_Fire(BeamSection beamSection, FireSettings fireSettings, DesignSettings designSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers) 
            : base(beamSection, fireSettings, designSettings, beamSection.SectionalForce.VzEd, reducedConcreteSectionHelpers)
        {
        }
        /// <summary>
        /// Z shear pairs with bending about y, using MyEd and its value type.
        /// </summary>
        protected override ConcreteSectionCalculator GetConcreteSectionCalculator()
        {
            return ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMyBending(GammaC, GammaS, BeamSection.SectionalForce.NEd,
                                                                                                                  BeamSection.SectionalForce.MyEd, BeamSection.SectionalForce.MyEdValueType, AlphaCC);
        }
        protected override double GetBw()
        {            
            return ConcreteSection.GetBwShearZ();
        }
    }
}

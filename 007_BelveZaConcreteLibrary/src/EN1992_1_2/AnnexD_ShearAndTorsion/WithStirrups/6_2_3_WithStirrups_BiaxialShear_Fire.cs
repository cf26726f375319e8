/*
 * Checks stirrup capacity of a beam under biaxial shear in fire. It follows the same path as the
 * concrete variant: validate the factors, shears and section, build one fire-reduced calculation
 * per axis, then combine the two design shears and VRd_s values into one utilization. Here the
 * shear components are Vy2 and Vz2 rather than VyEd and VzEd. No design code is taken, and each
 * axis supplies its stirrup area instead of a web width.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups;
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Library;
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_3_CrackControl;
using BelveZa.Library.Models;

namespace BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion.WithStirrups
{
    public class Section6_2_3_WithStirrups_BiaxialShear_Fire : IConcreteCalculation
    {
        public double Utilization { get; } = double.NaN;
        public bool Calculated { get; } = false;
        public string Description { get; } = "Biaxial Shear Capacity - Stirrups (EN 1992-1-2 D.3)";
        public bool ValidInput { get; } = false;
        public int EquationNo { get; } = 3030;
        internal Section6_2_3_WithStirrups_BiaxialShear_Fire(BeamSection beamSection, FireSettings fireSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers)
        {
            BeamSection = beamSection;
            ConcreteSection = beamSection.ConcreteSection;
            FireSettings = fireSettings;
            GammaC = fireSettings.GammaCfi;
            GammaS = fireSettings.GammaSfi;
            CotTheta = BeamSection.CotTheta;

            // Validation comes before the axis calculations, which are built whatever it returns.
            ValidInput = CheckInput();

            Section6_2_3_WithStirrups_YAxis_Fire = new Section6_2_3_WithStirrups_YAxis_Fire(BeamSection, FireSettings, reducedConcreteSectionHelpers);
            Section6_2_3_WithStirrups_ZAxis_Fire = new Section6_2_3_WithStirrups_ZAxis_Fire(BeamSection, FireSettings, reducedConcreteSectionHelpers);
            // Each axis's VRd_s is the capacity used, passed in the order Y shear, Z shear, Y
            // capacity, Z capacity.
            Eq_BiaxialShearUtilization = new Eq_BiaxialShearUtilization(Section6_2_3_WithStirrups_YAxis_Fire.VEd, Section6_2_3_WithStirrups_ZAxis_Fire.VEd, Section6_2_3_WithStirrups_YAxis_Fire.VRd_s, Section6_2_3_WithStirrups_ZAxis_Fire.VRd_s);
            // Set here so that the object handed to GetCalculationParameters on the next statement
            // already carries the combined utilization. The tuple from that call then gives the
            // final Calculated, Utilization and ErrorMessage.
            Utilization = Eq_BiaxialShearUtilization.Utilization;

            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters(errorMessage: "Shear is not checked");
        }
        public BeamSection BeamSection { get; }
        public IConcreteSection ConcreteSection { get; }
        public FireSettings FireSettings { get; }
        public double GammaC { get; }
        public double GammaS { get; }
        public double CotTheta { get; }
        public Section6_2_3_WithStirrups_YAxis_Fire Section6_2_3_WithStirrups_YAxis_Fire { get; }
        public Section6_2_3_WithStirrups_ZAxis_Fire Section6_2_3_WithStirrups_ZAxis_Fire { get; }
        public Eq_BiaxialShearUtilization Eq_BiaxialShearUtilization { get; }
        public string ErrorMessage { get; }
        /// <summary>
        /// Tests Vy2 and Vz2, the same components the axis classes pass as VEd, so a zero in either
        /// makes the input invalid. For example, Vy2 = 0 with Vz2 = 25 returns false even though Z
        /// carries shear.
        /// </summary>
        private bool CheckInput()
        {
            if (GammaS <= 0) return false;
            else if (GammaC <= 0) return false;
            else if (BeamSection.SectionalForce.Vy2 == 0) return false;
            else if (BeamSection.SectionalForce.Vz2 == 0) return false;
            else if (ConcreteSection == null) return false;
            else return true;
        }
    }

    /// <summary>
    /// Reduces the section for fire before the general stirrup check runs, and shares equation
    /// number 3030 with the biaxial class.
    /// </summary>
    public abstract class Section6_2_3_WithStirrups_Fire_Base : Section6_2_3_WithStirrups_Base
    {
        public override int EquationNo { get; } = 3030;
        internal Section6_2_3_WithStirrups_Fire_Base(BeamSection beamSection, FireSettings fireSettings, double VEd, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers) 
            : base(reducedConcreteSectionHelpers.GetBeamSectionFire(beamSection), fireSettings, VEd)
        {
        }
    }

    public class Section6_2_3_WithStirrups_YAxis_Fire : Section6_2_3_WithStirrups_Fire_Base
    {
        public override string Description { get; } = "Shear Capacity - Stirrups Y-Axis (EN 1992-1-2 D.3)";
        /// <summary>
        /// Vy2 is the design shear for this axis, matching the component that CheckInput tests.
        /// </summary>
        internal Section6_2_3_WithStirrups_YAxis_Fire(BeamSection beamSection, FireSettings fireSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers) 
            : base(beamSection, fireSettings, beamSection.SectionalForce.Vy2, reducedConcreteSectionHelpers)
        {
        }
        /// <summary>
        /// The stirrup area for Y shear is read from the inherited BeamSection.ConcreteSection,
        /// while the bending calculator below uses the inherited ConcreteSection.
        /// </summary>
        protected override double GetAsw()
        {
            return BeamSection.ConcreteSection.GetAswYShear();
        }
        /// <summary>
        /// Y shear goes with bending about z, so the calculator is built from NEd and MzEd with the
        /// fire partial factors and AlphaCC.
        /// </summary>
        protected override ConcreteSectionCalculator GetConcreteSectionCalculator()
        {
            return ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMzBending(GammaC, GammaS, BeamSection.SectionalForce.NEd,
                                                                                                                  BeamSection.SectionalForce.MzEd, BeamSection.SectionalForce.MzEdValueType, AlphaCC);
        }
    }

    public class Section6_2_3_WithStirrups_ZAxis_Fire : Section6_2_3_WithStirrups_Fire_Base
    {
        public override string Description { get; } = "Shear Capacity - Stirrups Z-Axis (EN 1992-1-2 D.3)";
        internal Section6_2_3_WithStirrups_ZAxis_Fire(BeamSection beamSection, FireSettings fireSettings, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers) 
            : base(beamSection, fireSettings, beamSection.SectionalForce.Vz2, reducedConcreteSectionHelpers)
        {
        }
        /// <summary>
        /// Stirrup area for Z shear, paired with the My bending calculator below.
        /// </summary>
        protected override double GetAsw()
        {
            return BeamSection.ConcreteSection.GetAswZShear();
        }
        protected override ConcreteSectionCalculator GetConcreteSectionCalculator()
        {
            return ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMyBending(GammaC, GammaS, BeamSection.SectionalForce.NEd,
                                                                                                                  BeamSection.SectionalForce.MyEd, BeamSection.SectionalForce.MyEdValueType, AlphaCC);
        }
    }
}

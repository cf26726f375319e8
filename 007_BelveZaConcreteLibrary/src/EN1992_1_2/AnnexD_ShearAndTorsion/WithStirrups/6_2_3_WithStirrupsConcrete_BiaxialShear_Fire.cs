/*
 * Checks concrete shear capacity of a beam with stirrups under biaxial shear in fire. The biaxial
 * class validates the partial factors, shear components and section, then builds one calculation
 * per axis. Each axis class reduces the section for fire in its base constructor and supplies its
 * own shear component, bending calculator and web width to the general check. The two design
 * shears and VRd_max values are combined into one utilization, which is reported with the
 * calculated flag and error message.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups;
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Concrete.Library.Enums;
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
    public class Section6_2_3_WithStirrupsConcrete_BiaxialShear_Fire : IConcreteCalculation
    {
        public double Utilization { get; } = double.NaN;
        public bool Calculated { get; } = false;
        public string Description { get; } = "Biaxial Shear Capacity - Concrete (EN 1992-1-2 D.3)";
        public bool ValidInput { get; } = false;
        public int EquationNo { get; } = 3031;
        internal Section6_2_3_WithStirrupsConcrete_BiaxialShear_Fire(BeamSection beamSection, FireSettings fireSettings, DesignCode designCode, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers)
        {
            BeamSection = beamSection;
            ConcreteSection = beamSection.ConcreteSection;
            DesignCode = designCode;
            FireSettings = fireSettings;
            // The partial factors are the fire values from FireSettings, and CheckInput rejects
            // either one being zero or negative.
            GammaC = fireSettings.GammaCfi;
            GammaS = fireSettings.GammaSfi;
            CotTheta = BeamSection.CotTheta;

            // CheckInput runs before the axis calculations are built and reads the fields set
            // above. The axis calculations are built whatever it returns.
            ValidInput = CheckInput();            

            // The unreduced beamSection is passed on, and each axis class reduces it itself
            // through reducedConcreteSectionHelpers.
            Section6_2_3_WithStirrupsConcrete_YAxis_Fire = new Section6_2_3_WithStirrupsConcrete_YAxis_Fire(BeamSection, FireSettings, DesignCode, reducedConcreteSectionHelpers);
            Section6_2_3_WithStirrupsConcrete_ZAxis_Fire = new Section6_2_3_WithStirrupsConcrete_ZAxis_Fire(BeamSection, FireSettings, DesignCode, reducedConcreteSectionHelpers);
            // The arguments go in the order Y shear, Z shear, Y capacity, Z capacity. Swapping a
            // pair would combine one axis's force with the other axis's capacity.
            Eq_BiaxialShearUtilization = new Eq_BiaxialShearUtilization(Section6_2_3_WithStirrupsConcrete_YAxis_Fire.VEd, Section6_2_3_WithStirrupsConcrete_ZAxis_Fire.VEd, Section6_2_3_WithStirrupsConcrete_YAxis_Fire.VRd_max, Section6_2_3_WithStirrupsConcrete_ZAxis_Fire.VRd_max);
            // Set here so that the object handed to GetCalculationParameters on the next statement
            // already carries the combined utilization. The tuple from that call then gives the
            // final Calculated, Utilization and ErrorMessage.
            Utilization = Eq_BiaxialShearUtilization.Utilization;

            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters(errorMessage: "Shear is not checked");
        }
        public BeamSection BeamSection { get; }
        public IConcreteSection ConcreteSection { get; }
        public DesignCode DesignCode { get; }
        public FireSettings FireSettings { get; }
        public double GammaC { get; }
        public double GammaS { get; }
        public double CotTheta { get; }
        public Section6_2_3_WithStirrupsConcrete_YAxis_Fire Section6_2_3_WithStirrupsConcrete_YAxis_Fire { get; }
        public Section6_2_3_WithStirrupsConcrete_ZAxis_Fire Section6_2_3_WithStirrupsConcrete_ZAxis_Fire { get; }
        public Eq_BiaxialShearUtilization Eq_BiaxialShearUtilization { get; }
        public string ErrorMessage { get; }
        /// <summary>
        /// Returns false for a zero or negative fire partial factor, a zero VyEd or VzEd, or a
        /// missing section. Example: VyEd = 40 with VzEd = 0 gives false, because both components
        /// must be non-zero.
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
    /// Swaps in the fire-reduced section before the general concrete shear check runs, and gives
    /// both axes the biaxial class's equation number 3031.
    /// </summary>
    public abstract class Section6_2_3_WithStirrupsConcrete_Fire_Base : Section6_2_3_WithStirrupsConcrete_Base
    {
        public override int EquationNo { get; } = 3031;
        internal Section6_2_3_WithStirrupsConcrete_Fire_Base(BeamSection beamSection, FireSettings fireSettings, DesignCode designCode, double VEd, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers) 
            : base(reducedConcreteSectionHelpers.GetBeamSectionFire(beamSection), fireSettings, designCode, VEd)
        {
        }
    }

    /// <summary>
    /// Shear along Y uses VyEd, the web width for Y shear, and a section calculator for bending
    /// about z with MzEd.
    /// </summary>
    public class Section6_2_3_WithStirrupsConcrete_YAxis_Fire : Section6_2_3_WithStirrupsConcrete_Fire_Base
    {
        public override string Description { get; } = "Shear Capacity - Concrete Y-Axis (EN 1992-1-2 D.3)";
        internal Section6_2_3_WithStirrupsConcrete_YAxis_Fire(BeamSection beamSection, FireSettings fireSettings, DesignCode designCode, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers) 
            : base(beamSection, fireSettings, designCode, beamSection.SectionalForce.VyEd, reducedConcreteSectionHelpers)
        {
        }
        /// <summary>
        /// Y shear is paired with bending about z, so the calculator is built from NEd and MzEd
        /// with the fire partial factors and the inherited AlphaCC.
        /// </summary>
        protected override ConcreteSectionCalculator GetConcreteSectionCalculator()
        {
            return ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMzBending(GammaC, GammaS, BeamSection.SectionalForce.NEd,
                                                                                                                  BeamSection.SectionalForce.MzEd, BeamSection.SectionalForce.MzEdValueType, AlphaCC);
        }

        protected override double GetBw()
        {
            return ConcreteSection.GetBwShearY();
        }
    }

    public class Section6_2_3_WithStirrupsConcrete_ZAxis_Fire : Section6_2_3_WithStirrupsConcrete_Fire_Base
    {
        public override string Description { get; } = "Shear Capacity - Concrete Z-Axis (EN 1992-1-2 D.3)";
        internal Section6_2_3_WithStirrupsConcrete_ZAxis_Fire(BeamSection beamSection, FireSettings fireSettings, DesignCode designCode, ReducedConcreteSectionHelpers reducedConcreteSectionHelpers) 
            : base(beamSection, fireSettings, designCode, beamSection.SectionalForce.VzEd, reducedConcreteSectionHelpers)
        {
        }
        /// <summary>
        /// Z shear is paired with bending about y; using MzEd here would take the moment from the
        /// wrong plane.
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

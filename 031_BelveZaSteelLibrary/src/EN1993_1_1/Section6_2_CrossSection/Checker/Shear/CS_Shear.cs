using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Shear
{
    /// <summary>
    /// Represents the shear resistance check of a cross section in accordance with
    /// EN 1993-1-1 Clause 6.2.6
    /// </summary>
    public class CS1030_ShearZ : CS_ShearBase, ISteelCalculation
    {
        /// <summary>
        /// Determines if this check is relevant for the given beam section
        /// </summary>
        /// <param name="beamSection">The beam section to check</param>
        /// <returns>True if shear check is needed, false otherwise</returns>
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            // A missing section makes the check not relevant instead of throwing when the shear
            // area is read below.
            if (beamSection.Section == null) return false;
            // CS1030 covers class 1 and class 2 only. CS1031 takes the complementary cases, so
            // each section gets at most one of the two z shear checks.
            if (beamSection.Classification != CrossSectionClassification.Class1 &&
                beamSection.Classification != CrossSectionClassification.Class2) return false;

            // Check if the shear area is not null or Nan
            if (Double.IsNaN(beamSection.Section.Av_Z)) return false;

            // Check if shear force Vz is present or if shear force Vz is 0
            if (beamSection.SectionalForce.VzEd == 0) return false;

            // Check if the section is a flat bar and if it is valid
            if (beamSection.Section.SteelSection is MiviZo.Steel.Library.Models.Sections.FlatBar flatBar && flatBar.b > flatBar.t) return false;

            // A flat bar is accepted only when b is not greater than t, which is the opposite
            // orientation from the y checks.
            return true;
        }

        /// <summary>
        /// Gets the equation identifier
        /// </summary>
        public override int EquationNo { get; protected set; } = 1030;

        /// <summary>
        /// Gets the description of the check
        /// </summary>
        public override string Description { get; protected set; } = "Shear Z-Axis (EN 1993-1-1 6.2.6) - Class 1 or 2";

        /// <summary>
        /// Initializes a new instance of the <see cref="CS1030_ShearZ"/> class
        /// </summary>
        /// <param name="beamSection">The beam section to check</param>
        /// <param name="gammaM0">Partial factor for resistance of cross-sections</param>
        internal CS1030_ShearZ(BeamSection beamSection, double gammaM0) : base(beamSection, gammaM0, true)
        {
            // VEd is set after the base constructor has already run the calculation, so the shear
            // calculation cannot depend on this property.
            this.VEd = beamSection.SectionalForce.VzEd;
        }

        /// <summary>
        /// Checks if all input parameters are valid
        /// </summary>
        /// <returns>True if inputs are valid, otherwise false</returns>
        protected override bool CheckInput()
        {
            // Base check
            if (!IsCheckRelevant(BeamSection)) return false;

            // Check if the shear area is not null
            if (BeamSection.Section.Av_Z <= 0) return false;

            // Check if the shear area is not Nan
            if (Double.IsNaN(BeamSection.Section.Av_Z)) return false;

            // Base check
            return base.CheckInput();
        }
    }

    /// <summary>
    /// Represents the shear resistance check of a cross section in accordance with
    /// EN 1993-1-1 Clause 6.2.6
    /// </summary>
    public class CS1031_ShearZ : CS_ShearBase, ISteelCalculation
    {
        /// <summary>
        /// Determines if this check is relevant for the given beam section
        /// </summary>
        /// <param name="beamSection">The beam section to check</param>
        /// <returns>True if shear check is needed, false otherwise</returns>
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            // CS1031 is the fallback for z shear. It rejects exactly the cases that CS1030 accepts
            // on classification and Av_Z, namely class 1 or 2 with a defined Av_Z.
            if (beamSection.Section == null) return false;
            // A class 1 or class 2 section with a NaN Av_Z still falls through to this check, so
            // the elastic route is used when no plastic shear area exists.
            if ((beamSection.Classification == CrossSectionClassification.Class1 ||
                 beamSection.Classification == CrossSectionClassification.Class2) 
                 && !Double.IsNaN(beamSection.Section.Av_Z)) return false;

            // Check if shear force Vz is present or if shear force Vz is 0
            if (beamSection.SectionalForce.VzEd == 0) return false;

            // Check if the section is a flat bar and if it is valid
            if (beamSection.Section.SteelSection is MiviZo.Steel.Library.Models.Sections.FlatBar flatBar && flatBar.b > flatBar.t) return false;

            // Reaching this line means the section is class 3 or 4, or has no usable Av_Z, and
            // carries nonzero Vz.
            return true;
        }

        /// <summary>
        /// Gets the equation identifier
        /// </summary>
        public override int EquationNo { get; protected set; } = 1031;

        /// <summary>
        /// Gets the description of the check
        /// </summary>
        public override string Description { get; protected set; } = "Shear Z-Axis (EN 1993-1-1 6.2.6) - Class 3 or 4";

        /// <summary>
        /// Initializes a new instance of the <see cref="CS1031_ShearZ"/> class
        /// </summary>
        /// <param name="beamSection">The beam section to check</param>
        /// <param name="gammaM0">Partial factor for resistance of cross-sections</param>
        internal CS1031_ShearZ(BeamSection beamSection, double gammaM0) : base(beamSection, gammaM0, true)
        {
            // This runs after the base constructor has computed the utilization, so VEd is for
            // reporting only.
            this.VEd = beamSection.SectionalForce.VzEd;
        }

        /// <summary>
        /// Checks if all input parameters are valid
        /// </summary>
        /// <returns>True if inputs are valid, otherwise false</returns>
        protected override bool CheckInput()
        {
            // Base check
            if (!IsCheckRelevant(BeamSection)) return false;

            // Check if stress points are null
            if (BeamSection.Section.StressPoints == null) return false;

            // Check if there are no stress points
            if (!(BeamSection.Section.StressPoints.Count > 0)) return false;

            // Check if there are stress points with Nan value as thickness
            if (!BeamSection.Section.StressPoints.TrueForAll(item => !Double.IsNaN(item.t))) return false;

            // Check if there are stress points with Nan value as shear area (Sy)
            if (!BeamSection.Section.StressPoints.TrueForAll(item => !Double.IsNaN(item.Sy))) return false;

            // Check if there are stress points with shear area/thickness < 0
            if (!BeamSection.Section.StressPoints.TrueForAll(item => Math.Abs(item.Sy) / item.t >= 0)) return false;

            // Base check
            return base.CheckInput();
        }
    }

    /// <summary>
    /// Represents the shear resistance check of a cross section in accordance with
    /// EN 1993-1-1 Clause 6.2.6
    /// </summary>
    public class CS1032_ShearY : CS_ShearBase, ISteelCalculation
    {
        /// <summary>
        /// Determines if this check is relevant for the given beam section
        /// </summary>
        /// <param name="beamSection">The beam section to check</param>
        /// <returns>True if shear check is needed, false otherwise</returns>
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            // The y direction mirrors CS1030, using Av_Y and VyEd in place of the z values.
            if (beamSection.Section == null) return false;
            if (beamSection.Classification != CrossSectionClassification.Class1 &&
                beamSection.Classification != CrossSectionClassification.Class2) return false;

            // Check if the shear area is not null or Nan
            if (Double.IsNaN(beamSection.Section.Av_Y)) return false;

            // Check if shear force Vy is present or if shear force Vy is 0
            if (beamSection.SectionalForce.VyEd == 0) return false;

            // Check if the section is a flat bar and if it is valid
            if (beamSection.Section.SteelSection is MiviZo.Steel.Library.Models.Sections.FlatBar flatBar && flatBar.t > flatBar.b) return false;

            // Here a flat bar is rejected when t is greater than b, the reverse of the z checks,
            // so each orientation is checked about its own axis.
            return true;
        }

        /// <summary>
        /// Gets the equation identifier
        /// </summary>
        public override int EquationNo { get; protected set; } = 1032;

        /// <summary>
        /// Gets the description of the check
        /// </summary>
        public override string Description { get; protected set; } = "Shear Y-Axis (EN 1993-1-1 6.2.6) - Class 1 or 2";

        /// <summary>
        /// Initializes a new instance of the <see cref="CS1032_ShearY"/> class
        /// </summary>
        /// <param name="beamSection">The beam section to check</param>
        /// <param name="gammaM0">Partial factor for resistance of cross-sections</param>
        internal CS1032_ShearY(BeamSection beamSection, double gammaM0) : base(beamSection, gammaM0, false)
        {
            // The false passed to the base constructor selects the y direction; VEd is taken from
            // VyEd to match it.
            this.VEd = beamSection.SectionalForce.VyEd;
        }

        /// <summary>
        /// Checks if all input parameters are valid
        /// </summary>
        /// <returns>True if inputs are valid, otherwise false</returns>
        protected override bool CheckInput()
        {
            // Base check
            if (!IsCheckRelevant(BeamSection)) return false;

            // Check if the shear area is not null
            if (BeamSection.Section.Av_Y <= 0) return false;

            // Check if the shear area is not Nan
            if (Double.IsNaN(BeamSection.Section.Av_Y)) return false;

            // Base check
            return base.CheckInput();
        }
    }

    /// <summary>
    /// Represents the shear resistance check of a cross section in accordance with
    /// EN 1993-1-1 Clause 6.2.6
    /// </summary>
    public class CS1033_ShearY : CS_ShearBase, ISteelCalculation
    {
        /// <summary>
        /// Determines if this check is relevant for the given beam section
        /// </summary>
        /// <param name="beamSection">The beam section to check</param>
        /// <returns>True if shear check is needed, false otherwise</returns>
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            // Complement of CS1032: class 1 or class 2 with a defined Av_Y is left to CS1032, and
            // every other case with nonzero Vy comes here.
            if (beamSection.Section == null) return false;
            if ((beamSection.Classification == CrossSectionClassification.Class1 ||
                 beamSection.Classification == CrossSectionClassification.Class2)
                 && !Double.IsNaN(beamSection.Section.Av_Y)) return false;

            // Check if shear force Vy is present or if shear force Vy is 0
            if (beamSection.SectionalForce.VyEd == 0) return false;

            // Check if the section is a flat bar and if it is valid
            if (beamSection.Section.SteelSection is MiviZo.Steel.Library.Models.Sections.FlatBar flatBar && flatBar.t > flatBar.b) return false;

            // Reaching this line means nonzero Vy and either class 3 or 4, or no usable Av_Y.
            return true;
        }

        /// <summary>
        /// Gets the equation identifier
        /// </summary>
        public override int EquationNo { get; protected set; } = 1033;

        /// <summary>
        /// Gets the description of the check
        /// </summary>
        public override string Description { get; protected set; } = "Shear Y-Axis (EN 1993-1-1 6.2.6) - Class 3 or 4";

        /// <summary>
        /// Initializes a new instance of the <see cref="CS1033_ShearY"/> class
        /// </summary>
        /// <param name="beamSection">The beam section to check</param>
        /// <param name="gammaM0">Partial factor for resistance of cross-sections</param>
        internal CS1033_ShearY(BeamSection beamSection, double gammaM0) : base(beamSection, gammaM0, false)
        {
            // VEd is assigned after the base constructor has already run the calculation.
            this.VEd = beamSection.SectionalForce.VyEd;
        }

        /// <summary>
        /// Checks if all input parameters are valid
        /// </summary>
        /// <returns>True if inputs are valid, otherwise false</returns>
        protected override bool CheckInput()
        {
            // Base check
            if (!IsCheckRelevant(BeamSection)) return false;

            // Check if stress points are null
            if (BeamSection.Section.StressPoints == null) return false;

            // Check if there are no stress points
            if (!(BeamSection.Section.StressPoints.Count > 0)) return false;

            // Check if there are stress points with Nan value as thickness
            if (!BeamSection.Section.StressPoints.TrueForAll(item => !Double.IsNaN(item.t))) return false;

            // Check if there are stress points with Nan value as shear area (Sz)
            if (!BeamSection.Section.StressPoints.TrueForAll(item => !Double.IsNaN(item.Sz))) return false;

            // Check if there are stress points with shear area/thickness < 0
            if (!BeamSection.Section.StressPoints.TrueForAll(item => Math.Abs(item.Sz) / item.t >= 0)) return false;

            // Base check
            return base.CheckInput();
        }
    }

    /// <summary>
    /// Represents the shear buckling check of a cross section in accordance with
    /// EN 1993-1-1 Clause 6.2.6(6) Equation 6.22
    /// This check validates the stability of the web under shear stress.
    /// The check determines if the web could buckle before the shear resistance is exhausted.
    /// If the value is greater than 1, there will be a reduction of the web shear resistance.
    /// </summary>
    public class CS1034_ShearBuckling : ISteelCalculation
    {
        /// <summary>
        /// Determines if this check is relevant for the given beam section
        /// </summary>
        /// <param name="beamSection">The beam section to check</param>
        /// <returns>True if shear buckling check is needed, false otherwise</returns>
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            // Check if the section is valid for the shear buckling check
            if (beamSection.Section == null) return false;
            if (beamSection.Section.SectionType != SectionType.HSection &&
                beamSection.Section.SectionType != SectionType.RHS &&
                beamSection.Section.SectionType != SectionType.USection &&
                beamSection.Section.SectionType != SectionType.MonoSymmetricHSection &&
                beamSection.Section.SectionType != SectionType.HSQSection) return false;
            
            // Check if shear force Vz is present or if shear force Vz is 0
            if (beamSection.SectionalForce.VzEd == 0) return false;

            // Only web-bearing section types carrying nonzero Vz are checked for web shear
            // buckling.
            return true;
        }

        /// <summary>
        /// Gets the equation identifier
        /// </summary>
        public int EquationNo { get; } = 1034;

        /// <summary>
        /// Gets the description of the check
        /// </summary>
        public string Description { get; } = "Shear Buckling (EN 1993-1-1 6.2.6(6))";

        /// <summary>
        /// Gets a value indicating whether the calculation has been performed
        /// </summary>
        public bool Calculated { get; } = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="CS1034_ShearBuckling"/> class
        /// </summary>
        /// <param name="beamSection">The beam section to check</param>
        internal CS1034_ShearBuckling(BeamSection beamSection)
        {
            // BeamSection must be set before CheckInput, which reads it.
            this.BeamSection = beamSection;
            this.ValidInput = CheckInput();

            // Eq6_22 stays null when the input is invalid.
            if (ValidInput)
            {
                // Calculate shear buckling using Eq6_22_ShearBuckling
                this.Eq6_22 = new Eq6_22_ShearBuckling(BeamSection.Section.hw,
                                                        BeamSection.Section.tw,
                                                        BeamSection.Material);

                // The utilization is the web slenderness hw/tw divided by the limit from Eq6_22.
                // For example, a ratio of 60 against a limit of 72 gives 0.83; a value above 1
                // means the web shear resistance is reduced.
                this.Utilization = this.Eq6_22.hwtwRatio / this.Eq6_22.epsilonRatio;
            }

            (this.Calculated, this.Utilization, this.ErrorMessage) = this.GetCalculationParameters($"Shear buckling is not checked");
        }

        /// <summary>
        /// Gets the BeamSection
        /// </summary>
        public BeamSection BeamSection { get; }

        /// <summary>
        /// Gets the equation description
        /// </summary>
        public string EquationDescription => $"ST{EquationNo}";

        /// <summary>
        /// Gets the equation type
        /// </summary>
        public EquationType EquationType => EquationType.StabilityCheck;

        /// <summary>
        /// Gets any error message from the calculation
        /// </summary>
        public string ErrorMessage { get; }

        /// <summary>
        /// Gets a value indicating if the input is valid
        /// </summary>
        public bool ValidInput { get; }

        /// <summary>
        /// Gets the detailed shear buckling calculation (Eq6_22)
        /// </summary>
        public Eq6_22_ShearBuckling Eq6_22 { get; }

        /// <summary>
        /// Gets the utilization ratio for this check
        /// </summary>
        public double Utilization { get; }

        /// <summary>
        /// Gets the latex string with results
        /// </summary>
        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
        {
            // The reported string uses the final Utilization, which is set by
            // GetCalculationParameters.
            return $"u = {DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter)}";
        }

        /// <summary>
        /// Validates the input parameters
        /// </summary>
        /// <returns>True if inputs are valid, otherwise false</returns>
        private bool CheckInput()
        {
            // Base Check
            if (!IsCheckRelevant(BeamSection)) return false;

            // Check if the section is not null
            if (BeamSection.Section == null) return false;

            // Check if the section has a material
            if (BeamSection.Material == null) return false;

            // Check if the web height is greater than zero
            if (BeamSection.Section.hw <= 0) return false;

            // Check if the web height is not NaN
            if (Double.IsNaN(BeamSection.Section.hw)) return false;

            // Check if the web thickness is greater than zero
            if (BeamSection.Section.tw <= 0) return false;

            // Check if the web thickness is not NaN
            if (Double.IsNaN(BeamSection.Section.tw)) return false;

            // Passing all checks guarantees a material and a finite, positive hw and tw, so the
            // slenderness ratio is defined.
            return true;
        }
    }
}

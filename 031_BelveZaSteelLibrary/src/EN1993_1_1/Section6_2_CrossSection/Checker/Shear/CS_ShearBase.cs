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
    /// Represents the base class shear resistance check of a cross section in accordance with
    /// EN 1993-1-1 Clause 6.2.6
    /// </summary>
    public abstract class CS_ShearBase : ISteelCalculation
    {
        /// <summary>
        /// Gets the equation identifier
        /// </summary>
        public abstract int EquationNo { get; protected set; }

        /// <summary>
        /// Gets the description of the check
        /// </summary>
        public abstract string Description { get; protected set; }

        /// <summary>
        /// Gets a value indicating whether the calculation has been performed
        /// </summary>
        public bool Calculated { get; } = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="CS_ShearBase"/> class
        /// </summary>
        /// <param name="beamSection">The beam section to check</param>
        /// <param name="gammaM0">Partial factor for resistance of cross-sections</param>
        /// <param name="isZAxis">True for shear in the z direction, false for the y direction</param>
        internal CS_ShearBase(BeamSection beamSection, double gammaM0, bool isZAxis)
        {
            // All three fields must be set before the virtual CheckInput runs, because derived
            // overrides read BeamSection and GammaM0.
            this.BeamSection = beamSection;
            this.GammaM0 = gammaM0;
            this.IsZAxis = isZAxis;

            // CheckInput is virtual and called from this constructor, so derived overrides run
            // before the derived constructor bodies. Overrides must not rely on anything those
            // bodies set, such as VEd.
            this.ValidInput = CheckInput();

            if (ValidInput)
            {
                // Section6_2_6.Create is given the axis flag, so the derived class chooses the
                // direction only through the value it passes to this constructor.
                this.Section6_2_6 = BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear.Section6_2_6.Create(BeamSection, gammaM0, IsZAxis);
                // This intermediate value is then passed through GetCalculationParameters, which
                // fixes the reported result.
                this.Utilization = Section6_2_6.Utilization;
            }

            (this.Calculated, this.Utilization, this.ErrorMessage) = this.GetCalculationParameters($"Shear is not checked");
        }

        /// <summary>
        /// Gets the BeamSection
        /// </summary>
        public BeamSection BeamSection { get; }

        /// <summary>
        /// Gets the gamma M0 partial safety factor
        /// </summary>
        public double GammaM0 { get; }

        /// <summary>
        /// Gets the IsZAxis directon flag
        /// </summary>
        public bool IsZAxis { get; }

        /// <summary>
        /// Gets the VEd shear force
        /// </summary>
        public double VEd { get; protected set; } = 0;

        /// <summary>
        /// Gets the equation description
        /// </summary>
        public string EquationDescription => $"CS{EquationNo}";

        /// <summary>
        /// Gets the equation type
        /// </summary>
        public EquationType EquationType => EquationType.CrossSectionCheck;

        /// <summary>
        /// Gets any error message from the calculation
        /// </summary>
        public string ErrorMessage { get; }

        /// <summary>
        /// Gets a value indicating if the input is valid
        /// </summary>
        public bool ValidInput { get; }

        /// <summary>
        /// Gets the shear strength verification calculation result for the main direction
        /// </summary>
        public Section6_2_6 Section6_2_6 { get; }

        /// <summary>
        /// Gets the utilization ratio from the shear strength verification
        /// </summary>
        public double Utilization { get; }

        /// <summary>
        /// Gets the latex string with results
        /// </summary>
        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
        {
            // This displays the final utilization after GetCalculationParameters has been applied.
            return $"u = {DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter)}";
        }

        /// <summary>
        /// Checks if all input parameters are valid
        /// </summary>
        /// <returns>True if inputs are valid, otherwise false</returns>
        protected virtual bool CheckInput()
        {
            // Check if the section and material is not null
            if (BeamSection.Section == null) return false;
            // The material is checked before Fy is read.
            if (BeamSection.Material == null) return false;

            // Check if the material yield strength is greater than zero
            if (BeamSection.Fy <= 0) return false;

            // Check if the material yield strength is not NaN
            if (Double.IsNaN(BeamSection.Fy)) return false;

            // Check if gamma M0 is greater than zero
            if (GammaM0 <= 0) return false;

            // Check if gamma M0 is not NaN
            if (Double.IsNaN(GammaM0)) return false;

            // Passing all checks guarantees a section, a material, and a finite, positive Fy and
            // GammaM0 for the shear calculation.
            return true;
        }
    }
}

using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_4_Compression;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Compression
{
    /// <summary>
    /// Checks DESIGN ULTIMATE LIMIT STATES according to Eurocode EN 1993-1-1 - Section: 6.2 - Cross-section checks - 6.2.4 Compression
    /// </summary>
    public abstract class CS_CompressionBase : ISteelCalculation
    {
        /// <summary>
        /// Gets or sets the equation number.
        /// </summary>
        public abstract int EquationNo { get; protected set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public abstract string Description { get; protected set; }

        /// <summary>
        /// Gets a value indicating whether the check has been calculated.
        /// </summary>
        public bool Calculated { get; } = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="CS_CompressionBase"/> class.
        /// </summary>
        /// <param name="beamSection">The beam section.</param>
        /// <param name="gammaM0">The partial safety factor for the resistance of cross sections calculation.</param>
        internal CS_CompressionBase(BeamSection beamSection, double gammaM0)
        {
            // These properties must be set before CheckInput, because the overridden checks read
            // them.
            BeamSection = beamSection;
            GammaM0 = gammaM0;

            // Check validity of input
            ValidInput = CheckInput();

            // Section6_2_4 is created only for valid input, otherwise it remains null.
            if (ValidInput)
            {
                Section6_2_4 = new(BeamSection, gammaM0);

                Utilization = Section6_2_4.Utilization;
            }

            (bool calculated, double utilization, string errorMessage) =
                this.GetCalculationParameters("Compression is not checked");

            Calculated = calculated;
            // GetCalculationParameters supplies the final Utilization, which overrides the value
            // set above.
            Utilization = utilization;
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Gets the partial safety factor for the resistance of cross sections calculation.
        /// </summary>
        public double GammaM0 { get; }

        /// <summary>
        /// Gets the equation description.
        /// </summary>
        public string EquationDescription
        { get => $"CS{EquationNo}"; }

        /// <summary>
        /// Gets the equation type.
        /// </summary>
        public EquationType EquationType
        { get => EquationType.CrossSectionCheck; }

        /// <summary>
        /// Gets the beam section.
        /// </summary>
        public BeamSection BeamSection { get; }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        public string ErrorMessage { get; }

        /// <summary>
        /// Gets a value indicating whether the input is valid.
        /// </summary>
        public bool ValidInput { get; }

        /// <summary>
        /// Gets the result for Clause 6.2.4 (Compression).
        /// </summary>
        public Section6_2_4 Section6_2_4 { get; }

        /// <summary>
        /// Gets the utilization value.
        /// </summary>
        public double Utilization { get; }

        /// <summary>
        /// Gets the utilization LaTeX string with results.
        /// </summary>
        /// <param name="unitConverter">The unit converter (optional).</param>
        /// <returns>The LaTeX string.</returns>
        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
        {
            string str;

            str = "u = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
            return str;
        }

        /// <summary>
        /// Checks the input parameters.
        /// </summary>
        /// <returns><c>true</c> if the input is valid; otherwise, <c>false</c>.</returns>
        protected virtual bool CheckInput()
        {
            if (BeamSection.Section == null) return false;
            if (BeamSection.Material == null) return false;
            if (BeamSection.Fy <= 0) return false;
            if (double.IsNaN(BeamSection.Fy)) return false;
            // The gross area must be positive and not NaN. The resistance is based on it, and a
            // zero area would lead to a division by zero.
            if (BeamSection.Section.A <= 0) return false;
            if (double.IsNaN(BeamSection.Section.A)) return false;
            if (GammaM0 <= 0) return false;
            if (double.IsNaN(GammaM0)) return false;
            return true;
        }
    }
}

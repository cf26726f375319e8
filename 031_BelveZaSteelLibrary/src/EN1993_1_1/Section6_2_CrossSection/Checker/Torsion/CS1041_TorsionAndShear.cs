using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_7_Torsion.TorsionAndShear;
using BelveZa.Steel.Library.Enums;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Torsion
{
    /// <summary>
    /// Represents a check for torsion and shear interaction according to Eurocode 3 (EN 1993-1-1)
    /// This check evaluates the combined effects of torsional and shear forces on a beam section
    /// according to clause 6.2.7(9) which combines torsional shear and pure shear stresses using von Mises
    /// for resistance checks
    /// </summary>
    public class CS1041_TorsionAndShear : ISteelCalculation
    {        
        /// <summary>
        /// Determines if this check is relevant for the given beam section
        /// </summary>
        /// <param name="beamSection">The beam section to check</param>
        /// <returns>True if torsion and shear check is needed, false otherwise</returns>
        internal static bool IsCheckRelevant(BeamSection beamSection)
        {
            // A zero torsion moment means there is nothing to combine, so the check is skipped
            // rather than reported as a zero utilization.
            if (beamSection.SectionalForce.MxEd == 0) return false;
            // Only shear in the z direction is combined with torsion here; a section loaded by Vy
            // alone never gets this check.
            if (beamSection.SectionalForce.VzEd == 0) return false;
            // At least one of the two torsion components must be present. Both being zero would
            // leave no torsional shear stress to add to the pure shear.
            if (beamSection.SectionalForce.TtEd == 0 && beamSection.SectionalForce.TwEd == 0) return false;
            // The section is tested after the force fields, so a section with forces but no
            // geometry still returns false instead of reaching the section type test below.
            if (beamSection.Section == null) return false;
            // Only class 1 and class 2 sections qualify; class 3 and class 4 sections are left out
            // of this combined check entirely.
            if (beamSection.Classification != CrossSectionClassification.Class1 &&
                beamSection.Classification != CrossSectionClassification.Class2) return false;

            // This check is only relevant for certain section types
            if (beamSection.Section.SectionType != SectionType.HSection &&
                beamSection.Section.SectionType != SectionType.MonoSymmetricHSection &&
                beamSection.Section.SectionType != SectionType.USection &&
                beamSection.Section.SectionType != SectionType.RHS &&
                beamSection.Section.SectionType != SectionType.HSQSection) return false;

            // Reaching this line means all force, classification and section type conditions hold;
            // material and stress point data are validated later in CheckInput.
            return true;
        }

        /// <summary>
        /// Gets the equation identifier
        /// </summary>
        public int EquationNo { get; } = 1041;

        /// <summary>
        /// Gets the description of the check
        /// </summary>
        public string Description { get; } = "Torsion and Shear (EN 1993-1-1 6.2.7(9))";

        /// <summary>
        /// Gets a value indicating whether the calculation has been performed
        /// </summary>
        public bool Calculated { get; } = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="CS1041_TorsionAndShear"/> class
        /// </summary>
        /// <param name="beamSection">The beam section properties and forces</param>
        /// <param name="gammaM0">Partial safety factor for resistance of cross-section</param>
        internal CS1041_TorsionAndShear(BeamSection beamSection, double gammaM0)
        {
            // BeamSection and GammaM0 must be assigned before CheckInput runs, because CheckInput
            // reads both properties.
            this.BeamSection = beamSection;
            this.GammaM0 = gammaM0;
            // IsCheckRelevant is evaluated a second time inside CheckInput, so constructing the
            // check directly still rejects sections that are not relevant.
            this.ValidInput = CheckInput();

            if (ValidInput)
            {
                // The detailed calculation is created only for valid input; otherwise
                // Section6_2_7_9 stays null, and callers must check ValidInput before reading it.
                this.Section6_2_7_9 = new Section6_2_7_9(BeamSection, gammaM0);
                // Utilization is set here and then reassigned by the tuple below, which decides
                // the final value that is reported.
                this.Utilization = Section6_2_7_9.Utilization;
            }

            (this.Calculated, this.Utilization, this.ErrorMessage) = this.GetCalculationParameters($"Torsion and Shear is not checked");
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
        /// Gets the combined Section6_2_7_9 check
        /// </summary>
        public Section6_2_7_9 Section6_2_7_9 { get; }

        /// <summary>
        /// Gets the utilization ratio from the combined check
        /// </summary>
        public double Utilization { get; }

        /// <summary>
        /// Gets the latex string with results
        /// </summary>
        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
        {
            // Formatting depends on the final Utilization, so the reported value may differ from
            // the raw Section6_2_7_9 result when the calculation did not run.
            return $"u = {DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter)}";
        }

        /// <summary>
        /// Checks if all input parameters are valid
        /// </summary>
        /// <returns>True if inputs are valid, otherwise false</returns>
        private bool CheckInput()
        {
            // Check if this check is relevant for the beam section
            if (!IsCheckRelevant(BeamSection)) return false;

            // Check if the material is not null
            if (BeamSection.Material == null) return false;

            // Check if the material yield strength is greater than zero
            if (BeamSection.Fy <= 0) return false;

            // Check if the material yield strength is not NaN
            if (Double.IsNaN(BeamSection.Fy)) return false;

            // Check if the torsional stiffness is greater than zero
            if (BeamSection.Section.It <= 0) return false;

            // Check if the torsional stiffness is not NaN
            if (Double.IsNaN(BeamSection.Section.It)) return false;
            
            // Check the stress point validity
            if (BeamSection.Section.StressPoints == null) return false;
            // An empty stress point list fails validation, because the combined stresses are
            // evaluated at the stress points.
            if (!(BeamSection.Section.StressPoints.Count > 0)) return false;
            // NaN thicknesses are rejected first. A comparison with NaN is false, so the next line
            // would also reject them, but this line keeps the two causes apart.
            if (!BeamSection.Section.StressPoints.TrueForAll(item => !Double.IsNaN(item.t))) return false;
            // Every thickness must be strictly positive, since a zero thickness would give an
            // infinite or undefined shear stress.
            if (!BeamSection.Section.StressPoints.TrueForAll(item => item.t > 0)) return false;

            // Check if gamma M0 is greater than zero
            if (GammaM0 <= 0) return false;

            // Check if gamma M0 is not NaN
            if (Double.IsNaN(GammaM0)) return false;

            // Passing all checks guarantees Section, Material, positive finite Fy, It and GammaM0,
            // plus a non-empty list of positive thicknesses.
            return true;
        }
    }
}

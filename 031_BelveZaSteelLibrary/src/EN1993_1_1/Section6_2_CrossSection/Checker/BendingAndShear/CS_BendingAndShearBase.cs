/*
 * Shared base for the bending-and-shear checks: the constructor validates the input, builds a
 * shear calculator, then a bending-and-shear calculator that depends on it, and takes the
 * utilization from the latter. Subclasses supply the equation number, the description, both
 * calculator factories and usually a stricter CheckInput. All results are fixed at construction,
 * since every exposed property is get-only.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndShear
{
    public abstract class CS_BendingAndShearBase : ISteelCalculation
    {
        public abstract int EquationNo { get; }
        public abstract string Description { get; }
        protected abstract ISectionCalculator GetShearCalculator();
        protected abstract ISectionCalculator GetBendingAndShearCalculator();

        public bool Calculated { get; } = false;

        /// <summary>
        /// BeamSection and GammaM0 are assigned before CheckInput because that call is virtual and
        /// the subclass overrides read both properties.
        /// </summary>
        internal CS_BendingAndShearBase(BeamSection beamSection, double gammaM0)
        {
            BeamSection = beamSection;
            GammaM0 = gammaM0;
            ValidInput = CheckInput();

            if (ValidInput)
            {
                // The order matters: subclass bending factories read ShearCalculator, so creating
                // it second would leave them with null and make them throw.
                ShearCalculator = GetShearCalculator();
                BendingAndShearCalculator = GetBendingAndShearCalculator();
                // The tuple assignment after this block sets Calculated, Utilization and
                // ErrorMessage again through GetCalculationParameters, and it runs whether or not
                // the input was valid.
                Utilization = BendingAndShearCalculator.Utilization;
            }

            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Bending and shear is not checked");
        }

        public BeamSection BeamSection { get; }
        public double GammaM0 { get; }
        public string EquationDescription => $"CS{EquationNo}";
        public EquationType EquationType => EquationType.CrossSectionCheck;
        public string ErrorMessage { get; }
        public bool ValidInput { get; }
        public ISectionCalculator ShearCalculator { get; }
        public ISectionCalculator BendingAndShearCalculator { get; }
        public double Utilization { get; }

        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
        {
            // The utilization string from DisplayStringHelpers is prefixed with "u = ", and the
            // optional unit converter is passed on to it.
            return "u = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }

        /// <summary>
        /// Base validity rules shared by all variants: a section and a material must exist, and Fy
        /// and GammaM0 must be positive numbers. The NaN tests are separate because NaN &lt;= 0 is
        /// false, so a NaN value would slip past the sign tests.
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

            if (GammaM0 <= 0)
                return false;

            if (double.IsNaN(GammaM0))
                return false;

            return true;
        }
    }
}

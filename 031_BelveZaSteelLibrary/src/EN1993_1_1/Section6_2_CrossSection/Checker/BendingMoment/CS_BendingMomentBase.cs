/*
 * Shared base for the six bending checks. It stores the beam section, γM0 and axis, and validates
 * input through the overridable CheckInput. When the input is valid, it builds a Section6_2_5
 * calculation and takes its utilization. The final Calculated, Utilization and ErrorMessage come
 * from the GetCalculationParameters extension called at the end of the constructor.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_5_BendingMoment;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingMoment
{

    public abstract class CS_BendingMomentBase : ISteelCalculation
    {

        public abstract int EquationNo { get; protected set; }
        public abstract string Description { get; protected set; }
        public bool Calculated { get; } = false;

        internal CS_BendingMomentBase(BeamSection beamSection, double gammaM0, bool isYAxis)
        {
            BeamSection = beamSection;
            GammaM0 = gammaM0;
            IsYAxis = isYAxis;
    
            // This virtual call from the constructor runs the subclass override before the
            // subclass's own constructor body, so the override may use only BeamSection, GammaM0
            // and IsYAxis, which are set above.
            ValidInput = CheckInput();

            // When the input is invalid, Section6_2_5 stays null and no calculation is made.
            if (ValidInput)
            {
                Section6_2_5 = Section6_2_5.Create(beamSection, gammaM0, IsYAxis);
                Utilization = Section6_2_5.Utilization;
            }


            (bool calculated, double utilization, string error) = this.GetCalculationParameters("Bending Moment is not checked");
            Calculated = calculated;
            Utilization = utilization;
            ErrorMessage = error;

        }

        #region Properties
        public BeamSection BeamSection { get; }
        public double GammaM0 { get; }
        public bool IsYAxis { get; }
        public double MEd { get; protected set; }
        #endregion Properties

        public string EquationDescription => $"CS{EquationNo}";
        public EquationType EquationType => EquationType.CrossSectionCheck;
        public string ErrorMessage { get; }
        public bool ValidInput { get; }

        #region Equations
        public Section6_2_5 Section6_2_5 { get; }
        #endregion Equations

        #region Results
        public double Utilization { get; }
        #endregion Results

        #region Methods
        public string GetUtilizationLatexStringWithResults(GarveZa.Library.IUnitConverter<GarveZa.Library.Units.Number>? unitConverter = null)
        {
            return $@"u = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }
        #endregion Methods

        /// <summary>
        /// Holds the tests shared by all axes and classes; each override calls it last, after its
        /// own modulus test. Every value is checked against both &lt;= 0 and NaN, because NaN fails
        /// every ordinary comparison.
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

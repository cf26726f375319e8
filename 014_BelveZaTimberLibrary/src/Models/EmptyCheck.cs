/*
 * Acts as a finished calculation result for a beam section that has no sectional forces. It
 * reports zero utilization, valid input and a fixed description, so it can appear among results
 * like any other check.
 */
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Timber.Library.Models
{
    public class EmptyCheck : ITimberCalculation
    {
        /// <summary>
        /// The constructor is internal, so code outside the library can only create this fire
        /// variant.
        /// </summary>
        public static EmptyCheck CreateEmptyFireCheck(BeamSection beamSection)
        {
            return new EmptyCheck(beamSection, EquationType.FireCrossSectionCheck);
        }

        internal EmptyCheck(
            BeamSection beamSection, EquationType eqType = EquationType.CrossSectionCheck)
        {
            BeamSection = beamSection;
            EquationType = eqType;
        }

        public int EquationNo { get; } = 0;
        public string Description { get; } = "No Sectional Forces avaliable";
        public EquationType EquationType { get; } = EquationType.CrossSectionCheck;
        public bool ValidInput { get; } = true;
        public double Utilization { get; } = 0;
        public bool Calculated { get; } = true;
        public BeamSection BeamSection { get; }
        /// <summary>
        /// Never assigned here, so it stays null.
        /// </summary>
        public string ErrorMessage { get; }

        /// <summary>
        /// This public method is used in place of the interface's default body, and it gives the
        /// same "u = ..." text for zero.
        /// </summary>
        public string GetUtilizationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
        {
            DisplayStringHelpers helpers = new DisplayStringHelpers();
            return $"u = {helpers.GetUtilizationString(Utilization, unitConverter)}";
        }
    }
}

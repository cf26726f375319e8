/*
 * Stands in as a finished calculation for a section with no sectional forces, reporting zero
 * utilization, valid input and no error message. Its constructor is internal, so only this library
 * creates it.
 */
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.Models
{
    public class EmptyCheck : ISteelCalculation
    {
        internal EmptyCheck(BeamSection beamSection)
        {
            BeamSection = beamSection;
        }

        public BeamSection BeamSection { get; }
        public int EquationNo { get; } = 0;
        public string Description { get; } = "No Sectional Forces avaliable";
        public EquationType EquationType { get; } = EquationType.CrossSectionCheck;
        public bool ValidInput { get; } = true;
        public double Utilization { get; } = 0.0;
        public bool Calculated { get; } = true;
        public string ErrorMessage { get; }
        /// <summary>
        /// Produces "u = " followed by the zero utilization formatted by the shared helper.
        /// </summary>
        public string GetUtilizationLatexStringWithResults(GarveZa.Library.IUnitConverter<GarveZa.Library.Units.Number> unitConverter = null)
        {
            return "u = " + BelveZa.Steel.Library.Helpers.DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
        }
    }

}

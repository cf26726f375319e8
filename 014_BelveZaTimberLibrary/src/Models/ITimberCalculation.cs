/*
 * Adds the beam section and equation type to the shared calculation contract. It also gives a
 * default utilization text of the form "u = " followed by the formatted Utilization.
 */
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Timber.Library.Models
{
    public interface ITimberCalculation : BelveZa.Library.Models.ICalculation
    {
        BeamSection BeamSection { get; }
        EquationType EquationType { get; }

        /// <summary>
        /// Explicit default body: it is used only by implementers that supply none of their own,
        /// and only through the ICalculation type.
        /// </summary>
        string BelveZa.Library.Models.ICalculation.GetUtilizationLatexStringWithResults(IUnitConverter<Number> unitConverter = null)
        {
            DisplayStringHelpers helpers = new DisplayStringHelpers();
            return $"u = {helpers.GetUtilizationString(Utilization, unitConverter)}";
        }
    }
}

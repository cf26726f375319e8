using BelveZa.Concrete.Library.Helpers;
using BelveZa.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Concrete.Library.Models
{
    /// <summary>
    /// One concrete design check on one beam section; the section it was run on is kept with the
    /// result so reports can show its position.
    /// </summary>
    public interface IConcreteCalculation : IDesignCalculation
    {
        BeamSection BeamSection { get; }

        /// <summary>
        /// u = utilization, coloured against the limit 1.
        /// </summary>
        string IDesignCalculation.GetUtilizationLatexStringWithResults(IUnitConverter<Number>? unitConverter)
            => "u = " + DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
    }
}

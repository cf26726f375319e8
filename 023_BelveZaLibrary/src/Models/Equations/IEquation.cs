using BelveZa.Library.Services;
using GarveZa.Library;
using System;
using System.Collections.Generic;

namespace BelveZa.Library.Models.Equations
{
    /// <summary>
    /// One interface serves both ultimate and serviceability checks. T is the enum of the
    /// quantities being converted.
    /// </summary>
    public interface IEquation<T> where T : Enum
    {
        // CRITICAL: Any Equations for UL and SLS
        // E.g. one equation for UL criteria and another equation of different variables for serviceability
        // Pls do not apply IEquation separating methods " GetEquationDetailsULS", "GetEquationDetailsSLS"

        /// <summary>
        ///  Calculates using passed in data. Replaces all variale notations with subscript calcResult
        /// </summary>
        /// <param name="unitConverter"> Converts the results into display units.</param>
        /// <returns>The latex string with the results filled in.</returns>
        public string GetEquationLatexStringWithResults(IUnitConverter<T> unitConverter);

       /// <summary>
        /// Gives out the result and all the necessary input variables as
        /// <see cref="DetailItem"/>s, using unitService for the input variables.
        /// </summary>
        public IReadOnlyList<DetailItem> GetDetails(IUnitService unitService);

        /// <summary>Full KaTeX label shown right of this row, e.g. "(6.14)" or "(4.18-1)".</summary>
        public string? EquationNo => null;
    }
}

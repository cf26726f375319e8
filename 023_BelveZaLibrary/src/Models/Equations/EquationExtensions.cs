using BelveZa.Library.Services;
using GarveZa.Library;
using System;

namespace BelveZa.Library.Models.Equations
{
    /// <summary>
    /// Extension helpers that bridge IEquation to the renderer model.
    /// </summary>
    public static class EquationExtensions
    {
        /// <summary>
        /// Converts any <see cref="IEquation{T}"/> into an <see cref="EquationLine"/> for the
        /// renderer, supplying the two things the interface itself does not carry: the unit
        /// conversion (passed in as a delegate) and how the line is printed (role and optional
        /// ref).
        ///
        /// Implemented as an extension rather than as methods on the interface:
        /// <see cref="IEquation{T}"/>'s members return plain latex <see cref="string"/>s and a
        /// detail list, so the interface does not depend on <see cref="EquationLine"/> or
        /// <see cref="EquationRole"/>. The receiver is called exactly once per member, so
        /// converting does not re-run the computation behind it.
        /// </summary>
        public static EquationLine ToEquationLine<T>(
             this IEquation<T> equation,
            EquationRole role,
            IUnitConverter<T> unitConverter,
            IUnitService unitService,
            EquationLine? middle = null) where T : Enum
            => new EquationLine(
                latex: equation.GetEquationLatexStringWithResults(unitConverter),
                role: role,
                equationRef: equation.EquationNo,
                details: equation.GetDetails(unitService),
                middle: middle);
    }
}

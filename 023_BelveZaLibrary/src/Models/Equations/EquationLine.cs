using System;
using System.Collections.Generic;

namespace BelveZa.Library.Models.Equations
{
    public sealed class EquationLine
    {
        /// <summary>
        /// A row built here has at most one companion, taken from middle. Use Text(...) to attach
        /// several companions or a utilization.
        /// </summary>
        public EquationLine(
            string latex,
            EquationRole role = EquationRole.Main,
            string? equationRef = null,
            IReadOnlyList<DetailItem>? details = null,
            EquationLine? middle = null)
        {
            // The latex is required; the other arguments fall back to empty collections or null.
            Latex = latex ?? throw new ArgumentNullException(nameof(latex));
            Role = role;
            EquationRef = equationRef;
            Details = details ?? Array.Empty<DetailItem>();
            // Companions is never null, so renderers can iterate it without a check.
            Companions = middle == null ? Array.Empty<EquationLine>(): new[] {middle};
        }

        /// <summary>
        /// Author a pre-formatted plain text row, e.g. Text("verified"),
        /// as a note instead of a math fragment.
        /// </summary>
        public static EquationLine Text(
            string text,
            EquationRole role = EquationRole.Main,
            string? equationRef = null,
            IReadOnlyList<DetailItem>? details = null,
            IReadOnlyList<EquationLine>? companions = null,
            EquationLine? utilization = null)
            => new EquationLine(text, role, equationRef, details)
            {
                IsText = true,
                Companions = companions ?? Array.Empty<EquationLine>(),
                Utilization= utilization,
            };

        /// <summary>
        /// KaTeX source text for this row (a math fragment, or plain text when IsText).
        /// </summary>
        public string Latex { get; }

        /// <summary>
        /// Defaults to Main when it is not given.
        /// </summary>
        public EquationRole Role { get; }

        /// <summary>
        /// Equation label shown in the RHS column, in the same form as
        /// IEquation.EquationNo, e.g. "(6.14)" or "(4.18-1)".
        /// Null means no label.
        /// </summary>
        public string? EquationRef { get; }

        /// <summary>
        /// The "where ..." column beside this row: symbol and value of every variable the
        /// row uses. Matches IEquation.GetDetails, which the extension uses verbatim.
        /// </summary>
        public IReadOnlyList<DetailItem> Details { get; }

        /// <summary>
        /// Extra parts appended to the same row, in order, e.g. additional intermediate
        /// (Auxiliary) steps shown alongside.
        /// </summary>
        public IReadOnlyList<EquationLine> Companions { get; init; }
        /// <summary>
        /// A value result for the equation
        /// </summary>
        public EquationLine? Utilization { get; init; }

        /// <summary>
        /// True for a plain text row rather than a KaTeX math fragment.
        /// </summary>
        public bool IsText { get; private init; }
    }
}

using System;
using System.Collections.Generic;

namespace BelveZa.Library.Models.Equations
{
    /// <summary>
    /// A parameter block:
    /// - either static parameter rows
    /// - or equation rows whose results build the row, e.g. <see cref="EquationLine"/>
    /// </summary>
    public sealed class ParameterBlock
    {
        /// <summary>
        /// The list is required and may be empty. It is kept as given, not copied.
        /// </summary>
        public ParameterBlock(IReadOnlyList<ParameterLine> lines)
        {
            Lines = lines ?? throw new ArgumentNullException(nameof(lines));
        }


        public IReadOnlyList<ParameterLine> Lines { get; }

        /// <summary>
        /// Render the rows in 10pt as used for long static factor lists; false for the normal 12pt.
        /// </summary>
        public bool Compact { get; init; }
    }

    public sealed class ParameterLine
    {
        /// <summary>
        /// Private, so rows are built only through Header, Row and FromEquation, which keep Kind
        /// consistent with which fields are filled.
        /// </summary>
        private ParameterLine(ParameterKind kind, string description, string? symbol, string? value, EquationLine? equation = null)
        {
            Equation= equation;
            Kind= kind;
            Description = description ?? throw new ArgumentNullException(nameof(description));
            Symbol = symbol;
            Value = value;
        }


        public ParameterKind Kind { get; }


        /// <summary> Left column: the parameter's name / description. </summary>
        public string Description { get; }

        /// <summary> Middle column: the math symbol, e.g. "d_1" or "E_c". Null for a header. </summary>
        public string? Symbol { get; }

        /// <summary> Right column: the resolved value, e.g. "100.0 mm". Null for a header. </summary>
        public string? Value { get; }


        public EquationLine? Equation { get; }


        /// <summary>Section header row: no symbol or value.</summary>
        public static ParameterLine Header(string description)
            => new ParameterLine(ParameterKind.Header, description, null, null);

        /// <summary>
        /// Value row. Symbol and value are not null-checked here.
        /// </summary>
        public static ParameterLine Row(string description, string symbol, string value)
            => new ParameterLine(ParameterKind.Value, description, symbol, value);

        /// <summary>
        /// Equation rows have no symbol or value of their own. The result comes from the
        /// EquationLine.
        /// </summary>
        public static ParameterLine FromEquation(string description, EquationLine equation)
            => new ParameterLine(ParameterKind.Equation, description, null, null,
                                 equation ?? throw new ArgumentNullException(nameof(equation)));
    }
}

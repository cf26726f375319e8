using System;
using GarveZa.Library;

namespace BelveZa.Library.Models.Equations;

/// <summary>
/// A single checked input that led to the location of an equation's design utilization.
/// </summary>
/// <remarks>
/// Carries the ready-to-display LaTeX string of a checked input, for example
/// <c>$x/X_{d1} = 2239.88mm / 2560.23mm = 0.87$</c>. <see cref="Column"/> determines the wrapped
/// layout position of the input in the calculation.
/// </remarks>
public sealed class DetailItem
{
    /// <summary>
    /// A null LaTeX string is rejected here, so every instance carries text. The column is stored
    /// as given, with no range check. Value and Text join the label and value with " = ", so label
    /// "L" and value "5 m" give "L = 5 m".
    /// </summary>
    public DetailItem(string latex, int column = 0)
    {
        Latex = latex ?? throw new ArgumentNullException(nameof(latex));
        Column = column;
    }

    /// <summary>
    /// The LaTeX string of the checked input, without inline-math delimiters
    /// </summary>
    public string Latex { get; }

    /// <summary>
    /// The column of the inputs detail where the input is laid out
    /// </summary>
    public int Column { get; }

    /// <summary>
    /// Creates a <c>Symbol = displayed value</c> input. The value is rendered through the unit converter.
    /// </summary>
    public static DetailItem Value<T>(string label, double value, IUnitConverter<T> converter, int column = 0) where T : Enum
        => new(label + " = " + converter.GetDisplayString(value), column);

    /// <summary>
    /// Creates a <c>Symbol = value</c> input from a pre-formatted string value
    /// </summary>
    public static DetailItem Text(string label, string value, int column = 0)
        => new(label + " = " + value, column);
}

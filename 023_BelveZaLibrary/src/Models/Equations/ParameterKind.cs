/*
 * Parameter row kind; only Value rows carry a symbol and value.
 */
namespace BelveZa.Library.Models.Equations
{
    public enum ParameterKind
    {
        Header,
        Value,
        Equation,
    }
}

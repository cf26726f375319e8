/*
 * Block kind; the Error, Fallback and Empty factories leave Lines empty and set Message.
 */
namespace BelveZa.Library.Models.Equations
{
    public enum EquationBlockKind
    {
        Normal,
        Empty,
        Fallback,
        Error,
    }
}

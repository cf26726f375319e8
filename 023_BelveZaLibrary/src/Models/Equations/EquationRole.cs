/*
 * Role of an equation row; EquationLine defaults to Main.
 */
namespace BelveZa.Library.Models.Equations
{
    public enum EquationRole
    {
        Main,
        Auxiliary,
        Utilization,
    }
}

/*
 * WPF column sizing: Auto fits content, Star shares leftover width.
 */
namespace BelveZa.Library.Models.Equations
{
    public enum LayoutType
    {
        Auto,
        Star,
    }
}

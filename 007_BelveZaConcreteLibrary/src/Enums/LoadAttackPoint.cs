/*
 * Point where a load acts: top, middle or bottom; Unknown default.
 */
namespace BelveZa.Concrete.Library.Enums
{
    public enum LoadAttackPoint
    {
        Unknown,
        Top,
        Middle,
        Bottom,
    }
}

/*
 * Member kinds a section check covers: beam, slab, column, wall.
 */
namespace BelveZa.Concrete.Library.Services.ConcreteSectionChecker
{
    public enum ConcreteSectionType
    {
        Beam,
        Slab,
        Column,
        Wall
    }
}

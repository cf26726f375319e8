/*
 * Beam kind: beam or cantilever, plus Unknown (default) and Ignore.
 */
namespace BelveZa.Concrete.Library.Enums
{
    public enum BeamType
    {
        Unknown,
        Beam,
        Cantilever,
        Ignore,
    }
}

/*
 * Tags a member as beam or cantilever; Unknown comes first, so it is the default value (0).
 */
namespace BelveZa.Steel.Library.Enums;

public enum BeamType
{
    Unknown,
    Beam,
    Cantilever,
    Ignore,
}

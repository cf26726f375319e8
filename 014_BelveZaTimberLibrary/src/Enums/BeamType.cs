/*
 * Kinds of member support layout; Unknown has the value zero and so is the default.
 */
namespace BelveZa.Timber.Library.Enums
{
    
    public enum BeamType
    {
        Unknown,
        Beam,
        Cantilever,
        Ignore,
    }

}

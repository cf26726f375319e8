/*
 * This enum has no Unknown member, so a default LoadType is Tension.
 */
namespace BelveZa.Timber.Library.Enums
{
   
    public enum LoadType
    {
        Tension, 
        WeakAxisBending,
        StrongAxisBending
    }
}

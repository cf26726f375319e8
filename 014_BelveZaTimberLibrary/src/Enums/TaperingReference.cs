/*
 * Tapering reference options; Center is zero and so the default value.
 */
namespace BelveZa.Timber.Library.Enums
{
    
    public enum TaperingReference
    {
        Center, 
        Top, 
        Bottom
    }

}

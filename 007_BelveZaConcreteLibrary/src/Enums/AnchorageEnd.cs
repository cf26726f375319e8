/*
 * Picks one of two anchorage ends, Start or End.
 */
namespace BelveZa.Concrete.Library.Enums
{
    public enum AnchorageEnd
    {
        Start,
        End
    }
}

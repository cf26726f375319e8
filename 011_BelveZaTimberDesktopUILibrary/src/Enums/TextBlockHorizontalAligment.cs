/*
 * Horizontal placement of a label against its anchor; Unknown places nothing.
 */
namespace BelveZa.Timber.DesktopUI.Library.Enums
{
    public enum TextBlockHorizontalAligment
    {
        Unknown,
        Left,
        Center,
        Right
    }
}

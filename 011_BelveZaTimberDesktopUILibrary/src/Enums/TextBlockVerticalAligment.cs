/*
 * Vertical placement of a label against its anchor; Unknown places nothing.
 */
namespace BelveZa.Timber.DesktopUI.Library.Enums
{
    public enum TextBlockVerticalAligment
    {
        Unknown,
        Top,
        Center,
        Bottom
    }
}

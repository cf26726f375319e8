/*
 * Vertical placement of a label relative to its anchor point.
 */
namespace MiviZo.Steel.DesktopUI.Library.Enums
{
    public enum TextBlockVerticalAligment
    {
        Unknown,
        Top,
        Center,
        Bottom
    }
}

/*
 * Horizontal placement of a label relative to its anchor point.
 */
namespace MiviZo.Steel.DesktopUI.Library.Enums
{
    public enum TextBlockHorizontalAligment
    {
        Unknown,
        Left,
        Center,
        Right
    }
}

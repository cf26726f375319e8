/*
 * Nine line kinds: one internal and eight external, named clockwise from top.
 */
namespace MiviZo.Steel.Library.Enums;

public enum LineType
{
    Internal,
    ExternalTop,
    ExternalTopRight,
    ExternalRight,
    ExternalRightBottom,
    ExternalBottom,
    ExternalBottomLeft,
    ExternalLeft,
    ExternalLeftTop
}

/*
 * Tapering reference line: the web centreline, which is the default, or either flange.
 */
namespace MiviZo.Steel.Library.Enums;

public enum TaperingReferenceLine
{
    WebCenterline,
    TopFlange,
    BottomFlange,
}

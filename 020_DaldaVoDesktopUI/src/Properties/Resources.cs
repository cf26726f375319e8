using System.Drawing;

namespace DaldaVo.DesktopUI.Properties;

/// <summary>
/// The pictures of where a load attacks the section. The pictures themselves are not in the
/// repository, so each one is a blank placeholder image.
/// </summary>
internal static class Resources
{
    internal static Bitmap Steel_Load_Top => Placeholder();
    internal static Bitmap Steel_Load_Middle => Placeholder();
    internal static Bitmap Steel_Load_Bottom => Placeholder();
    internal static Bitmap Timber_Load_Top => Placeholder();
    internal static Bitmap Timber_Load_Middle => Placeholder();
    internal static Bitmap Timber_Load_Bottom => Placeholder();
    internal static Bitmap Concrete_Load_Top => Placeholder();
    internal static Bitmap Concrete_Load_Middle => Placeholder();
    internal static Bitmap Concrete_Load_Bottom => Placeholder();
    internal static Bitmap Concrete_Load_Top_WeakAxis => Placeholder();
    internal static Bitmap Concrete_Load_Middle_WeakAxis => Placeholder();
    internal static Bitmap Concrete_Load_Bottom_WeakAxis => Placeholder();

    private static Bitmap Placeholder() => new(1, 1);
}

namespace DaldaVo.DesktopUI.Drawings.Supports;

// Base Support class
internal abstract class BaseSupport : BaseShape
{
    /// <summary>
    /// Shared base for support symbols. It adds nothing to BaseShape.
    /// </summary>
    protected BaseSupport()
    {
    }
}

namespace DaldaVo.DesktopUI.Services;

internal static class UpdateService
{
    /// <summary>
    /// The version of the running program, e.g. "1.0.0.0".
    /// </summary>
    internal static string GetCurrentVersion()
    {
        return typeof(UpdateService).Assembly.GetName().Version?.ToString() ?? string.Empty;
    }
}

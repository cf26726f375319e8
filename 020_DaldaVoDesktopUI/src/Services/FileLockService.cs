using System.IO;

namespace DaldaVo.DesktopUI.Services;

/// <summary>
/// Holds the open model file so that no other program can write to it while it is open here.
/// </summary>
internal class FileLockService
{
    private static readonly FileLockService _instance = new();

    private FileStream? _lockedFile;

    private FileLockService() { }

    internal static FileLockService GetInstance() => _instance;

    /// <summary>
    /// A null or empty path, or a file that can't be opened, leaves nothing locked.
    /// </summary>
    internal void LockFile(string? path)
    {
        UnlockFile();
        if (string.IsNullOrEmpty(path) || !File.Exists(path)) return;

        try
        {
            _lockedFile = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None);
        }
        catch (IOException)
        {
            _lockedFile = null;
        }
    }

    internal void UnlockFile()
    {
        _lockedFile?.Dispose();
        _lockedFile = null;
    }
}

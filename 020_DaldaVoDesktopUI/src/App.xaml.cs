using System.Windows;
using System.Windows.Threading;
using DaldaVo.DesktopUI.API;
using DaldaVo.DesktopUI.Models;
using DaldaVo.DesktopUI.Services;
using Exceptionless;
using NetSparkleUpdater;
using NetSparkleUpdater.Enums;
using NetSparkleUpdater.SignatureVerifiers;

namespace DaldaVo.DesktopUI;

/// <summary>
/// Starts the program: the usage tracking and error reporting first, then the main window and the
/// update check, and with "/pipe NAME" in the arguments also the listener through which the
/// connector drives it.
/// </summary>
public partial class App : Application
{
    private APIServices? _apiServices;
    private SparkleUpdater? _updater;

    protected override void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);

        // The tracker is built before anything asks for the state, which keeps the tracker it
        // finds at its start; a pipe argument marks a session driven through the API.
        bool apiUsed = e.Args.Any(arg => string.Equals(arg, "/pipe", StringComparison.OrdinalIgnoreCase));
        LicenseService licenseService = LicenseService.GetInstance();
        User? user = licenseService.GetUser();
        DaldaVoTrackingService trackingService = DaldaVoTrackingService.BuildInstance(user?.UserId ?? Guid.Empty, user?.CompanyId, user?.UniversityId,
            licenseService.GetLicenseId(), licenseService.GetAccessType(), apiUsed);
        if (user != null)
            _ = trackingService.SetUserProfile(user);
        _ = trackingService.TrackSessionStarted();

        ExceptionService.Instantiate();
        DispatcherUnhandledException += App_DispatcherUnhandledException;

        Windows.MainWindow.MainWindow mainWindow = new();
        MainWindow = mainWindow;
        mainWindow.Show();

        // The updater checks in the background; its feed and download requests carry the
        // program's version.
        _updater = new SparkleUpdater("https://update.example/appcast.xml", new Ed25519Checker(SecurityMode.Strict, "YOUR_UPDATE_PUBLIC_KEY"))
        {
            AppCastDataDownloader = new ColumnWebRequestAppCastDataDownloader(),
            UpdateDownloader = new ColumnWebClientFileDownloader(new LogWriter()),
        };
        _updater.StartLoop(true);

        _apiServices = new APIServices();
        string? pipeName = _apiServices.GetPipeNameFromArgs(e.Args);
        if (pipeName != null)
            _apiServices.StartListeningForMessages(pipeName);
    }

    protected override void OnExit(ExitEventArgs e)
    {
        DaldaVoTrackingService.GetInstance()?.TrackSessionEnded();
        StateService.GetInstance().Dispose();
        base.OnExit(e);
    }

    /// <summary>
    /// Reports the error; the program then ends as it would without the report.
    /// </summary>
    private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
    {
        e.Exception.ToExceptionless().Submit();
    }
}

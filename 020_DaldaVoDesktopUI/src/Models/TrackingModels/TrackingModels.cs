namespace DaldaVo.DesktopUI.Models.TrackingModels;

/// <summary>
/// The properties sent with the usage events of DaldaVoTrackingService.
/// </summary>
internal record SessionStartedModel(string Version);

internal record SessionEndedModel(DateTime SessionStarted)
{
    public double DurationMinutes => (DateTime.Now - SessionStarted).TotalMinutes;
}

internal record PDFPrintedModel(string MaterialType);

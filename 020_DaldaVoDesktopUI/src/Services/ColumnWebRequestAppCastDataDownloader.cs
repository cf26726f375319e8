using NetSparkleUpdater.Downloaders;
using System.Net.Http;

namespace DaldaVo.DesktopUI.Services;

/// <summary>
/// Sets the updater user agent on app cast requests
/// </summary>
public class ColumnWebRequestAppCastDataDownloader : WebRequestAppCastDataDownloader 
{
    protected override HttpClient CreateHttpClient(HttpClientHandler handler)
    {   
        var client = base.CreateHttpClient(handler);

        // Same user agent as the file downloader, so app cast checks and downloads report one
        // updater version.
        client.DefaultRequestHeaders.UserAgent.ParseAdd($"DaldaVoUpdater/{UpdateService.GetCurrentVersion()}");

        return client;
    }
}

/*
 * Builds the HTTP client that downloads update files from the base downloader, then adds a user
 * agent naming the updater and the current version to every request that client sends.
 */
using NetSparkleUpdater.Interfaces;
using NetSparkleUpdater.Downloaders;
using System.Net.Http;

namespace DaldaVo.DesktopUI.Services;

/// <summary>
/// Sets the updater user agent on download requests
/// </summary>
public class ColumnWebClientFileDownloader : WebClientFileDownloader
{
    public ColumnWebClientFileDownloader(ILogger logger) : base(logger)
    {
    }

    protected override HttpClient CreateHttpClient(HttpClientHandler handler)
    {
        var client = base.CreateHttpClient(handler);

        // ParseAdd adds to any user agent values the base client already set; the version is read
        // once, when the client is created.
        client.DefaultRequestHeaders.UserAgent.ParseAdd($"DaldaVoUpdater/{UpdateService.GetCurrentVersion()}");

        return client;
    }
}

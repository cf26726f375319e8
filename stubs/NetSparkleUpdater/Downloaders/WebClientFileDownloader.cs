// Stand-in for the updater library's file downloader, which no package registry serves here. It is
// not the real updater library: it downloads nothing. Only what the code calls is here, the
// constructor and the HttpClient factory that subclasses extend.
using System.Net.Http;
using NetSparkleUpdater.Interfaces;

namespace NetSparkleUpdater.Downloaders;

public class WebClientFileDownloader
{
    public WebClientFileDownloader(ILogger logger) { }

    protected virtual HttpClient CreateHttpClient(HttpClientHandler handler) => new(handler);
}

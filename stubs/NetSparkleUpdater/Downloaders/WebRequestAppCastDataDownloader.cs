// Stand-in for the updater library's app cast (update feed) downloader, which no package registry
// serves here. It is not the real updater library: it fetches no feed, so no update is ever found.
// Only what the code calls is here, the HttpClient factory that subclasses extend.
using System.Net.Http;

namespace NetSparkleUpdater.Downloaders;

public class WebRequestAppCastDataDownloader
{
    protected virtual HttpClient CreateHttpClient(HttpClientHandler handler) => new(handler);
}

// Stand-in for the updater library's logger interface (see Downloaders/WebClientFileDownloader.cs).
// It is not the real updater library: the code only hands a logger on, so the interface has no
// members.
namespace NetSparkleUpdater.Interfaces;

public interface ILogger
{
}

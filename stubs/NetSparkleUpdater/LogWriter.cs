// Stand-in for the updater library's log writer (see SparkleUpdater.cs). It is not the real
// updater library: the stand-in downloaders log nothing, so it writes nothing.
using NetSparkleUpdater.Interfaces;

namespace NetSparkleUpdater;

public class LogWriter : ILogger
{
}

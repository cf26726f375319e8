// Stand-in for the updater library's signature security modes (see SparkleUpdater.cs).
namespace NetSparkleUpdater.Enums;

public enum SecurityMode
{
    /// <summary> Every feed and download must carry a valid signature. </summary>
    Strict
}

/*
 * No-op ILogger singleton: both logging methods return null, MethodCalls is never filled, and
 * stopping a timer does nothing, so callers must accept null models.
 */
namespace BelveZa.Concrete.BendingMomentCapacity.Library.Logger;

public sealed class LoggerEmpty : ILogger
{
    private static readonly LoggerEmpty _instance = new();

    public static LoggerEmpty Instance => _instance;

    private LoggerEmpty() { }

    public List<MethodCallLoggingModel> MethodCalls { get; } = [];

    public MethodCallLoggingModel LogMethodCallWithStopWatch(string methodName, string className)
    {
        return null;
    }
    public MethodCallLoggingModel LogMethodCall(string methodName, string className)
    {
        return null;
    }

    public void StopWatchStop(MethodCallLoggingModel? methodCall) { }

}

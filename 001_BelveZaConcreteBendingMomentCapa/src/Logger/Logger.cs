/*
 * Records method calls as models appended to one in-memory list owned by a single shared instance.
 * Ids are derived from the last entry, so they count up from 0. A timed call's stopwatch starts
 * when it is logged and keeps running until StopWatchStop is called with that model.
 */
namespace BelveZa.Concrete.BendingMomentCapacity.Library.Logger;

public sealed class Logger : ILogger
{
    private static readonly Logger _instance = new();

    public static Logger Instance => _instance;

    private Logger() { }

    public List<MethodCallLoggingModel> MethodCalls { get; } = [];

    public MethodCallLoggingModel LogMethodCallWithStopWatch(string methodName, string className)
    {
        var stopwatch = new System.Diagnostics.Stopwatch();
        int id = GetId();
        stopwatch.Start();
        var methodCall = new MethodCallLoggingModel(id, methodName, className, stopwatch);
        MethodCalls.Add(methodCall);
        return methodCall;
    }
    public MethodCallLoggingModel LogMethodCall(string methodName, string className)
    {
        int id = GetId();
        var methodCall = new MethodCallLoggingModel(id, methodName, className, null);
        MethodCalls.Add(new MethodCallLoggingModel(id, methodName, className, null));
        return methodCall;
    }

    private int GetId()
    {
        // An empty list gives null + 1, which stays null and falls back to 0; otherwise the last
        // id plus one, e.g. 4 becomes 5.
        int id = MethodCalls.LastOrDefault()?.Id + 1 ?? 0;
        return id;
    }

    public void StopWatchStop(MethodCallLoggingModel? methodCall)
    {
        // A null model or an untimed model with no stopwatch is ignored.
        methodCall?.Stopwatch?.Stop();
    }

}

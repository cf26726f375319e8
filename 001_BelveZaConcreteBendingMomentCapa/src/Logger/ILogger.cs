/*
 * Contract for recording method calls, optionally timed, into a shared list, and for stopping a
 * recorded call's timer.
 */
namespace BelveZa.Concrete.BendingMomentCapacity.Library.Logger;

public interface ILogger
{
    List<MethodCallLoggingModel> MethodCalls { get; }

    MethodCallLoggingModel LogMethodCallWithStopWatch(string methodName, string className);
    MethodCallLoggingModel LogMethodCall(string methodName, string className);

    void StopWatchStop(MethodCallLoggingModel? methodCall);
}

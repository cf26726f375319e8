/*
 * Holds one logged call, with its id, method and class names, an optional stopwatch and child
 * calls that form a tree of calls.
 */
using System.Diagnostics;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Logger;

public class MethodCallLoggingModel
{
    public string ClassName { get; } = null;

    public List<MethodCallLoggingModel> NestedCalls { get; } = [];

    public MethodCallLoggingModel(int id, string methodName, string className, Stopwatch stopwatch)
    {
        Id = id;
        MethodName = methodName;
        ClassName = className;
        Stopwatch = stopwatch;
    }

    public int Id { get; set; }

    public string MethodName { get; }

    public Stopwatch Stopwatch { get; }

    /// <summary>
    /// Null when no stopwatch was given; otherwise the running or stopped elapsed time.
    /// </summary>
    public double? elapsedMilliseconds => Stopwatch?.Elapsed.TotalMilliseconds;

    public string Name
    {
        get
        {
            // Without a class name only the method name is used; class "A" and method "B" give
            // "A.B".
            if (ClassName == null) return MethodName;
            return $"{ClassName}.{MethodName}";
        }
    }

    public void AddNestedCall(MethodCallLoggingModel nestedCall)
    {
        // Null children, such as those returned by the no-op logger, are dropped.
        if (nestedCall != null)
            NestedCalls.Add(nestedCall);
    }

    public override string ToString()
    {
        return Name + "" ?? "";
    }
}

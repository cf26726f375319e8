/*
 * Chooses the recording logger when a debugger is attached at type initialization, otherwise the
 * no-op one.
 */
using System.Diagnostics;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Logger;

public static class LoggerProvider
{
    public static readonly ILogger Instance =
        Debugger.IsAttached
        ? Logger.Instance
        : LoggerEmpty.Instance;
}

using System.Diagnostics;

namespace DaldaVo.DesktopUI;

/// <summary>
/// The program's log: messages go to the trace listeners (the debugger's output window).
/// </summary>
internal static class LogService
{
    internal static Logger Logger { get; } = new();
}

internal class Logger
{
    internal void Debug(string message) => Trace.WriteLine(message, "Debug");

    internal void Info(string message) => Trace.WriteLine(message, "Info");

    internal void Error(string message) => Trace.WriteLine(message, "Error");
}

// Stand-in for the Exceptionless error-reporting client, which no package registry serves here.
// It is not the real client: submitted events are kept in memory and sent nowhere. Only the
// members that this repository calls are here.
using Exceptionless.Models;

namespace Exceptionless;

public class ExceptionlessClient
{
    public static ExceptionlessClient Default { get; } = new();

    public ExceptionlessConfiguration Configuration { get; } = new();

    public string? ApiKey { get; private set; }

    /// <summary>Events submitted so far, in order; nothing leaves the process.</summary>
    public List<Event> SubmittedEvents { get; } = [];

    public event EventHandler<EventSubmittingEventArgs>? SubmittingEvent;

    public void Startup(string apiKey) => ApiKey = apiKey;

    /// <summary>Lets the handlers fill or cancel the event, then keeps it unless cancelled.</summary>
    public void SubmitEvent(Event ev)
    {
        var args = new EventSubmittingEventArgs(this, ev);
        SubmittingEvent?.Invoke(this, args);
        if (!args.Cancel)
        {
            lock (SubmittedEvents) SubmittedEvents.Add(ev);
        }
    }
}

public class ExceptionlessConfiguration
{
    public bool IncludeUserName { get; set; }
    public bool IncludeMachineName { get; set; }
    public bool IncludeIpAddress { get; set; }
}

public class EventSubmittingEventArgs(ExceptionlessClient client, Event ev) : EventArgs
{
    public ExceptionlessClient Client { get; } = client;
    public Event Event { get; } = ev;
    public bool Cancel { get; set; }
}

public class EventBuilder(Event ev, ExceptionlessClient client)
{
    public Event Target { get; } = ev;

    public void Submit() => client.SubmitEvent(Target);
}

public static class ExceptionlessExtensions
{
    public static EventBuilder ToExceptionless(this Exception exception, ExceptionlessClient? client = null)
    {
        var ev = new Event { Type = "error", Message = exception.Message, Exception = exception };
        return new EventBuilder(ev, client ?? ExceptionlessClient.Default);
    }
}

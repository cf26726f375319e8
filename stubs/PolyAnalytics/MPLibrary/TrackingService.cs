// Stand-in for the usage-tracking library, whose analytics service can't be had here. It is not the
// real library: it records nothing and sends nothing anywhere, so every call completes at once.
// Only the members that this repository calls are here.
using PolyAnalytics.MPLibrary.Models;

namespace PolyAnalytics.MPLibrary;

public abstract class TrackingService
{
    protected readonly MixPanelClient _mixPanelClient = new();

    /// <summary>
    /// The token and super properties would address and tag the events; the stand-in sends none,
    /// so it keeps neither.
    /// </summary>
    protected TrackingService(string token, SuperProperties? superProperties = null) { }

    public Task SetUserProfile(UserProfile userProfile) => Task.CompletedTask;

    public Task TrackException(Exception exception) => _mixPanelClient.TrackAsync("Exception", exception);
}

/// <summary>
/// The client that would send each event; the stand-in drops it.
/// </summary>
public class MixPanelClient
{
    public Task TrackAsync(string eventName, object properties) => Task.CompletedTask;
}

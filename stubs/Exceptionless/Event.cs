// Stand-in for the Exceptionless event model (see ExceptionlessClient.cs): an event with its
// attached data, kept in memory only.
using Exceptionless.Models.Data;

namespace Exceptionless.Models;

public class Event
{
    public string? Type { get; set; }
    public string? Message { get; set; }
    public Exception? Exception { get; set; }
    public Dictionary<string, object?> Data { get; } = [];

    public void SetUserIdentity(UserInfo userInfo) => Data["@user"] = userInfo;

    public void AddObject(object? data, string name) => Data[name] = data;

    public void SetVersion(string version) => Data["@version"] = version;
}

// Stand-in for the WPF licence client, whose licence server can't be had here. It is not the real
// client and it always refuses: it is never signed in, holds no licence and grants no access, and
// no argument, key or setting changes that. It contacts no server. Only the members that this
// repository calls are here.
using PolyLicense.Library.Enums;
using PolyLicense.Library.Models;

namespace PolyLicense.WPFLibrary.Services;

public class WPFLicenseService
{
    /// <summary>
    /// The arguments name the product and the licence server; the stand-in keeps none of them,
    /// since it asks no server.
    /// </summary>
    public WPFLicenseService(string appId, Guid productId, string? version, string licenseServerUrl) { }

    /// <summary>
    /// The licence never changes, so handlers are not kept and the event is never raised.
    /// </summary>
    public event EventHandler<EventArgs>? LicenseChangedEvent { add { } remove { } }

    public bool SignedIn => false;

    public string UserName => string.Empty;

    public Guid UserId => Guid.Empty;

    public License? License => null;

    public AccessType? GetAccess() => null;

    /// <summary>
    /// Sign-in is refused: the client stays signed out and without a licence.
    /// </summary>
    public Task SignInAndRequestLicense() => Task.CompletedTask;

    public Task ReleaseLicense() => Task.CompletedTask;

    public Task SignOut() => Task.CompletedTask;
}

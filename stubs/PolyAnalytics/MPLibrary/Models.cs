// Stand-in for the usage-tracking library's models (see TrackingService.cs). It is not the real
// library: the properties that would go with every event, and a user's profile, as plain values.
using PolyAnalytics.MPLibrary.Enums;

namespace PolyAnalytics.MPLibrary.Models;

/// <summary>
/// The code passes null for OrganizationName.
/// </summary>
public record SuperProperties(
    string UserId,
    string? CompanyId,
    string? LicenseId,
    string? OrganizationName,
    AccessType? AccessType,
    string? UniversityId,
    InterfaceUsed? InterfaceUsed);

public record UserProfile(string UserId, string UserName);

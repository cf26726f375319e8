// Stand-in for the licence that the licence client hands out (see WPFLibrary/WPFLicenseService.cs).
// It is not the real licence library. The stand-in client never hands one out, and nothing can make
// one: the constructor is private and the properties have no setters.
namespace PolyLicense.Library.Models;

public class License
{
    private License() { }

    public Guid LicenseId { get; }
    public Guid? CompanyId { get; }
    public Guid? UniversityId { get; }
    public string? LicenseOwner { get; }
    public string? ErrorMessage { get; }
}

// Stand-in for the licence client's access levels (see WPFLibrary/WPFLicenseService.cs). It is not
// the real licence library: only the values that this repository names are here.
namespace PolyLicense.Library.Enums;

public enum AccessType
{
    Invalid,
    User,
    User_Administrator,
    Organization,
    Organization_Grace,
    Student,
    University,
    Starter,
    Pro,
}

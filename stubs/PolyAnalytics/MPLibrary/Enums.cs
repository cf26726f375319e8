// Stand-in for the usage-tracking library's enums (see TrackingService.cs). It is not the real
// library: only the values that this repository names are here.
namespace PolyAnalytics.MPLibrary.Enums;

public enum AccessType
{
    None,
    Personal,
    Company,
    CompanyGrace,
}

public enum InterfaceUsed
{
    DesktopGUI,
    DesktopAPI,
}

// Stand-in for the licence client's user menu (see WPFLicenseService.cs). It is not the real menu:
// a plain menu item that shows the signed-out state, the only state the stand-in client has.
using System.Windows.Controls;
using PolyLicense.WPFLibrary.Services;

namespace PolyLicense.WPFLibrary.WPFControls;

public class UserMenuItem : MenuItem
{
    public void SetLicenseService(WPFLicenseService licenseService)
    {
        Header = "Not signed in";
    }
}

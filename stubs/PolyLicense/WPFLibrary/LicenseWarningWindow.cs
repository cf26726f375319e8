// Stand-in for the licence client's warning window (see WPFLicenseService.cs). It is not the real
// window: a plain window with a fixed text. The real one shows itself when the licence changes;
// the stand-in's licence never changes, so it never shows.
using System.Windows;
using System.Windows.Controls;
using PolyLicense.WPFLibrary.Services;

namespace PolyLicense.WPFLibrary.WPFControls;

public class LicenseWarningWindow : Window
{
    public LicenseWarningWindow(WPFLicenseService licenseService, Window owner)
    {
        Title = "License";
        SizeToContent = SizeToContent.WidthAndHeight;
        Content = new TextBlock { Text = "No license is available.", Margin = new Thickness(20) };
    }
}

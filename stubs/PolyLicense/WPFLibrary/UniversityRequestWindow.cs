// Stand-in for the licence client's university licence request window (see WPFLicenseService.cs).
// It is not the real window: a plain window that says no request can be sent, since the stand-in
// client has no licence server, and a button that closes it.
using System.Windows;
using System.Windows.Controls;
using PolyLicense.WPFLibrary.Services;

namespace PolyLicense.WPFLibrary.WPFControls;

public class UniversityRequestWindow : Window
{
    public UniversityRequestWindow(WPFLicenseService licenseService)
    {
        Title = "University license";
        SizeToContent = SizeToContent.WidthAndHeight;
        WindowStartupLocation = WindowStartupLocation.CenterOwner;

        Button closeButton = new() { Content = "Close", IsCancel = true, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 10, 0, 0) };
        closeButton.Click += (s, e) => Close();

        StackPanel panel = new() { Margin = new Thickness(20) };
        panel.Children.Add(new TextBlock { Text = "University license requests can't be sent: no license server is available." });
        panel.Children.Add(closeButton);
        Content = panel;
    }
}

using System.Windows;
using System.Windows.Controls;

namespace DaldaVo.DesktopUI.Windows.DaldaVoUpgrade;

/// <summary>
/// Tells how to get the Pro licence. It is a plain window: no licence is sold or granted here.
/// </summary>
public class DaldaVoUpgradeWindow : Window
{
    public DaldaVoUpgradeWindow()
    {
        Title = "Upgrade to Pro";
        SizeToContent = SizeToContent.WidthAndHeight;
        WindowStartupLocation = WindowStartupLocation.CenterOwner;

        Button closeButton = new() { Content = "Close", IsCancel = true, Width = 80, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 10, 0, 0) };
        closeButton.Click += (s, e) => Close();

        StackPanel panel = new() { Margin = new Thickness(20) };
        panel.Children.Add(new TextBlock { Text = "The Pro licence calculates every steel, concrete and timber column.\nPlease contact GalmeVo to upgrade your licence.", TextWrapping = TextWrapping.Wrap, MaxWidth = 400 });
        panel.Children.Add(closeButton);
        Content = panel;
    }
}

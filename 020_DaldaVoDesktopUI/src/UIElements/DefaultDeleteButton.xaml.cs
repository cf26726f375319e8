using System.Windows.Controls;

namespace DaldaVo.DesktopUI.UIElements;

/// <summary>
/// Interaction logic for DefaultDeleteButton.xaml
/// </summary>
public partial class DefaultDeleteButton : Button
{
    /// <summary>
    /// The button's look comes from its XAML, and no behaviour is added here.
    /// </summary>
    public DefaultDeleteButton()
    {
        InitializeComponent();
    }
}

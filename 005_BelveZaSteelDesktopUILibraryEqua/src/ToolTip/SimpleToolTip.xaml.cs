/*
 * Shows a plain tooltip with an optional header and body text.
 */
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;

/// <summary>
/// Interaction logic for SimpleToolTip.xaml
/// </summary>
public partial class SimpleToolTip : UserControl
{
    public SimpleToolTip(string title, string text)
    {
        InitializeComponent();
        this.HeaderTextBlock.Text = title;
        this.MainTextBlock.Text = text;

        // A null title or text collapses its block so it takes no space, while an empty string
        // keeps the block visible.
        if(title == null)
        {
            this.HeaderTextBlock.Visibility = System.Windows.Visibility.Collapsed;
        }
        if(text == null)
        {
            this.MainTextBlock.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}

using System.Windows;
using System.Windows.Controls;

namespace ZenraTor.WPF.Library.UserControls.ToolTip;

/// <summary>
/// A tool tip with a bold title line above a wrapped body text.
/// </summary>
public class SimpleToolTip : System.Windows.Controls.ToolTip
{
    public SimpleToolTip(string title, string text)
    {
        var panel = new StackPanel { MaxWidth = 400 };
        panel.Children.Add(new TextBlock { Text = title, FontWeight = FontWeights.Bold, Margin = new Thickness(0, 0, 0, 4) });
        panel.Children.Add(new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap });
        Content = panel;
    }
}

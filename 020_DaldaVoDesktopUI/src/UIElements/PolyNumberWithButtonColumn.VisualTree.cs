using System.Windows;
using System.Windows.Media;

namespace DaldaVo.DesktopUI.UIElements;

internal partial class PolyNumberWithButtonColumn
{
    /// <summary>
    /// The nearest ancestor of the given type in the visual tree, or null.
    /// </summary>
    private static T? FindVisualParent<T>(DependencyObject child) where T : DependencyObject
    {
        DependencyObject? parent = VisualTreeHelper.GetParent(child);
        while (parent != null && parent is not T)
            parent = VisualTreeHelper.GetParent(parent);
        return parent as T;
    }
}

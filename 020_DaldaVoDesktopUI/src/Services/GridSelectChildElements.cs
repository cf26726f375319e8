using System.Windows;

namespace DaldaVo.DesktopUI.Services;

internal static class GridSelectChildElements
{
    /// <summary>
    /// Every element below the given one in the logical tree (popups included) that is of one of
    /// the given types; none when there is no element.
    /// </summary>
    internal static List<DependencyObject> GetChildGridElements(DependencyObject? element, List<Type> types)
    {
        List<DependencyObject> found = [];
        if (element == null) return found;

        foreach (object child in LogicalTreeHelper.GetChildren(element))
        {
            if (child is not DependencyObject dependencyObject) continue;
            if (types.Any(type => type.IsInstanceOfType(dependencyObject))) found.Add(dependencyObject);
            found.AddRange(GetChildGridElements(dependencyObject, types));
        }
        return found;
    }
}

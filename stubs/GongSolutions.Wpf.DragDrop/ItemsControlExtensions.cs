// Stand-in for the ItemsControl helpers of gong-wpf-dragdrop, which no package registry serves here.
// It is not the library: only the member this repository calls is here, written from its caller,
// and it selects the item with WPF's own Selector and item container generator.
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace GongSolutions.Wpf.DragDrop.Utilities;

public static class ItemsControlExtensions
{
    /// <summary>
    /// Makes the item the selected one of the control: a Selector (TabControl, ListBox, ComboBox,
    /// DataGrid) takes it as its SelectedItem; any other ItemsControl marks the container that
    /// holds the item as selected.
    /// </summary>
    public static void SetSelectedItem(this ItemsControl itemsControl, object item)
    {
        if (itemsControl is Selector selector)
        {
            selector.SelectedItem = item;
            return;
        }

        var container = itemsControl.ItemContainerGenerator.ContainerFromItem(item);
        if (container is TreeViewItem treeViewItem)
            treeViewItem.IsSelected = true;
        else if (container is not null)
            Selector.SetIsSelected(container, true);
    }
}

using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using ZenraTor.WPF.Library.Comparer;
using ZenraTor.WPF.Library.UserControls.DataGrid;

namespace DaldaVo.DesktopUI.UIElements;

/// <summary>
/// Custom column that will align numbers to the right within a DataGrid.
/// </summary>
internal partial class PolyNumberWithButtonColumn : PolyTextWithButtonColumn
{
    /// <summary>
    /// This is per column instance. Once a grid's Sorting is hooked, later cells skip the wiring.
    /// </summary>
    private bool _isSortingInitialized = false;

    protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
    {
        FrameworkElement element = base.GenerateElement(cell, dataItem);
        // Display and editing elements are both right-aligned, so numbers keep their position
        // while being edited.
        ApplyRightAlignment(element);

        if (!_isSortingInitialized)
        {
            // Because we are subscribing to the Loaded event, HandleSorting will only be subscribed to if there is at least one row in the DataGrid.
            RoutedEventHandler? loadedHandler = null;
            loadedHandler = (s, e) =>
            {
                // The handler removes itself on first Loaded, so each cell wires the grid at most
                // once. Several cells may still run it before the flag is set.
                cell.Loaded -= loadedHandler;

                if (FindVisualParent<DataGrid>(cell) is DataGrid grid)
                {
                    // Removing before adding keeps a single Sorting subscription when several
                    // cells reach this point.
                    grid.Sorting -= HandleSorting;
                    grid.Sorting += HandleSorting;
                    _isSortingInitialized = true;
                }
            };
            cell.Loaded += loadedHandler;
        }

        return element;
    }

    protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
    {
        FrameworkElement element = base.GenerateEditingElement(cell, dataItem);
        ApplyRightAlignment(element);
        return element;
    }

    /// <summary>
    /// Reccursively applies right alignment to standard controls within a container.
    /// </summary>
    private static void ApplyRightAlignment(FrameworkElement element)
    {
        // Only TextBox, TextBlock and Panel trees are handled. Other containers keep their own
        // alignment.
        switch (element)
        {
            case TextBox textBox:
                textBox.TextAlignment = TextAlignment.Right;
                break;

            case TextBlock textBlock:
                textBlock.TextAlignment = TextAlignment.Right;
                break;

            case Panel panel:
                foreach (FrameworkElement child in panel.Children.OfType<FrameworkElement>())
                {
                    ApplyRightAlignment(child);
                }
                break;
        }
    }

    private void HandleSorting(object? sender, DataGridSortingEventArgs e)
    {
        // The grid raises Sorting for every column, and other columns keep the default sort.
        if (e.Column != this)
            return;

        // Views other than ListCollectionView fall through to the DataGrid's own sorting.
        DataGrid grid = (DataGrid)sender;

        // Try to get the underlying ListCollectionView
        if (CollectionViewSource.GetDefaultView(grid.ItemsSource) is ListCollectionView lcv)
        {
            // Handled stops the DataGrid from applying its own sort on top of CustomSort.
            e.Handled = true;

            // Ascending becomes Descending, while Descending or no direction becomes Ascending, so
            // the first click always sorts ascending.
            ListSortDirection newDirection = SortDirection == ListSortDirection.Ascending
                ? ListSortDirection.Descending
                : ListSortDirection.Ascending;

            // Update the sort direction so the UI can update. There is some buggy behaviour in the DataGrid that does not allow the HeaderStyle to redrawn to the correct sorting symbol.
            this.SortDirection = newDirection;

            // Use SortMemberPath if specified, otherwise try to get from binding
            string? sortPath = SortMemberPath;
            // The binding path is used only when SortMemberPath is empty. sortPath stays null or
            // empty when neither is available.
            if (string.IsNullOrEmpty(sortPath) && this.Binding is Binding binding)
            {
                sortPath = binding.Path.Path;
            }

            // Apply custom comparer for numeric string sorting
            lcv.CustomSort = new NumberStringComparer(sortPath, newDirection);
        }
    }
}

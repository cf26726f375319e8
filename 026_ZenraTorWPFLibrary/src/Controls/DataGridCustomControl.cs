using ZenraTor.WPF.Library.Services;
using ZenraTor.WPF.Library.UserControls;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using ZenraTor.WPF.Library.Comparer;
using ZenraTor.WPF.Library.Extension;
using ZenraTor.WPF.Library.Models;
using GarveZa.Library;

namespace ZenraTor.WPF.Library.Controls;

internal static class DataGridTabControl
{
    /// <summary>
    /// Arrow keys in an editing TextBox move between grid cells only when the caret is at the text
    /// edge; Up and Down always move.
    /// </summary>
    internal static void TextBoxArrowTab(this TextBox textBox, DataGrid grid, KeyEventArgs e) {
        // Check if caret is at the edge of the text
        if (e.Key == Key.Left &&
            textBox.CaretIndex == 0 && // Caret is at the start
            !textBox.SelectedText.Any()) // No text is selected
        {
            TabMoveHorizontal(grid, e, FocusNavigationDirection.Left);
        }

        // Unlike Left, Right does not check for selected text, so with the caret at the end it
        // leaves the cell even while text is selected.
        if (e.Key == Key.Right &&
            textBox.CaretIndex == textBox.Text.Length) {
            TabMoveHorizontal(grid, e, FocusNavigationDirection.Right);
        }


        if (e.Key == Key.Down) {
            TabMoveVertical(grid, e, FocusNavigationDirection.Down);
        }

        if (e.Key == Key.Up) {
            TabMoveVertical(grid, e, FocusNavigationDirection.Up);
        }
    }

    internal static void TextBoxArrowTabHorizontalOnly(this TextBox textBox, DataGrid grid, KeyEventArgs e) {
        // Check if caret is at the edge of the text
        if (e.Key == Key.Left &&
            textBox.CaretIndex == 0 && // Caret is at the start
            !textBox.SelectedText.Any()) // No text is selected
        {
            TabMoveHorizontal(grid, e, FocusNavigationDirection.Left);
        }

        if (e.Key == Key.Right &&
            textBox.CaretIndex == textBox.Text.Length) {
            TabMoveHorizontal(grid, e, FocusNavigationDirection.Right);
        }
    }

    // Helper for DataGrid horizontal tabbing
    private static void TabMoveHorizontal(DataGrid grid, KeyEventArgs e, FocusNavigationDirection direction) {
        var oSrc = (DependencyObject)e.OriginalSource;
        while (oSrc != null &&
               oSrc is not DataGridCell &&
               oSrc is not DataGridColumnHeader) {
            oSrc = VisualTreeHelper.GetParent(oSrc);
        }

        if (oSrc == null) {
            return;
        }

        if (oSrc is DataGridCell cell) {
            // Commits before moving so the edited value is not lost when the cell loses selection.
            grid.CommitEdit();
            cell.IsSelected = false;

            // Predict focus using the WPF method
            var predictedFocus = cell.PredictFocus(direction);
            if (predictedFocus == null) {
                // At a row edge, wraps to the next or previous row, then walks to its far end,
                // e.g. Right from the last column lands on the first column of the row below.
                var row = cell.PredictFocus(direction == FocusNavigationDirection.Right
                                                ? FocusNavigationDirection.Down
                                                : FocusNavigationDirection.Up);
                while (row is DataGridCell dataGridCell &&
                       dataGridCell.PredictFocus(direction == FocusNavigationDirection.Right
                                                     ? FocusNavigationDirection.Left
                                                     : FocusNavigationDirection.Right) is { } nextInRow) {
                    row = nextInRow;
                }

                predictedFocus = row;
            }

            // Check if the predicted focus is a DataGridCell
            if (predictedFocus is not DataGridCell nextCell) {
                // Returning here leaves the event unhandled and the old cell deselected.
                return;
            }

            // Set the grid's CurrentCell and select the new cell
            grid.CurrentCell = new DataGridCellInfo(nextCell);
            nextCell.IsSelected = true;
        }

        // Mark the event as handled
        e.Handled = true;
    }

    /// <summary>
    /// Same as TabMoveHorizontal but without wrapping; at the top or bottom row the event stays
    /// unhandled.
    /// </summary>
    private static void TabMoveVertical(DataGrid grid, KeyEventArgs e, FocusNavigationDirection direction) {
        var oSrc = (DependencyObject)e.OriginalSource;
        while (oSrc != null &&
               oSrc is not DataGridCell &&
               oSrc is not DataGridColumnHeader) {
            oSrc = VisualTreeHelper.GetParent(oSrc);
        }

        if (oSrc == null) {
            return;
        }

        if (oSrc is DataGridCell cell) {
            grid.CommitEdit();
            cell.IsSelected = false;

            // Predict focus using the WPF method
            var predictedFocus = cell.PredictFocus(direction);

            // Check if the predicted focus is a DataGridCell
            if (predictedFocus is not DataGridCell nextCell) {
                return;
            }

            // Set the grid's CurrentCell and select the new cell
            grid.CurrentCell = new DataGridCellInfo(nextCell);
            nextCell.IsSelected = true;
        }

        // Mark the event as handled
        e.Handled = true;
    }
}

/// <summary>
/// Wraps any string item in a TextBlockWithSubscript built in code, since a template cannot take
/// the string directly as SubscriptText.
/// </summary>
internal class SubscriptDataTemplateSelector : DataTemplateSelector
{
    public override DataTemplate SelectTemplate(object item, DependencyObject container) {
        if (item is string strItem) {
            // Create a DataTemplate programmatically
            var template = new DataTemplate { DataType = typeof(TextBlockWithSubscript) };

            // Create a FrameworkElementFactory for the TextBlockWithSubscript
            var factory = new FrameworkElementFactory(typeof(TextBlockWithSubscript));
            factory.SetValue(TextBlockWithSubscript.SubscriptTextProperty, strItem);
            template.VisualTree = factory;

            return template;
        }

        return base.SelectTemplate(item, container);
    }
}

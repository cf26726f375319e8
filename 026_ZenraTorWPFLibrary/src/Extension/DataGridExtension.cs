/*
 * Adds clipboard copy and paste to a WPF DataGrid, moving tab-separated text between the selected
 * cells and the bound items' properties. Both directions find each column's property path from a
 * Binding property on the column, falling back to SortMemberPath, and then walk dotted paths by
 * reflection. Copy writes enum values as their DescriptionAttribute text. Paste converts text back
 * to each property's type, matching enum descriptions or names back to values. When the pasted
 * block runs past the last row, paste appends new items to the source list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ZenraTor.WPF.Library.Extension;

public static class DataGridExtension
{
    /// <summary>
    /// Pastes the clipboard as a block whose top-left corner is the first entry of SelectedCells;
    /// each line is a row and each tab-separated field a cell. Empty lines are dropped by the
    /// split, so a blank line in the middle leaves no gap row.
    /// </summary>
    public static void PasteFromClipboard(this DataGrid grid)
    {
        // Commit any pending edits
        if (grid.CommitEdit(DataGridEditingUnit.Cell, true))
        {
            // The row commit only follows a successful cell commit; if the cell commit fails, the
            // paste still goes on.
            grid.CommitEdit(DataGridEditingUnit.Row, true);
        }

        // Get clipboard text
        var clipboardText = Clipboard.GetText();
        if (string.IsNullOrWhiteSpace(clipboardText)) {
            return;
        }

        // Split lines and tabs
        var pastedRows = clipboardText.Split(new[] { "\r\n", "\n" },
                                             StringSplitOptions.RemoveEmptyEntries);

        // Get destination cell info - use the first selected cell as starting point
        if (grid.SelectedCells.Count == 0) {
            return;
        }

        // Get the underlying collection - handle both IList and ObservableCollection
        var itemsSource = grid.ItemsSource as IList;
        // Only an ItemsSource implementing IList can be indexed and grown; any other source ends
        // the paste here.
        if (itemsSource == null) {
            return;
        }

        // The element type used to create new rows comes from the list's first generic argument,
        // or else from the runtime type of its first element; an empty non-generic list leaves it
        // null, so no rows can be added.
        System.Type? itemType = null;
        if (itemsSource != null) {
            var listType = itemsSource.GetType();
            if (listType.IsGenericType) {
                itemType = listType.GetGenericArguments().FirstOrDefault();
            }
            if (itemType == null && itemsSource.Count > 0) {
                itemType = itemsSource[0]?.GetType();
            }
        }

        var firstSelectedCell = grid.SelectedCells.First();
        // Row positions are indexes into the view's current order, with the new-item placeholder
        // removed so they line up with real items.
        var viewItems = grid.Items.Cast<object>().Where(x => x != CollectionView.NewItemPlaceholder).ToList();
        int startRowIndex = viewItems.IndexOf(firstSelectedCell.Item);
        int startColumnIndex = firstSelectedCell.Column.DisplayIndex;

        // Handle new row placeholder
        if (firstSelectedCell.Item == CollectionView.NewItemPlaceholder) {
            // Pasting from the placeholder row starts just past the last real item, so pasted
            // lines are appended as new items.
            startRowIndex = viewItems.Count;
        }
        // An item not found in the view gives -1, which is clamped to the first row.
        if (startRowIndex < 0) {
            startRowIndex = 0;
        }

        // Paste rows and cells
        for (int i = 0; i < pastedRows.Length; i++)
        {
            var pastedCells = pastedRows[i].Split('\t');

            // Calculate target row index - start from the selected cell position and go down
            var targetRowIndex = startRowIndex + i;

            // Ensure we have enough rows - expand the collection if needed
            if (itemsSource != null && itemType != null)
            {
                // Example: with three items, the selection on row 2 and four pasted lines, the
                // target rows are 2 to 5. Rows 3, 4 and 5 are then created with the type's
                // parameterless constructor and added to both the source and the local list.
                while (targetRowIndex >= viewItems.Count)
                {
                    var newItem = Activator.CreateInstance(itemType);
                    itemsSource.Add(newItem);
                    viewItems.Add(newItem);
                }
            }
            else if (targetRowIndex >= viewItems.Count)
            {
                // If we can't expand the collection, break out
                break;
            }

            var targetItem = viewItems[targetRowIndex];

            if (targetItem == null) {
                continue;
            }

            // Fields are written left to right by display index, and fields past the last column
            // are dropped; for example, starting at display index 4 of 6 columns, only the first
            // two fields of each line are used.
            for (int j = 0; j < pastedCells.Length && startColumnIndex + j < grid.Columns.Count; j++)
            {
                var pastedCell = pastedCells[j];
                var targetColumn = grid.ColumnFromDisplayIndex(startColumnIndex + j);

                // Get the column's binding path
                string? bindingPath = null;
                // A column with a public Binding property that holds a Binding supplies that
                // binding's path; any other column gives null here.
                var bindingProperty = targetColumn.GetType().GetProperty("Binding");
                if (bindingProperty != null)
                {
                    bindingPath = (bindingProperty.GetValue(targetColumn) as System.Windows.Data.Binding)?.Path?.Path;
                }

                // Also try to get binding from SortMemberPath as fallback
                if (bindingPath == null && !string.IsNullOrEmpty(targetColumn.SortMemberPath))
                {
                    // A column without such a binding falls back to SortMemberPath, which is read
                    // as a property path on the item.
                    bindingPath = targetColumn.SortMemberPath;
                }

                // Only proceed if we have a valid binding path
                if (!string.IsNullOrEmpty(bindingPath) && targetItem != null) {
                    // Find the property and set the pasted value
                    SetNestedPropertyValue(targetItem, bindingPath, pastedCell);
                }
            }
        }
        // The refresh rebuilds the view after all rows are written, so values set through
        // reflection and rows added to the source show in the grid.
        grid.CommitEdit(DataGridEditingUnit.Row, true);
        // Refresh to reflect changes
        ((CollectionView)grid.Items).Refresh();
    }

    /// <summary>
    /// Copies only the selected cells, one line per row ordered by the item's position in the view,
    /// with the cells in each line ordered by column display index. A ragged selection gives lines
    /// of different lengths, with no fields for unselected columns.
    /// </summary>
    public static void CopyDataGridToClipboard(this DataGrid grid)
    {
        if (grid.SelectedCells.Count == 0) {
            return;
        }

        // Group cells by row
        var cellsByRow = grid.SelectedCells
                             .GroupBy(c => ((CollectionView)grid.Items).IndexOf(c.Item))
                             .OrderBy(g => g.Key);

        var clipboardLines = new List<string>();

        foreach (var rowGroup in cellsByRow)
        {
            // Sort columns by display order
            var orderedCells = rowGroup.OrderBy(c => c.Column.DisplayIndex);

            var lineParts = new List<string>();

            foreach (var cell in orderedCells)
            {
                // Get the column binding path
                string? bindingPath = null;
                // Path lookup matches the paste side, so copied text can be pasted back into the
                // same columns.
                var bindingProperty = cell.Column.GetType().GetProperty("Binding");
                if (bindingProperty != null)
                {
                    bindingPath = (bindingProperty.GetValue(cell.Column) as System.Windows.Data.Binding)?.Path?.Path;
                }

                // Also try to get binding from SortMemberPath as fallback
                if (bindingPath == null && !string.IsNullOrEmpty(cell.Column.SortMemberPath))
                {
                    bindingPath = cell.Column.SortMemberPath;
                }

                // Only proceed if we have a valid binding path
                if (!string.IsNullOrEmpty(bindingPath)) {
                    // Get the value using the binding path
                    var valueObj = GetNestedPropertyValue(cell.Item, bindingPath);
                    // Enums are written as their description text, which ParseEnumFromDescription
                    // accepts on paste; null values become empty strings.
                    string value = valueObj is Enum e ? GetEnumDescription(e) : valueObj?.ToString() ?? "";
                    lineParts.Add(value);
                }
                else
                {
                    // A column with no resolvable path still adds an empty field, which keeps
                    // later fields under their own columns.
                    lineParts.Add("");
                }
            }

            clipboardLines.Add(string.Join("\t", lineParts));
        }

        // Copy to clipboard
        Clipboard.SetText(string.Join("\r\n", clipboardLines));
    }

    /// <summary>
    /// Follows a dotted path one property at a time, re-reading the runtime type at each step so
    /// that properties of derived types are found. A missing property or a null anywhere along the
    /// path returns null. For example, "Owner.Name" reads item.Owner and then Owner.Name.
    /// </summary>
    private static object? GetNestedPropertyValue(object? target, string path)
    {
        if (target == null || string.IsNullOrEmpty(path)) {
            return null;
        }

        var parts = path.Split('.');
        object? current = target;
        System.Type type = current.GetType();

        foreach (var part in parts)
        {
            var prop = type.GetProperty(part);
            if (prop == null) {
                return null;
            }

            current = prop.GetValue(current);
            if (current == null) {
                return null;
            }

            type = current.GetType();
        }

        return current;
    }

    /// <summary>
    /// Falls back to the plain ToString text when the value matches no single field, such as an
    /// undefined number or combined flags, or when the field has no description.
    /// </summary>
    private static string GetEnumDescription(Enum enumValue)
    {
        var memberInfo = enumValue.GetType().GetField(enumValue.ToString());
        if (memberInfo == null) {
            return enumValue.ToString();
        }

        var description = memberInfo.GetCustomAttributes(typeof(DescriptionAttribute), false)
                                    .Cast<DescriptionAttribute>()
                                    .FirstOrDefault();

        return description?.Description ?? enumValue.ToString();
    }

    /// <summary>
    /// Matches text, ignoring case, against each field's description, or against its name when it
    /// has none. Enum.TryParse then catches names of described fields and numbers, but a result is
    /// accepted only if it is a defined value.
    /// </summary>
    private static object? ParseEnumFromDescription(System.Type enumType, string rawValue)
    {
        var fields = enumType.GetFields(BindingFlags.Public | BindingFlags.Static);
        foreach (var field in fields)
        {
            var descriptionAttr = field.GetCustomAttributes(typeof(DescriptionAttribute), false)
                                       .Cast<DescriptionAttribute>()
                                       .FirstOrDefault();
            string candidate = descriptionAttr?.Description ?? field.Name;
            if (string.Equals(candidate, rawValue, StringComparison.OrdinalIgnoreCase)) {
                return field.GetValue(null);
            }
        }

        if (Enum.TryParse(enumType, rawValue, true, out var parsed) && Enum.IsDefined(enumType, parsed)) {
            return parsed;
        }

        return null;
    }

    /// <summary>
    /// Walks intermediate properties the same way as GetNestedPropertyValue, but stops silently on
    /// a missing or null step, or on a read-only final property.
    /// </summary>
    private static void SetNestedPropertyValue(object? target, string path, string rawValue)
    {
        if (target == null || string.IsNullOrEmpty(path)) {
            return;
        }

        var parts = path.Split('.');
        object? current = target;
        System.Type type = current.GetType();

        for (int i = 0; i < parts.Length - 1; i++)
        {
            var prop = type.GetProperty(parts[i]);
            if (prop == null) {
                return;
            }

            current = prop.GetValue(current);
            if (current == null) {
                return;
            }

            type = current.GetType();
        }

        var lastPart = parts.Last();
        var finalProp = type.GetProperty(lastPart);
        if (finalProp == null || !finalProp.CanWrite) {
            return;
        }

        try
        {
            var targetType = finalProp.PropertyType;
            // Nullable<T> is converted as T, so text like "3.5" can fill a double? property.
            var underlying = Nullable.GetUnderlyingType(targetType);
            if (underlying != null) {
                targetType = underlying;
            }

            object? value;
            if (targetType == typeof(string)) {
                value = rawValue;
            }
            else if (string.IsNullOrWhiteSpace(rawValue)) {
                // Blank text gives null for reference and nullable types, and the default value
                // (0, false, first enum value of zero) for plain value types.
                value = (finalProp.PropertyType.IsValueType && Nullable.GetUnderlyingType(finalProp.PropertyType) == null)
                    ? Activator.CreateInstance(finalProp.PropertyType)
                    : null;
            }
            else if (targetType.IsEnum) {
                value = ParseEnumFromDescription(targetType, rawValue);
                if (value == null) {
                    // Text that matches no enum member leaves the property unchanged instead of
                    // writing a default.
                    return;
                }
            }
            else {
                // Convert.ChangeType parses with the current culture; text it cannot convert
                // throws, the catch below swallows it, and the property keeps its old value.
                value = Convert.ChangeType(rawValue, targetType);
            }

            finalProp.SetValue(current, value);
        }
        catch
        {
            // Ignore conversion/set errors
        }
    }
}

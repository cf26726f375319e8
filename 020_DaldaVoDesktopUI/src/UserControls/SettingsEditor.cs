using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace DaldaVo.DesktopUI.UserControls;

/// <summary>
/// Builds the rows of the plain settings editors: each row edits one property of a settings
/// object through a binding, so an edit goes straight into the object.
/// </summary>
internal static class SettingsEditor
{
    internal static CheckBox AddCheckBox(Panel panel, string label, string path)
    {
        CheckBox checkBox = new() { Content = label, Margin = new Thickness(5, 2, 5, 2) };
        checkBox.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, new Binding(path));
        panel.Children.Add(checkBox);
        return checkBox;
    }

    internal static DockPanel AddComboBox(Panel panel, string label, IEnumerable options, string path)
    {
        ComboBox comboBox = new() { ItemsSource = options, MinWidth = 120 };
        comboBox.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new Binding(path));
        return AddRow(panel, label, comboBox);
    }

    internal static DockPanel AddTextBox(Panel panel, string label, string path)
    {
        TextBox textBox = new() { MinWidth = 80 };
        textBox.SetBinding(TextBox.TextProperty, new Binding(path) { UpdateSourceTrigger = UpdateSourceTrigger.LostFocus });
        return AddRow(panel, label, textBox);
    }

    private static DockPanel AddRow(Panel panel, string label, FrameworkElement editor)
    {
        DockPanel row = new() { Margin = new Thickness(5, 2, 5, 2) };
        TextBlock text = new() { Text = label, Width = 150, VerticalAlignment = VerticalAlignment.Center };
        DockPanel.SetDock(text, Dock.Left);
        row.Children.Add(text);
        row.Children.Add(editor);
        panel.Children.Add(row);
        return row;
    }
}

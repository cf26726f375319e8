using System.Windows.Controls;

namespace ZenraTor.WPF.Library.UserControls.DataGrid;

/// <summary>
/// A combo box column; the view fills ItemsSource and the selected-item binding.
/// </summary>
public class ComboBoxColumn : DataGridComboBoxColumn
{
}

/// <summary>
/// A combo box column whose items are shown by their Name.
/// </summary>
public class ComboBoxNameColumn : ComboBoxColumn
{
    public ComboBoxNameColumn()
    {
        DisplayMemberPath = "Name";
    }
}

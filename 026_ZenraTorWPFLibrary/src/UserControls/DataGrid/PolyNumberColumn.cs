using System.Windows;
using System.Windows.Controls;

namespace ZenraTor.WPF.Library.UserControls.DataGrid;

/// <summary>
/// A text column whose numbers are right-aligned, shown and edited.
/// </summary>
public class PolyNumberColumn : DataGridTextColumn
{
    protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
    {
        var element = base.GenerateElement(cell, dataItem);
        if (element is TextBlock textBlock)
        {
            textBlock.TextAlignment = TextAlignment.Right;
        }
        return element;
    }

    protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
    {
        var element = base.GenerateEditingElement(cell, dataItem);
        if (element is TextBox textBox)
        {
            textBox.TextAlignment = TextAlignment.Right;
        }
        return element;
    }
}

/// <summary>
/// The PolyNumberColumn under the name the concrete views use.
/// </summary>
public class ValnenexNumberColumn : PolyNumberColumn
{
}

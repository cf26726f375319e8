using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using ZenraTor.WPF.Library.Models;

namespace ZenraTor.WPF.Library.UserControls.LoadCombinationDataGrid;

/// <summary>
/// A grid of load combinations: a delete button, the combination's Name, one factor column per
/// entry of ColumnHeaders, then the columns the view declares. Rows are items with a Name and a
/// LoadCasesAndFactors list of <see cref="ILoadCaseAndFactorViewModel"/>; a factor column shows the
/// factor whose LoadCaseName equals its header, and is empty where the row has no such load case.
/// </summary>
public class LoadCombinationDataGrid : System.Windows.Controls.DataGrid
{
    private readonly List<DataGridColumn> _generatedColumns = new();
    private ObservableCollection<string> _columnHeaders = new();

    /// <summary>
    /// Raised with the clicked delete button as sender; its DataContext is the row's item.
    /// </summary>
    public event RoutedEventHandler? DeleteButtonClick;

    public LoadCombinationDataGrid()
    {
        AutoGenerateColumns = false;
    }

    public ObservableCollection<string> ColumnHeaders
    {
        get => _columnHeaders;
        set
        {
            _columnHeaders = value ?? new ObservableCollection<string>();
            SetUpColumns();
        }
    }

    protected override void OnInitialized(EventArgs e)
    {
        base.OnInitialized(e);
        SetUpColumns();
    }

    /// <summary>
    /// Replaces the generated columns at the front; the columns declared in XAML stay after them.
    /// </summary>
    private void SetUpColumns()
    {
        foreach (var column in _generatedColumns)
        {
            Columns.Remove(column);
        }
        _generatedColumns.Clear();

        var deleteButton = new FrameworkElementFactory(typeof(Button));
        deleteButton.SetValue(ContentControl.ContentProperty, "X");
        deleteButton.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((s, e) => DeleteButtonClick?.Invoke(s, e)));
        _generatedColumns.Add(new DataGridTemplateColumn { CellTemplate = new DataTemplate { VisualTree = deleteButton }, IsReadOnly = true });
        _generatedColumns.Add(new DataGridTextColumn { Header = "Name", Binding = new Binding("Name") });
        foreach (var header in _columnHeaders)
        {
            _generatedColumns.Add(new LoadCaseFactorColumn(header));
        }

        for (int i = 0; i < _generatedColumns.Count; i++)
        {
            Columns.Insert(i, _generatedColumns[i]);
        }
    }

    /// <summary>
    /// The factor of the row's load case whose name is the column's header.
    /// </summary>
    private class LoadCaseFactorColumn : DataGridColumn
    {
        private readonly string _loadCaseName;

        public LoadCaseFactorColumn(string loadCaseName)
        {
            _loadCaseName = loadCaseName;
            Header = loadCaseName;
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            var textBlock = new TextBlock { TextAlignment = TextAlignment.Right };
            if (GetLoadCaseAndFactor(dataItem) is { } loadCaseAndFactor)
            {
                textBlock.SetBinding(TextBlock.TextProperty, new Binding(nameof(ILoadCaseAndFactorViewModel.Factor)) { Source = loadCaseAndFactor, Mode = BindingMode.OneWay });
            }
            return textBlock;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            if (GetLoadCaseAndFactor(dataItem) is not { } loadCaseAndFactor)
            {
                return GenerateElement(cell, dataItem);
            }

            var textBox = new TextBox { TextAlignment = TextAlignment.Right };
            textBox.SetBinding(TextBox.TextProperty, new Binding(nameof(ILoadCaseAndFactorViewModel.Factor))
            {
                Source = loadCaseAndFactor,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.Explicit
            });
            return textBox;
        }

        protected override object? PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            if (editingElement is TextBox textBox)
            {
                textBox.Focus();
                textBox.SelectAll();
                return textBox.Text;
            }
            return null;
        }

        protected override void CancelCellEdit(FrameworkElement editingElement, object uneditedValue)
        {
            if (editingElement is TextBox textBox)
            {
                textBox.GetBindingExpression(TextBox.TextProperty)?.UpdateTarget();
            }
        }

        protected override bool CommitCellEdit(FrameworkElement editingElement)
        {
            if (editingElement is TextBox textBox)
            {
                textBox.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
            }
            return true;
        }

        private ILoadCaseAndFactorViewModel? GetLoadCaseAndFactor(object dataItem)
        {
            var loadCasesAndFactors = dataItem?.GetType().GetProperty("LoadCasesAndFactors")?.GetValue(dataItem) as IEnumerable<ILoadCaseAndFactorViewModel>;
            return loadCasesAndFactors?.FirstOrDefault(item => item.LoadCaseName == _loadCaseName);
        }
    }
}

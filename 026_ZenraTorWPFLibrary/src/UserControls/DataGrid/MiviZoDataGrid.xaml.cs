using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using GarveZa.Library;
using GarveZa.Library.Units;
using ZenraTor.WPF.Library.EventArguments;
using ZenraTor.WPF.Library.Models;

namespace ZenraTor.WPF.Library.UserControls.DataGrid;

/// <summary>
/// A list of standard sections (name, h, A and g) with one result column per result header. The
/// sections shown are those whose Type matches the type filter; "Calculate all" asks the owner to
/// calculate them through CalculateResultEvent, and selecting a row raises SectionChangedEvent.
/// </summary>
public partial class MiviZoDataGrid : UserControl
{
    /// <summary>
    /// Number of columns declared in XAML; result columns are added after them.
    /// </summary>
    private readonly int _startColumnCount;

    private List<SectionDataGridViewModel> _allSections = new();
    private IReadOnlyList<string> _resultHeader = new List<string>().AsReadOnly();
    private string? _sectionTypeFilter;

    public event EventHandler<SectionChangedEventArgs>? SectionChangedEvent;
    public event EventHandler<CalculateStandardSectionResultEventArgs>? CalculateResultEvent;

    public MiviZoDataGrid()
    {
        InitializeComponent();
        _startColumnCount = SectionsDataGrid.Columns.Count;
    }

    /// <summary>
    /// The rows the user has selected.
    /// </summary>
    public IEnumerable<SectionDataGridViewModel> SelectedSections => SectionsDataGrid.SelectedItems.OfType<SectionDataGridViewModel>();

    /// <summary>
    /// The sections that pass the type filter, all of them while no filter is set.
    /// </summary>
    private IEnumerable<SectionDataGridViewModel> ShownSections =>
        _allSections.Where(item => _sectionTypeFilter == null || item.Type?.ToString() == _sectionTypeFilter).ToList();

    /// <summary>
    /// Replaces the sections, whose A, g and height are already display values in the given
    /// units, and names those units in the headers. Every section gets uncalculated results for the
    /// current result header.
    /// </summary>
    public void SetUpConstructor(IEnumerable<SectionDataGridViewModel> sections, IUnitConverter<Lenght> geometryConverter,
        IUnitConverter<Area> areaConverter, IUnitConverter<WeightPerUnitLenght> selfWeightConverter)
    {
        _allSections = sections.ToList();
        HeightColumn.Header = $"h [{geometryConverter.DisplayUnit}]";
        AColumn.Header = $"A [{areaConverter.DisplayUnit}]";
        GColumn.Header = $"g [{selfWeightConverter.DisplayUnit}]";
        SetResults();
        UpdateSections();
    }

    /// <summary>
    /// One result column per header, in order; every section's earlier results are dropped.
    /// </summary>
    public void SetResultHeader(List<string> resultHeader)
    {
        _resultHeader = resultHeader.ToList().AsReadOnly();
        SetResults();

        while (SectionsDataGrid.Columns.Count > _startColumnCount)
        {
            SectionsDataGrid.Columns.RemoveAt(SectionsDataGrid.Columns.Count - 1);
        }

        for (int i = 0; i < _resultHeader.Count; i++)
        {
            SectionsDataGrid.Columns.Add(new DataGridTextColumn
            {
                Header = new TextBlockWithSubscript { SubscriptText = _resultHeader[i] },
                Binding = new Binding($"Results[{i}].Value"),
                CellStyle = new Style(typeof(DataGridCell))
                {
                    Setters =
                    {
                        new Setter(ForegroundProperty, new Binding($"Results[{i}].Color")),
                        new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Right)
                    }
                },
                CanUserSort = false
            });
        }
        UpdateSections();
    }

    public void ClearSectionResults()
    {
        foreach (var section in _allSections)
        {
            section.ClearResult();
        }
        UpdateSections();
    }

    /// <summary>
    /// Shows only the sections whose Type, as text, equals the filter.
    /// </summary>
    public void SetSectionTypeFilter(string sectionType)
    {
        _sectionTypeFilter = sectionType;
        UpdateSections();
    }

    private void SetResults()
    {
        foreach (var section in _allSections)
        {
            section.Results = _resultHeader.Select(title => new SectionResultSummeryViewModel(title)).ToList().AsReadOnly();
        }
    }

    /// <summary>
    /// Rebinds the rows, which raise no change notification, and offers "Calculate all" while there
    /// are result columns and no shown section has a result yet.
    /// </summary>
    private void UpdateSections()
    {
        var shown = ShownSections;
        SectionsDataGrid.ItemsSource = null;
        SectionsDataGrid.ItemsSource = shown;
        CalculateAllButton.Visibility = _resultHeader.Count > 0 && !shown.Any(item => item.Results.Any(result => result.IsCalculated))
            ? Visibility.Visible
            : Visibility.Collapsed;
    }

    private void SectionsDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (e.AddedItems.Count == 1 && e.AddedItems[0] is SectionDataGridViewModel section)
        {
            SectionChangedEvent?.Invoke(this, new SectionChangedEventArgs(section.Section));
        }
    }

    /// <summary>
    /// The owner calculates synchronously; the rows are redrawn once it returns.
    /// </summary>
    private void CalculateAllButton_Click(object sender, RoutedEventArgs e)
    {
        Cursor = Cursors.Wait;
        CalculateResultEvent?.Invoke(this, new CalculateStandardSectionResultEventArgs(ShownSections));
        UpdateSections();
        Cursor = Cursors.Arrow;
    }
}

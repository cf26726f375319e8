/*
 * Lists standard steel sections in a DataGrid, filtered by exact section type, with one result
 * column per result header appended after the columns defined in XAML. SetUnitService must come
 * before SetSections and before the header titles are read, since both throw without it.
 * SetSectionTypeFilter and SetResultHeader rebuild the grid's rows. The Calculate All button
 * raises CalculateResultEvent for the filtered sections and then refreshes the grid. Header texts
 * and the button margin are recomputed once after the next layout pass, and a pending selection is
 * applied only after loading.
 */
using ZenraTor.WPF.Library.UserControls;
using MiviZo.Steel.DesktopUI.Library.EventArguments;
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.StandardSections;
using MiviZo.Steel.Library.Models.Sections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace MiviZo.Steel.DesktopUI.Library.UserControls;

public partial class StandardSectionsUC : UserControl
{
    /// <summary>
    /// Count of XAML-defined columns, captured in the constructor. Columns at or past this index
    /// are the dynamic result columns that get removed and recreated.
    /// </summary>
    private readonly int StandardSectionsDataGridStartColumn;

    private List<StandardSectionViewModel> AllSelectableSections { get; set; } = new List<StandardSectionViewModel>();

    private IReadOnlyList<string> _resultHeader = new List<string>().AsReadOnly();
    private UnitService? _unitService;
    /// <summary>
    /// Row position within SelectedSteelSections waiting to be selected, where -1 means nothing is
    /// pending. It is kept until MoveToIndex can apply it.
    /// </summary>
    private int SelectedStandardSectionIndex = -1;

    public event EventHandler<CalculateStandardSectionResultEventArgs>? CalculateResultEvent;
    public event EventHandler<SectionChangedEventArgs>? SectionChangedEvent;

    public string HeightTitle
    {
        get
        {
            if (_unitService is null)
                throw new Exception("UnitService must be set");

            return $"h [{_unitService.GeometryConverter.DisplayUnit}]";
        }
    }
    public string ATitle
    {
        get
        {
            if (_unitService is null)
                throw new Exception("UnitService must be set");

            return $"A [{_unitService.AreaConverter.DisplayUnit}]";
        }
    }
    public string GTitle
    {
        get
        {
            if (_unitService is null)
                throw new Exception("UnitService must be set");

            return $"g [{_unitService.SelfWeightConverter.DisplayUnit}]";
        }
    }
    /// <summary>
    /// Recomputed on every access. It keeps only sections whose runtime type equals one of
    /// SectionTypes exactly, so subclasses are excluded. SectionTypes must be set by
    /// SetSectionTypeFilter before this is enumerated.
    /// </summary>
    public IEnumerable<StandardSectionViewModel> SelectedSteelSections => AllSelectableSections.Where(item => SectionTypes.Any(item2 => item2 == item.Section.GetType()));
    /// <summary>
    /// Bound to the Calculate All button's margin, which places it just under the column headers at
    /// a computed distance from the right.
    /// </summary>
    public Thickness CalculateAllMargin => new(0, CalculateAllButtonTopPosition, CalculateAllButtonRightPosition, 0);

    private IEnumerable<Type> SectionTypes
    {
        get;
        set;
    }

    /// <summary>
    /// Minimum width of each result column: the button width plus 60, shared among the headers, and
    /// never below 50. It is 0 without headers. Example: a button 140 wide with 4 headers gives
    /// (140+60)/4 = 50.
    /// </summary>
    private double ResultSummeryWidth
    {
        get
        {
            if (0 < _resultHeader.Count)
            {
                double headerCount = _resultHeader.Count;

                double offset = 60;
                return Math.Max((CalculateAllButton.Width + offset) / headerCount, 50);
            }
            return 0;
        }
    }
    private double CalculateAllButtonRightPosition
    {
        get
        {
            if (_resultHeader.Count > 0)
            {
                double min = 50;
                ScrollViewer? scroll = FindVisualChild<ScrollViewer>(StandardSectionsDataGrid);
                // Before the grid's ScrollViewer exists, the margin is estimated as 50 plus 25 per
                // header beyond three. Example: 5 headers gives 100, less the scrollbar width when
                // 15 or fewer sections are shown.
                if (scroll is null)
                {
                    // Add space for disableds columns
                    min += Math.Max(_resultHeader.Count - 3, 0) * 25;

                    // Small amounts of sections then no scroll bar so no offset bust be added
                    if (SelectedSteelSections.Count() > 15)
                        return min;
                    else
                        return min - SystemParameters.VerticalScrollBarWidth;
                }

                double headerCount = _resultHeader.Count;
                // Total result-column width, capped at the grid width minus 135. Example: width
                // 50, 4 headers and a grid 600 wide give min(200, 465) = 200.
                double offset = Math.Min(ResultSummeryWidth * headerCount, StandardSectionsDataGrid.ActualWidth - 135);

                if (scroll.ComputedVerticalScrollBarVisibility == Visibility.Visible)
                {
                    offset += SystemParameters.VerticalScrollBarWidth * 2;
                }
                else
                {
                    min -= SystemParameters.VerticalScrollBarWidth;
                }
                offset -= CalculateAllButton.Width;

                // Half of what remains after the button width, but never less than min. Continuing
                // the example, a button 140 wide gives (200-140)/2 = 30, which is compared with 50
                // minus the scrollbar width.
                return Math.Max(offset / 2, min);
            }
            return 0;
        }
    }
    private double CalculateAllButtonTopPosition
    {
        get
        {
            // Height of the column-header row, so that the button sits directly beneath it. It is
            // 0 before the header presenter is in the visual tree.
            DataGridColumnHeadersPresenter? border = FindVisualChild<DataGridColumnHeadersPresenter>(StandardSectionsDataGrid);
            if (border == null)
                return 0;

            return border.ActualHeight;
        }
    }

    public StandardSectionsUC()
    {
        InitializeComponent();

        // Must run after InitializeComponent, so that only the XAML columns are counted.
        StandardSectionsDataGridStartColumn = StandardSectionsDataGrid.Columns.Count;
    }

    internal void SetResultHeader(IEnumerable<string> resultHeader)
    {
        // Each section then receives one new result entry per header, in header order. The dynamic
        // columns bind to these entries by position.
        _resultHeader = resultHeader.ToList().AsReadOnly();

        foreach (var item in AllSelectableSections)
        {
            List<ResultSummeryViewModel> tempResults = new();
            foreach (var item2 in resultHeader)
            {
                tempResults.Add(new ResultSummeryViewModel(item2));
            }
            item.Results = tempResults.AsReadOnly();
        }
        SetUpStandardsSectionResultSummeries();

        UpdateStandardsSectionResultSummeries();
    }

    internal void ClearSectionResults()
    {
        // Does nothing when no section holds results. Setting ItemsSource to null first makes the
        // grid re-read its rows.
        if (AllSelectableSections.Any(item => item.Results.Count > 0))
        {
            foreach (var item in AllSelectableSections)
            {
                item.ClearResult();
            }


            StandardSectionsDataGrid.ItemsSource = null;
            StandardSectionsDataGrid.ItemsSource = SelectedSteelSections;
            CalculateAllButton.Visibility = Visibility.Visible;
        }
    }

    internal void SetUnitService(UnitService unitService)
    {
        _unitService = unitService;
    }

    internal void SetSections(IEnumerable<ISection> sections)
    {
        if (_unitService is null)
            throw new Exception($"{nameof(StandardSectionsUC)} is missing {nameof(_unitService)} in {nameof(SetSections)}");

        List<StandardSectionViewModel> newItems = new();
        foreach (var item in sections)
        {
            newItems.Add(new StandardSectionViewModel(item, _unitService.AreaConverter, _unitService.SelfWeightConverter, _unitService.GeometryConverter));
        }

        // The grid is not refreshed here. The new sections appear after the next filter change,
        // header change, load or calculation.
        AllSelectableSections = newItems;
    }

    internal void SetSectionTypeFilter(IEnumerable<Type> sectionTypes)
    {
        SectionTypes = sectionTypes;
        UpdateStandardsSectionResultSummeries();
    }

    internal void MarkSelectedSectionIfValid(ISection section)
    {
        int count = 0;
        int index = -1;
        // Matches by name within the filtered list, so index is a grid row position. When nothing
        // matches, an earlier pending index stays.
        foreach (var item in SelectedSteelSections)
        {
            if (item.Name == section.Name)
            {
                index = count;
                break;
            }
            count++;
        }

        if (index != -1)
        {
            SelectedStandardSectionIndex = index;
        }

        MoveToIndex();
    }

    private void UpdateAHeaderAndCalculateAllMargin()
    {
        AColumn.Header = ATitle;
        HeightColumn.Header = HeightTitle;
        GColumn.Header = GTitle;
        // Forces the margin binding to re-read CalculateAllMargin, whose value depends on the
        // current visual tree and sizes.
        CalculateAllButton.GetBindingExpression(MarginProperty).UpdateTarget();
    }

    private void SetUpStandardsSectionResultSummeries()
    {
        // Clear previus dynamic columns
        while (StandardSectionsDataGrid.Columns.Count > StandardSectionsDataGridStartColumn)
        {
            StandardSectionsDataGrid.Columns.Remove(StandardSectionsDataGrid.Columns.Last());
        }

        for (int i = 0; i < _resultHeader.Count; i++)
        {
            DataGridTextColumn column = new()
            {
                Header = new TextBlockWithSubscript()
                {
                    Text = _resultHeader[i],
                },

                Binding = new Binding($"Results[{i}].Value"),
                CellStyle = new Style()
                {
                    TargetType = typeof(DataGridCell),
                    Setters = {
                        new Setter(ForegroundProperty, new Binding($"Results[{i}].Color")),
                        new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Right)
                    }
                },
                MinWidth = ResultSummeryWidth,
                CanUserSort = false
            };

            StandardSectionsDataGrid.Columns.Add(column);
        }
    }

    private void UpdateStandardsSectionResultSummeries()
    {
        // Resetting to null first makes the grid take a fresh enumeration of the recomputed
        // filter.
        StandardSectionsDataGrid.ItemsSource = null;
        StandardSectionsDataGrid.ItemsSource = SelectedSteelSections;


        // Because && binds tighter than ||, the button is hidden when there are no result headers,
        // or when some shown section already has a calculated result.
        if (SelectedSteelSections?.Count() > 0 && SelectedSteelSections.Any(item => item.Results.Any(item2 => item2.IsCalculated)) || _resultHeader.Count == 0)
        {
            CalculateAllButton.Visibility = Visibility.Collapsed;
        }
        else
        {
            CalculateAllButton.Visibility = Visibility.Visible;
        }

        // This runs for the next layout pass only, because the handler removes itself.
        StandardSectionsDataGrid.LayoutUpdated += StandardSectionsDataGrid_LayoutUpdated;
    }

    private void StandardSectionsDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Only a single newly added row raises SectionChangedEvent.
        if (sender is DataGrid && e.AddedItems.Count == 1
            && e.AddedItems[0] is StandardSectionViewModel addedItem)
        {
            SectionChangedEvent?.Invoke(sender, new SectionChangedEventArgs(addedItem.Section));
        }
    }

    private void CalculateAllButton_Click(object sender, RoutedEventArgs e)
    {
        Cursor = Cursors.Wait;

        // The event is raised synchronously, so the wait cursor covers the handlers. The refresh
        // afterwards shows their results and re-evaluates the button's visibility.
        CalculateResultEvent?.Invoke(sender, new CalculateStandardSectionResultEventArgs(SelectedSteelSections));
        UpdateStandardsSectionResultSummeries();

        Cursor = Cursors.Arrow; ;
    }

    /// <summary>
    /// Depth-first search that returns the first descendant of the requested type, testing each
    /// child before descending into it. It returns null when none exists yet.
    /// </summary>
    private childItem? FindVisualChild<childItem>(DependencyObject obj) where childItem : DependencyObject
    {
        for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
        {
            DependencyObject child = VisualTreeHelper.GetChild(obj, i);
            if (child != null && child is childItem item)
                return item;
            else
            {
                childItem? childOfChild = default;
                if (child != null)
                    childOfChild = FindVisualChild<childItem>(child);

                if (childOfChild != null)
                    return childOfChild;
            }
        }
        return null;
    }

    // Needed to avoid a bug which updates the width of A and the width of calculate all buttons even though this is not needed aka. calculated the wrong with
    private void StandardSectionsDataGrid_LayoutUpdated(object? sender, EventArgs e)
    {
        // Unsubscribing first limits the refresh to one run per
        // UpdateStandardsSectionResultSummeries call instead of every layout pass.
        StandardSectionsDataGrid.LayoutUpdated -= StandardSectionsDataGrid_LayoutUpdated;
        UpdateAHeaderAndCalculateAllMargin();
    }

    // This gets called when you swith tab between Steel section and Standards section
    // It is neccessary to relode the update to see the content. After this it shows.
    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
        UpdateStandardsSectionResultSummeries();

        MoveToIndex();
    }

    private void MoveToIndex()
    {
        // Until both the control and the grid are loaded, the index stays pending for
        // UserControl_Loaded.
        if (SelectedStandardSectionIndex >= 0 && IsLoaded is true && StandardSectionsDataGrid.IsLoaded is true)
        {
            // Items follows SelectedSteelSections, the same filtered order that
            // MarkSelectedSectionIfValid counted in.
            var item = StandardSectionsDataGrid.Items[SelectedStandardSectionIndex];

            if (StandardSectionsDataGrid.SelectedItem != item)
            {
                StandardSectionsDataGrid.SelectedItem = item;
                StandardSectionsDataGrid.ScrollIntoView(item);
            }

            // Cleared after use so that a later load does not reselect the row.
            SelectedStandardSectionIndex = -1;
        }
    }
}

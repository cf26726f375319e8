/*
 * Shows the longitudinal bars of a section in a grid whose headers carry the current display
 * units, and lets the user change each bar's compression method. SetDetails binds a list of row
 * view models. Grid edits change those same row objects, and GetUpdatedLongitudinal later turns
 * each row back into a bar that carries the chosen method. Selecting a bar row is reported through
 * SelectedReinforcementChanged.
 */
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;
using BelveZa.Concrete.DesktopUI.Library.Windows.ViewModel;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models.Reinforcement;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace BelveZa.Concrete.DesktopUI.Library.Windows.LongitudinalReinforcementDetails;
/// <summary>
/// Interaction logic for LongitudinalReinforcementDetailsListUC.xaml
/// </summary>
public partial class LongitudinalReinforcementDetailsListUC : UserControl
{
    private List<LongitudinalReinforcementDetailListItemViewModel> _detailsViewModels;

    public LongitudinalReinforcementDetailsListUC()
    {
        InitializeComponent();
        // Headers read the display units once, when the control is built.
        SetHeader();
    }

    public event EventHandler<SelectionChangedEventArgs> SelectedReinforcementChanged;

    /// <summary>
    /// Each get returns a new list in the order Auto, True, False.
    /// </summary>
    public List<ConfinedReinforcementForCompressionMethod> ConfinedReinforcementForCompressionMethods
    {
        get
        {
            return new List<ConfinedReinforcementForCompressionMethod>
            {
                ConfinedReinforcementForCompressionMethod.Auto,
                ConfinedReinforcementForCompressionMethod.True,
                ConfinedReinforcementForCompressionMethod.False,
            };
        }
    }

    internal void SetDetails(List<LongitudinalReinforcementDetailListItemViewModel> details)
    {
        // The list is kept by reference, so grid edits land in the caller's row objects.
        _detailsViewModels = details;
        ListDetails.ItemsSource = _detailsViewModels;
    }

    /// <summary>
    /// Returns an empty list before SetDetails; otherwise one new bar per row, in row order.
    /// </summary>
    internal IEnumerable<LongitudinalReinforcement> GetUpdatedLongitudinal()
    {
        List<LongitudinalReinforcement> results = new();
        if (_detailsViewModels != null)
        {
            foreach (var detailsViewModel in _detailsViewModels)
            {
                results.Add(detailsViewModel.GetUpdatedLongitudinal());
            }
        }
        return results;
    }

    private void SetHeader()
    {
        yPositionColumn.Header = "y" + " [" + GeometryConverter.DisplayUnit + "]";
        zPositionColumn.Header = "z" + " [" + GeometryConverter.DisplayUnit + "]";
        SizeColumn.Header = "Size" + " [" + GeometryConverter.DisplayUnit + "]";
        AsColumn.Header = "As" + " [" + AreaConverter.DisplayUnit + "]";
    }

    /// <summary>
    /// A click in the compression column starts editing at once. The grid's placeholder row for new
    /// items, whose ToString is "{NewItemPlaceholder}", is skipped.
    /// </summary>
    private void DataGrid_MouseDown(object sender, MouseButtonEventArgs e)
    {
        var row = sender as DataGrid;
        if (row != null)
        {
            if (row.CurrentCell.Item?.ToString() != "{NewItemPlaceholder}")
            {
                if (CompressionColumn == row.CurrentColumn)
                {
                    row.BeginEdit();
                }
            }
        }
    }

    private void ListDetails_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Raised only when the new selection includes a bar row, not when the selection is only
        // cleared.
        if (e.AddedItems.OfType<LongitudinalReinforcementDetailListItemViewModel>().Any())
        {
            SelectedReinforcementChanged?.Invoke(sender, e);
        }
            
    }
}

using System.Windows;
using DaldaVo.DesktopUI.Enums;
using DaldaVo.DesktopUI.Services;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Results;

namespace DaldaVo.DesktopUI.Windows.ColumnDesign;

/// <summary>
/// Designs the column of a model in detail, one tab per material; the model's own material tab
/// is selected. The window edits the model it is given, which the caller takes back when the
/// window closes with OK.
/// </summary>
public partial class ColumnDesignWindow : Window
{
    private readonly CalculationService _calculationService = CalculationService.GetInsance();

    internal ColumnDesignWindow(DaldaVoModel model, ColumnDesignTabOptions tab)
    {
        InitializeComponent();
        Model = model;
        SetModel();
        SelectTab(tab);

        SteelColumnDesignUserControl.DaldaVoModelChangedEvent += LoadCombinationsChanged;
        ConcreteColumnDesignUserControl.LoadCombinationsEvent += LoadCombinationsChanged;
        TimberULSUserControl.LoadCombinationsEvent += LoadCombinationsChanged;
        TimberSLSUserControl.LoadCombinationsEvent += LoadCombinationsChanged;
        TimberALSUserControl.LoadCombinationsEvent += LoadCombinationsChanged;
        TimberLeftMenuUserControl.MaterialChangedEvent += (s, e) => _ = CalculateAsync();
    }

    internal DaldaVoModel Model { get; private set; }

    private void SetModel()
    {
        Model.PropertiesChangedEvent += Model_PropertiesChangedEvent;
        SteelColumnDesignUserControl.SetModel(Model);
        ConcreteColumnDesignUserControl.SetModel(Model);
        TimberLeftMenuUserControl.SetModel(Model);
        TimberULSUserControl.SetModel(Model);
        TimberSLSUserControl.SetModel(Model);
        TimberALSUserControl.SetModel(Model);

        switch (Model.ColumnProperties)
        {
            case SteelColumnProperties steelColumn:
                SteelColumnDesignUserControl.SetSteelBeamProperties(steelColumn);
                SteelTab.IsSelected = true;
                break;
            case ConcreteColumnProperties:
                ConcreteTab.IsSelected = true;
                break;
            case TimberColumnProperties timberColumn:
                TimberLeftMenuUserControl.SetTimberBeamProperties(timberColumn);
                TimberTab.IsSelected = true;
                break;
        }
        _ = CalculateAsync();
    }

    private void SelectTab(ColumnDesignTabOptions tab)
    {
        SteelColumnDesignUserControl.SetTab(tab);
        switch (tab)
        {
            case ColumnDesignTabOptions.SLSTab:
                TimberSLSTab.IsSelected = true;
                break;
            case ColumnDesignTabOptions.ALSTab:
                TimberALSTab.IsSelected = true;
                break;
            default:
                TimberULSTab.IsSelected = true;
                break;
        }
    }

    /// <summary>
    /// A result the licence or the model doesn't allow is left out; the tabs' licence messages
    /// tell why.
    /// </summary>
    private async Task CalculateAsync()
    {
        DaldaVoResult? result = null;
        try
        {
            result = await _calculationService.CalculateAsync(Model);
        }
        catch (Exception)
        {
        }

        SteelColumnDesignUserControl.SetResult(result as DaldaVoSteelResult);
        ConcreteColumnDesignUserControl.SetResult(result as DaldaVoConcreteResult);
        if (result is DaldaVoTimberResult timberResult)
        {
            TimberULSUserControl.SetResult(timberResult);
            TimberSLSUserControl.SetResult(timberResult);
            TimberALSUserControl.SetResult(timberResult);
        }
    }

    private void Model_PropertiesChangedEvent(object? sender, EventArgs e)
    {
        _ = CalculateAsync();
    }

    /// <summary>
    /// The load combinations window hands back its edited copy of the model as the sender.
    /// </summary>
    private void LoadCombinationsChanged(object? sender, EventArgs e)
    {
        if (sender is not DaldaVoModel model) return;

        Model.PropertiesChangedEvent -= Model_PropertiesChangedEvent;
        Model = model;
        SetModel();
    }

    private void OkButton_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = true;
    }
}

using System.Windows;
using DaldaVo.DesktopUI.Enums;
using DaldaVo.DesktopUI.Services;
using DaldaVo.DesktopUI.Windows.ColumnDesign.UserControls.TimberColumnDesign.TimberUserControls;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Results;
using DaldaVo.DesktopUI.Extensions;
using BelveZa.Timber.Library.Models.TimberSection;
using ZenraTor.WPF.Library.EventArguments;
using TimberService = DaldaVo.Library.Services.TimberService;

namespace DaldaVo.DesktopUI.Windows.ColumnDesign;

/// <summary>
/// Designs the column of a model in detail, one tab per material; the model's own material tab
/// is selected. The window edits the model it is given, which the caller takes back when the
/// window closes with OK.
/// </summary>
public partial class ColumnDesignWindow : Window
{
    private readonly CalculationService _calculationService = CalculationService.GetInsance();
    private readonly TimberService _timberService = TimberService.GetInstance();
    private readonly TimberColumnDesignALSTab _timberFireUserControl = new(LoadCombinationType.Fire);

    internal ColumnDesignWindow(DaldaVoModel model, ColumnDesignTabOptions tab)
    {
        InitializeComponent();
        TimberFireTab.Content = _timberFireUserControl;
        Model = model;
        SetModel();
        SelectTab(tab);

        SteelColumnDesignUserControl.DaldaVoModelChangedEvent += LoadCombinationsChanged;
        ConcreteColumnDesignUserControl.DaldaVoModelChangedEvent += LoadCombinationsChanged;
        TimberULSUserControl.LoadCombinationsEvent += LoadCombinationsChanged;
        TimberSLSUserControl.LoadCombinationsEvent += LoadCombinationsChanged;
        TimberALSUserControl.LoadCombinationsEvent += LoadCombinationsChanged;
        _timberFireUserControl.LoadCombinationsEvent += LoadCombinationsChanged;
        TimberSectionUserControl.SectionChangedEvent += TimberSectionUserControl_SectionChangedEvent;
        TimberLeftMenuUserControl.MaterialChangedEvent += (s, e) =>
        {
            SetTimberSection();
            _ = CalculateAsync();
        };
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
        _timberFireUserControl.SetModel(Model);
        SetTimberSection();

        switch (Model.ColumnProperties)
        {
            case SteelColumnProperties steelColumn:
                SteelColumnDesignUserControl.SetSteelBeamProperties(steelColumn);
                SteelTab.IsSelected = true;
                break;
            case ConcreteColumnProperties concreteColumn:
                ConcreteColumnDesignUserControl.SetConcreteColumnProperties(concreteColumn);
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
        ConcreteColumnDesignUserControl.SetTab(tab);
        switch (tab)
        {
            case ColumnDesignTabOptions.SectionTab:
                TimberSectionTab.IsSelected = true;
                break;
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
            _timberFireUserControl.SetResult(timberResult);
        }
    }

    /// <summary>
    /// The timber section tab shows the timber column's section (a default one for a column of
    /// another material) with the grade's material type and density.
    /// </summary>
    private void SetTimberSection()
    {
        var timberColumn = Model.ColumnProperties as TimberColumnProperties ?? new TimberColumnProperties();
        var designCode = Model.DesignSettings.DesignCode.GetTimberDesignCode();
        var timberMaterial = _timberService.GetTimberMaterial(timberColumn.TimberGrade);
        var timberSection = _timberService.GetTimberSection(timberColumn.SectionName, designCode);
        if (timberSection is not null)
            TimberSectionUserControl.SetModel(timberSection, timberMaterial.Type, timberMaterial.rho_Mean, designCode);
    }

    /// <summary>
    /// A chosen section becomes the timber column's section by its name, which recalculates the
    /// model.
    /// </summary>
    private void TimberSectionUserControl_SectionChangedEvent(object? sender, SectionChangedEventArgs e)
    {
        if (Model.ColumnProperties is TimberColumnProperties timberColumn && e.SelectedSection is ITimberSection timberSection)
            timberColumn.SectionName = timberSection.Name;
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

using System.Windows;
using Exceptionless;
using DaldaVo.DesktopUI.Enums;
using DaldaVo.DesktopUI.Exceptions;
using DaldaVo.DesktopUI.Services;
using DaldaVo.DesktopUI.UserControls.ResultSummery;
using DaldaVo.DesktopUI.Windows.ColumnDesign.UserControls.TimberColumnDesign.TimberUserControls;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Results;
using DaldaVo.DesktopUI.Extensions;
using DaldaVo.Solver.Exceptions;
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
    private bool _setTimberResultHeaders = true;
    private bool _timberSectionIsChanging = false;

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
        TimberSectionUserControl.CalculateResultEvent += TimberSectionUserControl_CalculateResultEvent;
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
        // A new model may give other summaries, so the timber section list's headers are rebuilt
        // from its first result and the old section results are cleared.
        _setTimberResultHeaders = true;
        TimberSectionUserControl.ClearSectionResults();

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
            if (_setTimberResultHeaders)
            {
                TimberSectionUserControl.SetStandardSectionsResultHeader(
                    timberResult.ResultSummaries.Select(item => ResultSummeryViewModel.GetResultSummeryViewModel(item).Title).ToList());
                _setTimberResultHeaders = false;
            }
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
    /// model; the section list keeps its results meanwhile.
    /// </summary>
    private void TimberSectionUserControl_SectionChangedEvent(object? sender, SectionChangedEventArgs e)
    {
        _timberSectionIsChanging = true;
        if (Model.ColumnProperties is TimberColumnProperties timberColumn && e.SelectedSection is ITimberSection timberSection)
            timberColumn.SectionName = timberSection.Name;
        _timberSectionIsChanging = false;
    }

    /// <summary>
    /// Each requested section is calculated on its own clone of the model, with that section and
    /// the column's current grade, and its summaries fill the row's result cells by title. A refused
    /// licence leaves the rows without results and its message is shown as the list's warning.
    /// </summary>
    private void TimberSectionUserControl_CalculateResultEvent(object? sender, CalculateStandardSectionResultEventArgs e)
    {
        var timberGrade = (Model.ColumnProperties as TimberColumnProperties ?? new TimberColumnProperties()).TimberGrade;
        string? licenseMessage = null;
        Parallel.ForEach(e.Sections, section =>
        {
            var cloneModel = (DaldaVoModel)Model.Clone();
            cloneModel.ColumnProperties = new TimberColumnProperties() { SectionName = section.Name, TimberGrade = timberGrade };
            DaldaVoResult? result = null;
            try
            {
                result = _calculationService.Calculate(cloneModel);
            }
            catch (LicenseMissingException exception)
            {
                licenseMessage = exception.Message;
            }
            catch (CalculationErrorException)
            {
            }
            catch (Exception exception)
            {
                exception.ToExceptionless().Submit();
            }

            // A matched summary is removed, so a repeated title fills the next column.
            var resultSummeries = result?.ResultSummaries.Select(ResultSummeryViewModel.GetResultSummeryViewModel).ToList() ?? [];
            foreach (var sectionResult in section.Results)
            {
                var resultSummery = resultSummeries.FirstOrDefault(item => item.Title == sectionResult.Title);
                if (resultSummery == null) continue;
                resultSummeries.Remove(resultSummery);
                sectionResult.SetResult(resultSummery.Value, resultSummery.Color);
            }
        });
        TimberSectionUserControl.SetCalculationWarnings(licenseMessage == null ? [] : [licenseMessage]);
    }

    /// <summary>
    /// Any change but a section pick makes the timber section list's results stale, so they are
    /// cleared.
    /// </summary>
    private void Model_PropertiesChangedEvent(object? sender, EventArgs e)
    {
        if (!_timberSectionIsChanging)
            TimberSectionUserControl.ClearSectionResults();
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

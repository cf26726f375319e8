/*
 * Hosts the steel column design screen. It keeps the current model and result and passes them to
 * the left and top menus, the four calculation-detail views and the section table. When the user
 * picks a section, its name is written into the column properties. "Calculate" runs every listed
 * section in parallel on its own clone of the model and fills the table cells whose titles match.
 * "Optimise" tries sections with valid geometry from the smallest area upward and stops at the
 * first one that passes. Changes to the model or its design settings clear stale section results,
 * or reload the catalog and headers. Call SetModel before calculating or optimising, because both
 * read _model.
 */
using Exceptionless;
using DaldaVo.DesktopUI.Enums;
using DaldaVo.DesktopUI.Exceptions;
using DaldaVo.DesktopUI.Extensions;
using DaldaVo.DesktopUI.Services;
using DaldaVo.DesktopUI.UserControls.ResultSummery;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Results;
using DaldaVo.Library.Models.Results.Summeries;
using DaldaVo.Solver.Exceptions;
using MiviZo.Steel.DesktopUI.Library.EventArguments;
using MiviZo.Steel.DesktopUI.Library.UserControls.StandardSections;
using MiviZo.Steel.Library.Services;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;
using ResultSummeryViewModel = DaldaVo.DesktopUI.UserControls.ResultSummery.ResultSummeryViewModel;

namespace DaldaVo.DesktopUI.Windows.ColumnDesign.UserControls.SteelColumnDesign;

/// <summary>
/// Interaction logic for SteelColumnDesignUC.xaml
/// </summary>
public partial class SteelColumnDesignUC : UserControl
{
    private readonly SectionService _sectionService = new();
    /// <summary>
    /// One calculation service instance, obtained through its static accessor, runs every
    /// calculation this control starts.
    /// </summary>
    private readonly CalculationService _calculationService = CalculationService.GetInsance();
    private DaldaVoModel? _model;
    private DaldaVoSteelResult? _result;

    /// <summary>
    /// While true, the next non-null result rewrites the section table's column headers. SetModel
    /// and design-setting changes set it; writing the headers clears it.
    /// </summary>
    private bool _setResultHeaders = true;

    /// <summary>
    /// True only while SectionDetails_SectionChangedEvent writes the section name. This lets
    /// model_PropertiesChangedEvent tell a section pick apart from other model edits.
    /// </summary>
    private bool _sectionIsChanging = false;

    /// <summary>
    /// Holds the column's properties. SetSteelBeamProperties replaces the whole object, and the
    /// section handlers and calculations read the name and grade from it.
    /// </summary>
    internal SteelColumnProperties SteelBeamProperties { get; private set; } = new SteelColumnProperties();

    /// <summary>
    /// The unit service is set before the first properties are applied, so the initial section is
    /// shown with it. All four calculation-detail views share one LoadCombinations handler. Four
    /// section-type buttons are hidden.
    /// </summary>
    public SteelColumnDesignUC()
    {
        InitializeComponent();
        this.SectionDetails.SetUnitService(UnitService.GetUnitServiceForSection());
        this.SetSteelBeamProperties(new SteelColumnProperties());
        this.CalculationsDetailsULS.LoadCombinationsEvent += this.CalculationsDetailsEquation_LoadCombinationsEvent;
        this.CalculationsDetailsSLS.LoadCombinationsEvent += this.CalculationsDetailsEquation_LoadCombinationsEvent;
        this.CalculationsDetailsALS.LoadCombinationsEvent += this.CalculationsDetailsEquation_LoadCombinationsEvent;
        this.CalculationsDetailsFire.LoadCombinationsEvent += this.CalculationsDetailsEquation_LoadCombinationsEvent;
        this.SectionDetails.SectionChangedEvent += this.SectionDetails_SectionChangedEvent;
        this.SectionDetails.CalculateResultEvent += this.SectionDetails_CalculateResultEvent;
        this.SectionDetails.OpitimizeResultEvent += this.SectionDetails_OpitimizeResultEvent;
        this.SectionDetails.ButtonISectionVariable.Visibility = System.Windows.Visibility.Collapsed;
        this.SectionDetails.ButtonEqualAngle.Visibility = System.Windows.Visibility.Collapsed;
        this.SectionDetails.ButtonHSQ.Visibility = System.Windows.Visibility.Collapsed;
        this.SectionDetails.ButtonTaperedTSection.Visibility = System.Windows.Visibility.Collapsed;
    }

    /// <summary>
    /// Raised whenever any calculation-detail view raises LoadCombinationsEvent, passing on that
    /// view's sender and arguments.
    /// </summary>
    public event EventHandler<EventArgs>? DaldaVoModelChangedEvent;

    /// <summary>
    /// Handlers are removed from the previous model first, so a replaced model no longer clears
    /// results or reloads the catalog here. The section catalog comes from the new model's design
    /// code. Headers are flagged for rewriting and old section results are cleared, because they
    /// belong to the old model.
    /// </summary>
    internal void SetModel(DaldaVoModel model)
    {
        if (this._model is not null)
        {
            this._model.PropertiesChangedEvent -= this.model_PropertiesChangedEvent;
            this._model.DesignSettings.PropertiesChangedEvent -= this.DesignSettings_PropertiesChangedEvent;
        }

        this._model = model;
        this.SectionDetails.SetSectionCatalog(this._model.DesignSettings.DesignCode.GetSteelSectionCatalog());
        this._model.PropertiesChangedEvent += this.model_PropertiesChangedEvent;
        this._model.DesignSettings.PropertiesChangedEvent += this.DesignSettings_PropertiesChangedEvent;
        this.LeftMenuUserControl.SetModel(this._model);
        this.CalculationsDetailsULS.SetModel(this._model);
        this.CalculationsDetailsSLS.SetModel(this._model);
        this.CalculationsDetailsALS.SetModel(this._model);
        this.CalculationsDetailsFire.SetModel(this._model);
        this._setResultHeaders = true;
        this.SectionDetails.ClearSectionResults();
    }

    /// <summary>
    /// The same properties object goes to both menus. The section shown is looked up by the stored
    /// section name, and the left menu's fire setting is refreshed afterwards. The constructor
    /// calls this before any model exists.
    /// </summary>
    internal void SetSteelBeamProperties(SteelColumnProperties steelColumn)
    {
        this.SteelBeamProperties = steelColumn;
        this.LeftMenuUserControl.SetSteelBeamProperties(steelColumn);
        this.TopMenuUserControl.SetSteelBeamProperties(this.SteelBeamProperties);
        var section = this._sectionService.GetSection(this.SteelBeamProperties.SectionName);
        this.SectionDetails.SetSelectedSection(section);
        this.LeftMenuUserControl.UpdateFireSetting();
    }

    /// <summary>
    /// A null result is passed to the child views but changes neither the headers nor the section
    /// warning, so an earlier warning stays visible.
    /// </summary>
    internal void SetResult(DaldaVoSteelResult? result)
    {
        this._result = result;
        this.TopMenuUserControl.SetResult(this._result);
        this.CalculationsDetailsULS.SetResult(this._result);
        this.CalculationsDetailsSLS.SetResult(this._result);
        this.CalculationsDetailsALS.SetResult(this._result);
        this.CalculationsDetailsFire.SetResult(this._result);
        this.SetSectionResultHeaders();
        this.SetSectionWarning();
    }

    /// <summary>
    /// Values without a case leave the current tab selected.
    /// </summary>
    internal void SetTab(ColumnDesignTabOptions tab)
    {
        switch (tab)
        {
            case ColumnDesignTabOptions.SectionTab:
                this.TabSection.IsSelected = true;
                break;
            case ColumnDesignTabOptions.ULSTab:
                this.TabULS.IsSelected = true;
                break;
            case ColumnDesignTabOptions.SLSTab:
                this.TabSLS.IsSelected = true;
                break;
            case ColumnDesignTabOptions.ALSTab:
                this.TabALS.IsSelected = true;
                break;
        }
    }

    /// <summary>
    /// The headers are taken from the titles of the result's summaries, so they are rewritten only
    /// once after each model or design-setting change that sets the flag.
    /// </summary>
    private void SetSectionResultHeaders()
    {
        if (this._setResultHeaders && this._result != null)
        {
            var sectionResultHeaders = this._result != null ? this.GetSectionResultHeaders(this._result.ResultSummaries) : new List<string>();
            this.SectionDetails.SetStandardSectionsResultHeader(sectionResultHeaders);
            this._setResultHeaders = false;
        }
    }

    /// <summary>
    /// The warning shows when any below-limit or miscellaneous check is present; above-limit names
    /// alone do not trigger it. For example, one above-limit and one miscellaneous name make the
    /// warning text list both, one per line.
    /// </summary>
    private void SetSectionWarning()
    {
        if (this._result != null)
        {
            var (aboveLimitCheckNames, belowLimitCheckNames, miscChecks) = this._result.GetSectionChecks();
            List<string> checkNames = [.. aboveLimitCheckNames, .. belowLimitCheckNames, .. miscChecks];
            if (belowLimitCheckNames.Any() || miscChecks.Any())
                this.SectionDetails.SetWarningText("Section Warning!", string.Join("\n", checkNames));
            else
                this.SectionDetails.SetWarningText(null, null);
        }
    }

    /// <summary>
    /// Titles come out in the same order as the summaries, one per summary.
    /// </summary>
    private List<string> GetSectionResultHeaders(IEnumerable<IResultSummery> resultSummeries)
    {
        var result = new List<string>();

        foreach (var resultSummery in resultSummeries)
        {
            result.Add(ResultSummeryViewModel.GetResultSummeryViewModel(resultSummery).Title);
        }
        return result;
    }

    private void CalculationsDetailsEquation_LoadCombinationsEvent(object? sender, EventArgs e)
    {
        this.DaldaVoModelChangedEvent?.Invoke(sender, e);
    }

    #region Section Event Handlers

    /// <summary>
    /// The flag brackets only the name write, so a model change raised by that write re-sends the
    /// model to the left menu instead of clearing the results.
    /// </summary>
    private void SectionDetails_SectionChangedEvent(object? sender, SectionChangedEventArgs e)
    {
        this._sectionIsChanging = true;
        this.SteelBeamProperties.SectionName = e.SelectedSection.Name;
        this.TopMenuUserControl.Refresh();
        this._sectionIsChanging = false;
    }

    private void SectionDetails_CalculateResultEvent(object? sender, CalculateStandardSectionResultEventArgs e)
    {
        this.CalculateAll(e.Sections);
    }

    /// <summary>
    /// Returns at once on an empty list, and throws if no model is set. Sections are ordered by
    /// ascending area, so the first passing one has the smallest area. A null result means failure,
    /// because CalculateAsync returns null on cancellation or on any error. On cancellation the
    /// loop breaks and the largest valid section is offered with "No solution found.".
    /// </summary>
    private async void SectionDetails_OpitimizeResultEvent(object? sender, FindOptimiseSectionEventArgs e)
    {
        if (!e.Sections.Any()) return;
        if (this._model is null) throw new NullReferenceException(nameof(this._model));

        try
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;
            var numberCalculated = 0;
            foreach (var section in e.Sections.Where(item => item.IsGeometryValid).OrderBy(item => item.A))
            {
                try
                {
                    if (e.CancellationToken.IsCancellationRequested)
                    {
                        break;
                    }
                    e.DrawSection(section);
                    // Each attempt uses a clone, so only the section name and current steel grade
                    // differ from the user's model, and that model stays unchanged.
                    var cloneModel = (DaldaVoModel)this._model.Clone();
                    cloneModel.ColumnProperties = new SteelColumnProperties()
                    {
                        SectionName = section.Name,
                        SteelGrade = this.SteelBeamProperties.SteelGrade,
                    };
                    var result = await this.CalculateAsync(cloneModel, e.CancellationToken);
                    if (result != null && result.IsOkay())
                    {
                        e.SetOptimalSection(section);
                        e.SetResultText("Optimal solution found.", Brushes.Green);
                        this.Cursor = System.Windows.Input.Cursors.Arrow;
                        return;
                    }
                    // Progress advances after every section that fails or throws; a passing
                    // section returns before counting.
                    numberCalculated++;
                    e.SectionsCalculated(numberCalculated);
                }
                catch (Exception)
                {
                    numberCalculated++;
                    e.SectionsCalculated(numberCalculated);
                }
            }
            // With no passing section, the largest valid section is offered instead, if any
            // section has valid geometry.
            var largestSection = e.Sections.Where(item => item.IsGeometryValid).OrderByDescending(item => item.A).FirstOrDefault();
            if (largestSection != null)
                e.SetOptimalSection(largestSection);
            e.SetResultText("No solution found.", Brushes.Red);
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }
        catch (Exception exception)
        {
            // An unexpected error is reported to Exceptionless, and then the same largest-section
            // fallback and failure text are applied.
            exception.ToExceptionless().Submit();
            var fallbackSection = e.Sections.Where(item => item.IsGeometryValid).OrderByDescending(item => item.A).FirstOrDefault();
            if (fallbackSection != null)
                e.SetOptimalSection(fallbackSection);
            e.SetResultText("No solution found.", Brushes.Red);
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }
    }

    #endregion Section Event Handlers

    #region Calculations

    /// <summary>
    /// Cancellation, calculation errors and a missing licence are silently turned into null. Any
    /// other exception is reported before null is returned. Callers therefore treat null as "no
    /// result" in every case.
    /// </summary>
    private DaldaVoResult? Calculate(DaldaVoModel model)
    {
        DaldaVoResult? result = null;
        try
        {
            result = this._calculationService.Calculate(model);
        }
        catch (Exception e) when (e is OperationCanceledException or CalculationErrorException or LicenseMissingException)
        {
        }
        catch (Exception e)
        {
            e.ToExceptionless().Submit();
        }

        return result;
    }

    /// <summary>
    /// Runs the calculation on the thread pool. The token reaches both Task.Run and the service, so
    /// cancellation before or during the run is caught as OperationCanceledException and yields
    /// null, as in Calculate.
    /// </summary>
    private async Task<DaldaVoResult?> CalculateAsync(DaldaVoModel model, CancellationToken cancellationToken)
    {
        DaldaVoResult? result = null;
        try
        {
            result = await Task.Run(() => this._calculationService.Calculate(model, cancellationToken), cancellationToken);
        }
        catch (Exception e) when (e is OperationCanceledException or CalculationErrorException or LicenseMissingException)
        {
        }
        catch (Exception e)
        {
            e.ToExceptionless().Submit();
        }

        return result;
    }

    /// <summary>
    /// Parallel.ForEach blocks until every section is done, so the wait cursor covers the whole
    /// run. Each iteration clones the model, and the null-forgiving access assumes SetModel has
    /// already run.
    /// </summary>
    private void CalculateAll(IEnumerable<StandardSectionViewModel> sections)
    {
        this.Cursor = System.Windows.Input.Cursors.Wait;
        Parallel.ForEach(sections, section =>
        {
            var cloneModel = (DaldaVoModel)this._model!.Clone();
            cloneModel.ColumnProperties = new SteelColumnProperties()
            {
                SectionName = section.Section.Name,
                SteelGrade = this.SteelBeamProperties.SteelGrade,
            };
            var result = this.Calculate(cloneModel);
            var resultsummeries = this.GetResultSummeryViewModelsFromResult(result);
            foreach (var miviZoResult in section.Results)
            {
                // Cells are matched by title, and each matched summary is removed. Duplicate
                // titles therefore take successive summaries: two "X" cells and summaries [X:a,
                // X:b] get a, then b. A cell with no match keeps its previous value.
                var resultSummery = resultsummeries.FirstOrDefault(item1 => item1.Title == miviZoResult.Title);
                if (resultSummery != null)
                {
                    resultsummeries.Remove(resultSummery);
                    miviZoResult.SetResult(resultSummery.Value, resultSummery.Color);
                }
            }
        });
        this.Cursor = System.Windows.Input.Cursors.Arrow;
    }

    /// <summary>
    /// A null result gives an empty list, so CalculateAll updates no cells for that section.
    /// </summary>
    private List<ResultSummeryViewModel> GetResultSummeryViewModelsFromResult(DaldaVoResult? result)
    {
        var resultSummeries = new List<ResultSummeryViewModel>();

        if (result != null)
        {
            foreach (var resultSummery in result.ResultSummaries)
            {
                resultSummeries.Add(ResultSummeryViewModel.GetResultSummeryViewModel(resultSummery));
            }
        }

        return resultSummeries;
    }

    #endregion Calculations

    /// <summary>
    /// An edit from anywhere other than a section pick makes the table's results stale. A
    /// section-driven change instead refreshes the left menu with the same model.
    /// </summary>
    private void model_PropertiesChangedEvent(object? sender, EventArgs e)
    {
        // if the section did not use to set the model properties, clear the result
        if (!this._sectionIsChanging)
            this.SectionDetails.ClearSectionResults();
        if (this._sectionIsChanging && this._model != null)
            this.LeftMenuUserControl.SetModel(this._model);
    }

    /// <summary>
    /// The catalog is reloaded from the current design code. The headers are flagged and, if a
    /// result is already held, rewritten immediately.
    /// </summary>
    private void DesignSettings_PropertiesChangedEvent(object? sender, EventArgs e)
    {
        if (this._model != null)
            this.SectionDetails.SetSectionCatalog(this._model.DesignSettings.DesignCode.GetSteelSectionCatalog());
        this._setResultHeaders = true;
        this.SetSectionResultHeaders();
    }
}

using BelveZa.Concrete.DesktopUI.Library.EventArguments;
using DaldaVo.DesktopUI.Enums;
using DaldaVo.DesktopUI.Extensions;
using DaldaVo.DesktopUI.Services;
using DaldaVo.DesktopUI.Windows.ColumnDesign.UserControls.ConcreteColumnDesign.ConcreteUserControls;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Results;
using System.Windows;
using System.Windows.Controls;
using ConcreteService = DaldaVo.Library.Services.ConcreteService;

namespace DaldaVo.DesktopUI.Windows.ColumnDesign.UserControls.ConcreteColumnDesign;

/// <summary>
/// The concrete column's design: 008's section editor and top menu (with its section details
/// window), and the ULS, SLS, ALS and fire results. An edit of the section replaces the model's
/// concrete column properties, which recalculates the model like any other input of the window.
/// </summary>
public partial class ConcreteColumnDesignUC : UserControl
{
    private readonly ConcreteService _concreteService = ConcreteService.GetInstance();
    private DaldaVoModel? _model;
    private DaldaVoConcreteResult? _result;
    private readonly ConcreteColumnDesignALSTab _calculationsDetailsULS = new(LoadCombinationType.UltimateLimitState);
    private readonly ConcreteColumnDesignALSTab _calculationsDetailsSLS = new(LoadCombinationType.ServiceabilityLimitState);
    private readonly ConcreteColumnDesignALSTab _calculationsDetailsFire = new(LoadCombinationType.Fire);

    public ConcreteColumnDesignUC()
    {
        InitializeComponent();
        TabULS.Content = _calculationsDetailsULS;
        TabSLS.Content = _calculationsDetailsSLS;
        TabFire.Content = _calculationsDetailsFire;
        SetConcreteColumnProperties(new RectangularConcreteColumnProperties());
        // No column properties stand for a T-shaped section.
        SectionDetails.TShapeSection.Visibility = Visibility.Collapsed;
        SectionDetails.SectionModified += SectionDetails_SectionModified;
        TopMenuUserControl.SectionDetailsChangedEvent += TopMenuUserControl_SectionDetailsChangedEvent;
        foreach (var tab in ResultTabs)
            tab.LoadCombinationsEvent += (sender, e) => DaldaVoModelChangedEvent?.Invoke(sender, e);
    }

    /// <summary>
    /// Raised with the load combinations window's edited model as the sender.
    /// </summary>
    public event EventHandler<EventArgs>? DaldaVoModelChangedEvent;

    internal ConcreteColumnProperties ConcreteColumnProperties { get; private set; } = new RectangularConcreteColumnProperties();

    private IEnumerable<ConcreteColumnDesignALSTab> ResultTabs => [_calculationsDetailsULS, _calculationsDetailsSLS, CalculationsDetailsALS, _calculationsDetailsFire];

    internal void SetModel(DaldaVoModel model)
    {
        _model = model;
        foreach (var tab in ResultTabs)
            tab.SetModel(model);
    }

    internal void SetConcreteColumnProperties(ConcreteColumnProperties concreteColumnProperties)
    {
        ConcreteColumnProperties = concreteColumnProperties;
        SectionDetails.SetModel(concreteColumnProperties.GetConcreteViewModel());
    }

    /// <summary>
    /// The top menu and the section checks follow a result of the model's own concrete column;
    /// a section that gives no result keeps the last ones.
    /// </summary>
    internal void SetResult(DaldaVoConcreteResult? result)
    {
        _result = result;
        foreach (var tab in ResultTabs)
            tab.SetResult(result);

        if (result is null || _model?.ColumnProperties is not ConcreteColumnProperties concreteColumn) return;
        SectionDetails.SetSectionChecks(result.GetConcreteSectionChecker());
        TopMenuUserControl.SetModel(concreteColumn.GetConcreteBeamSummerieViewModel(_model), concreteColumn.GetConcreteViewModel(), _concreteService.GetConcreteSection(_model), []);
    }

    /// <summary>
    /// The tabs stand in the order of ColumnDesignTabOptions, the fire tab last.
    /// </summary>
    internal void SetTab(ColumnDesignTabOptions tab) => DesignTabs.SelectedIndex = (int)tab;

    /// <summary>
    /// The section editor keeps editing its own view model; the model takes new column properties
    /// built from it when the model's column is concrete. A section the column properties refuse
    /// (a round column with fewer than four bars) leaves the model as it was.
    /// </summary>
    private void SectionDetails_SectionModified(object? sender, EventArgs e)
    {
        try
        {
            ConcreteColumnProperties = SectionDetails.Model.GetConcreteColumnProperties(ConcreteColumnProperties);
        }
        catch (ArgumentException)
        {
            return;
        }

        if (_model?.ColumnProperties is ConcreteColumnProperties)
            _model.ColumnProperties = ConcreteColumnProperties;
    }

    /// <summary>
    /// The details window draws the stiffness along the column of each load combination.
    /// </summary>
    private void TopMenuUserControl_SectionDetailsChangedEvent(object? sender, UpdateSectionDetailsEventArgs e)
    {
        if (_model is not null && _result is not null)
            e.SetStiffnessDrawModels(new ConcreteSectionPropertiesService(_model, _result).GetStiffnessDrawModels().ToList());
    }
}

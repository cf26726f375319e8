/*
 * Draws the column's cross section with axis forces and the normal-load eccentricities of a chosen
 * load case, a load combination or all loads. SetModel stores the model, builds the eccentricity
 * markers and the title, then redraws; Update redraws from the stored model alone. Each redraw
 * picks the section drawing from the model's column type and then sets the overflow warning from
 * the markers the canvas drew. The parameterless constructor passes disableWarning as true, which
 * hides both the warning and the title.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using DaldaVo.DesktopUI.Extensions;
using DaldaVo.Graphics.Library.Models.Display;
using DaldaVo.Library.Extensions;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.LoadCases;
using DaldaVo.Library.Models.LoadCombinations;
using DaldaVo.Library.Models.Loads;
using DaldaVo.Library.Services;

using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.TimberSection;

using MiviZo.Steel.Library.Models.Sections;

namespace DaldaVo.DesktopUI.UserControls.Display;

/// <summary>
/// Interaction logic for AxisForceDisplay.xaml
/// </summary>
public partial class AxisForceDisplay : UserControl, INotifyPropertyChanged
{
    private readonly SteelService _steelService = SteelService.GetInstance();
    private readonly TimberService _timberServices = TimberService.GetInstance();
    /// <summary>
    /// Set only in the constructor; when true it hides both the overflow warning and the title.
    /// </summary>
    private bool _disableWarning;
    private DaldaVoModel? _model;

    /// <summary>
    /// Initializes a new instance of the <see cref="AxisForceDisplay"/> class without any warning.
    /// </summary>
    public AxisForceDisplay()
        : this(disableWarning: true)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AxisForceDisplay"/> class.
    /// </summary>
    public AxisForceDisplay(bool disableWarning = true)
    {
        _disableWarning = disableWarning;
        InitializeComponent();

        // Unlike the point display, this one shows axis forces and turns on
        // BlockNormalLoadsCanvasOverflow.
        SectionCanvas.ShowAxisForces = true;
        SectionCanvas.ShowNormalLoadsMarking = true;
        SectionCanvas.BlockNormalLoadsCanvasOverflow = true;
    }

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;

    internal void SetModel(DaldaVoModel model, object? selectedLoad)
    {
        _model = model;

        // A LoadCase supplies its own load lists, and a LoadCombination gathers them through
        // GetNormalPointLoads and GetDistributedLoads. Any other value, null included, falls back
        // to every load in the model under the title All Loads.
        if (selectedLoad is LoadCase loadCase)
        {
            SectionCanvas.PointEccentricitys = GetNormalLoadEccentricities(loadCase.NormalPointLoads, loadCase.DistributedLoads);

            SetTitleText(loadCase.Name);
        }
        else if (selectedLoad is LoadCombination loadCombination)
        {
            SectionCanvas.PointEccentricitys = GetNormalLoadEccentricities(loadCombination.GetNormalPointLoads(), loadCombination.GetDistributedLoads());

            SetTitleText(loadCombination.Name);
        }
        else
        {
            SectionCanvas.PointEccentricitys = GetNormalLoadEccentricities(model.GetNormalPointLoads(), model.GetDistributedLoads());

            SetTitleText("All Loads");
        }

        UpdateSectionDrawing();
    }

    internal void Update()
        => UpdateSectionDrawing();

    /// <summary>
    /// Point loads come first, labelled in force units, then distributed loads, labelled in
    /// distributed-force units. For example, two point loads and one distributed load give three
    /// markers in that order. The query is deferred, so the lists are read when the canvas
    /// enumerates it.
    /// </summary>
    private static IEnumerable<NormalLoadEccentricity> GetNormalLoadEccentricities(IEnumerable<NormalPointLoad> normalPointLoads, IEnumerable<DistributedLoad> distributedLoads)
        => normalPointLoads.Select(p => new NormalLoadEccentricity(p.StrongAxisEccentricity, p.WeakAxisEccentricity, Services.UnitService.ForceConverter.GetDisplayString(p.NormalLoad)))
        .Concat(distributedLoads.Select(d => new NormalLoadEccentricity(d.NormalloadStrongAxisEccentricity, d.NormalloadWeakAxisEccentricity, Services.UnitService.DistributedForceConverter.GetDisplayString(d.DistributedNormalLoad))));

    private void UpdateSectionDrawing()
    {
        // Drawing is skipped until the canvas is laid out with a nonzero width or height, and
        // while no model is set; the warning is still refreshed.
        if ((SectionCanvas.ActualHeight > 0 || SectionCanvas.ActualWidth > 0)
            && _model is not null)
        {
            switch (_model.ColumnProperties)
            {
                case SteelColumnProperties steelColumnProperties:
                    ISection? steelSection = _steelService.GetSteelSection(steelColumnProperties.SectionName);
                    _ = SectionCanvas.DrawSteelSection(steelSection);
                    break;
                case ConcreteColumnProperties concreteColumnProperties:
                    _ = SectionCanvas.DrawConcreteSectionForFire(concreteColumnProperties);
                    break;
                case TimberColumnProperties timberColumnProperties:
                    // The timber grade supplies the material type used for drawing, and the
                    // section lookup uses the timber design code taken from the model's design
                    // settings.
                    TimberMaterial timberMaterial = _timberServices.GetTimberMaterial(timberColumnProperties.TimberGrade);
                    ITimberSection? timberSection = _timberServices.GetTimberSection(timberColumnProperties.SectionName, _model.DesignSettings.DesignCode.GetTimberDesignCode());
                    _ = SectionCanvas.DrawTimberSection(timberSection, timberMaterial.Type);
                    break;
                // Any other column type draws a default ParallelFlangeISection.
                default:
                    _ = SectionCanvas.DrawSteelSection(new ParallelFlangeISection());
                    break;
            }
        }

        // This must run after drawing because it inspects the markers the canvas has just
        // produced.
        SetWarning();
    }

    private void SetWarning()
    {
        // The warning is visible only when warnings are enabled and at least one PointEccentricity
        // child reports IsCanvasOverFlow.
        if (!_disableWarning
            && SectionCanvas.TheDrawing.Children.OfType<PointEccentricity>().Any(x => x.IsCanvasOverFlow))
        {
            BoundsOverFlowWarning.Visibility = Visibility.Visible;
        }
        else
        {
            BoundsOverFlowWarning.Visibility = Visibility.Collapsed;
        }
    }

    private void SetTitleText(string? newTitleText)
    {
        // A null title also hides the block and clears its text.
        if (_disableWarning
            || newTitleText is null)
        {
            TitleTextBlock.Visibility = Visibility.Collapsed;
            TitleTextBlock.Text = string.Empty;
        }
        else
        {
            TitleTextBlock.Visibility = Visibility.Visible;
            TitleTextBlock.Text = newTitleText;
        }
    }
}

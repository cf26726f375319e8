/*
 * Draws the column's cross section with markers for a given set of normal point loads, labelling
 * each with its load in force units and showing axis eccentricity. SetModel stores the model and
 * the points, redraws, then sets the title; Update redraws from the stored model alone. A redraw
 * picks the section from the model's column type, then shows the overflow warning when any drawn
 * marker overflows the canvas. Unlike the axis-force display, warnings are on by default and the
 * title does not depend on the warning flag.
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
using DaldaVo.Library.Models.Loads;
using DaldaVo.Library.Services;

using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.TimberSection;

using MiviZo.Steel.Library.Models.Sections;

namespace DaldaVo.DesktopUI.UserControls.Display;

/// <summary>
/// Interaction logic for PointEccentricityDisplay.xaml
/// </summary>
public partial class PointEccentricityDisplay : UserControl, INotifyPropertyChanged
{
    private readonly SteelService _steelService = SteelService.GetInstance();
    private readonly TimberService _timberServices = TimberService.GetInstance();
    /// <summary>
    /// Set only in the constructor; when true it hides the overflow warning.
    /// </summary>
    private bool _disableWarning;
    private DaldaVoModel? _model;

    /// <summary>
    /// Initializes a new instance of the <see cref="PointEccentricityDisplay"/> class.
    /// </summary>
    public PointEccentricityDisplay()
        : this(false)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PointEccentricityDisplay"/> class.
    /// </summary>
    public PointEccentricityDisplay(bool disableWarning = false)
    {
        _disableWarning = disableWarning;
        InitializeComponent();

        // Shows load text and axis eccentricity, without the axis forces or overflow blocking that
        // the axis-force display turns on.
        SectionCanvas.ShowNormalLoadsMarking = true;
        SectionCanvas.ShowNormalLoadsText = true;
        SectionCanvas.ShowDisplayAxisEccentricity = true;
    }

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;

    internal void SetModel(DaldaVoModel model, IEnumerable<NormalPointLoad>? normalPoints, string? titleText)
    {
        _model = model;

        // A null point list sets the markers to null rather than to an empty sequence. The Select
        // is deferred, so the loads are read when the canvas enumerates them.
        SectionCanvas.PointEccentricitys = normalPoints?.Select(p => new NormalLoadEccentricity(p.StrongAxisEccentricity, p.WeakAxisEccentricity, Services.UnitService.ForceConverter.GetDisplayString(p.NormalLoad)));

        UpdateSectionDrawing();

        SetTitleText(titleText);
    }

    internal void Update()
        => UpdateSectionDrawing();

    private void UpdateSectionDrawing()
    {
        // Drawing waits until the canvas is laid out with a nonzero size and a model is set; the
        // warning is refreshed either way.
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
                // The grade gives the material type for drawing, and the section lookup uses the
                // timber design code from the model's design settings.
                case TimberColumnProperties timberColumnProperties:
                    TimberMaterial timberMaterial = _timberServices.GetTimberMaterial(timberColumnProperties.TimberGrade);
                    ITimberSection? timberSection = _timberServices.GetTimberSection(timberColumnProperties.SectionName, _model.DesignSettings.DesignCode.GetTimberDesignCode());
                    _ = SectionCanvas.DrawTimberSection(timberSection, timberMaterial.Type);
                    break;
                // Unknown column types draw a default ParallelFlangeISection.
                default:
                    _ = SectionCanvas.DrawSteelSection(new ParallelFlangeISection());
                    break;
            }
        }

        // This runs after drawing so it sees the markers just produced.
        SetWarning();
    }

    private void SetWarning()
    {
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
        // Only a null title hides the block; an empty string leaves it visible with no text.
        if (newTitleText is null)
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

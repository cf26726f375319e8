using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BelveZa.Concrete.DesktopUI.Library.Services;
using DrawSectionSettings = BelveZa.Timber.DesktopUI.Library.Drawings.Settings.DrawSectionSettings;
using BelveZa.Timber.DesktopUI.Library.Extensions;
using DaldaVo.DesktopUI.Extensions;
using DaldaVo.Graphics.Library.Models.Display;
using DaldaVo.Graphics.Library.Models.Section;
using DaldaVo.Library.Models.ColumnProperties;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models.TimberSection;
using MiviZo.Steel.DesktopUI.Library.Drawings.Settings;
using MiviZo.Steel.Library.Models.Sections;
using SteelCanvasDrawingHelpers = MiviZo.Steel.DesktopUI.Library.Helpers.CanvasDrawingHelpers;
using SteelDrawingServices = MiviZo.Steel.DesktopUI.Library.Services.DrawingServices;

namespace DaldaVo.DesktopUI.UserControls;

/// <summary>
/// The column's cross-section, drawn by the section drawings of the material's own library: 029's
/// steel drawing (axes, measurements, shear centre), 008's concrete drawing with its reinforcement
/// (axes, measurements) and 011's timber drawing (axes, measurements). Over it come 016's fire
/// marks when fire settings are given, and the normal loads at their eccentricities (strong axis
/// eccentricity to the right, weak axis eccentricity upwards) as 016 PointEccentricity markers,
/// placed through the drawing's own scale, with their text when ShowNormalLoadsText is set. No
/// drawing has axis forces or a display axis eccentricity; those flags are kept for the callers.
/// </summary>
public class SectionDrawingUC : UserControl
{
    private readonly SteelDrawingServices _steelDrawingServices = new();
    private readonly DrawingServices _concreteDrawingServices = new();

    public SectionDrawingUC()
    {
        TheDrawing = new Canvas { ClipToBounds = true, Background = Brushes.White };
        Content = TheDrawing;
    }

    public Canvas TheDrawing { get; }

    public bool ShowAxis { get; set; }
    public bool ShowShearCenter { get; set; }
    public bool ShowMeasurements { get; set; }
    public bool ShowNormalLoadsMarking { get; set; }
    public bool ShowNormalLoadsText { get; set; }
    public bool ShowDisplayAxisEccentricity { get; set; }
    public bool ShowAxisForces { get; set; }
    public bool BlockNormalLoadsCanvasOverflow { get; set; }

    public IEnumerable<NormalLoadEccentricity>? PointEccentricitys { get; set; }

    /// <summary>
    /// An unknown section, or a canvas without a size, draws nothing.
    /// </summary>
    public bool DrawSteelSection(ISection? section)
    {
        if (section == null || !HasSize()) return false;
        SteelDrawSectionSettings settings = new(ShowAxis, ShowMeasurements, Services.UnitService.GeometryConverter, Services.UnitService.SlopeConverter)
        {
            ShowShearCenter = ShowShearCenter
        };
        _steelDrawingServices.GetDrawing(TheDrawing, section, settings);

        var shape = section.Shape;
        SteelCanvasDrawingHelpers helpers = new(TheDrawing, SteelDrawingServices.SectionMargin, shape.MinY(), shape.MaxY(), shape.MinZ(), shape.MaxZ());
        DrawNormalLoads((y, z) => new Point(helpers.XCoordinateToCanvasCoordinate(y), helpers.YCoordinateToCanvasCoordinate(z)));
        return true;
    }

    /// <summary>
    /// A rectangular, round or wall section with its reinforcement, and the fire-exposed sides
    /// when fire settings are given.
    /// </summary>
    public bool DrawConcreteSectionForFire(ConcreteColumnProperties concreteColumnProperties, FireOnSectionSettings? fireSettings = null)
    {
        if (!HasSize()) return false;
        var viewModel = concreteColumnProperties.GetConcreteViewModel();
        _concreteDrawingServices.GetDrawing(TheDrawing, viewModel, ShowMeasurements, showAxis: ShowAxis);
        if (fireSettings != null)
            TheDrawing.Children.Add(new FireOnSectionDrawing(TheDrawing.ActualHeight, TheDrawing.ActualWidth, fireSettings));

        DrawNormalLoads((y, z) => _concreteDrawingServices.GetCanvasPoint(TheDrawing, viewModel, y, z));
        return true;
    }

    /// <summary>
    /// 011's drawing has the section's centre at its origin and its y axis downwards.
    /// </summary>
    public bool DrawTimberSection(ITimberSection? timberSection, MaterialType materialType)
    {
        if (timberSection == null || !HasSize()) return false;
        DrawSectionSettings settings = new() { ShowAxis = ShowAxis, ShowMeasurements = ShowMeasurements };
        timberSection.DrawSection(TheDrawing, settings, materialType);

        var helpers = timberSection.GetTimberCanvasDrawingHelpers(TheDrawing, settings, materialType);
        DrawNormalLoads((y, z) => new Point(helpers.XCoordinateToCanvasCoordinate(y), helpers.YCoordinateToCanvasCoordinate(-z)));
        return true;
    }

    private bool HasSize() => TheDrawing.ActualWidth > 0 && TheDrawing.ActualHeight > 0;

    /// <summary>
    /// toCanvas takes a point from the section's axes (y to the right, z up).
    /// </summary>
    private void DrawNormalLoads(Func<double, double, Point> toCanvas)
    {
        if (!ShowNormalLoadsMarking || PointEccentricitys == null) return;
        foreach (var eccentricity in PointEccentricitys)
        {
            Point center = toCanvas(eccentricity.StrongAxisEccentricity, eccentricity.WeakAxisEccentricity);
            TheDrawing.Children.Add(new PointEccentricity(TheDrawing, center, ShowNormalLoadsText ? eccentricity.NormalLoadText : string.Empty, BlockNormalLoadsCanvasOverflow));
        }
    }
}

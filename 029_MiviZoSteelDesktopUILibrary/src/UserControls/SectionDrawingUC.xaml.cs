/*
 * Draws a steel section's shape, and optionally its axes, shear center, measurements and stress
 * points, onto TheDrawing through DrawingServices. SetUnitService must be called before any draw
 * call, because both drawing paths throw when the unit service or the section is missing.
 * DrawSteelSection caches the shape and stress points. It draws at once if the surface already has
 * a size, and otherwise subscribes to Loaded so it can redraw after layout. The tapered side view
 * has no such deferral and draws nothing while the surface is unsized.
 */
using MiviZo.Steel.DesktopUI.Library.Drawings.Settings;
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace MiviZo.Steel.DesktopUI.Library.UserControls;

public partial class SectionDrawingUC : UserControl
{
    private readonly DrawingServices _steelDrawingServices = new();

    private UnitService? _unitService;
    /// <summary>
    /// Cached by DrawSteelSection so that the deferred Loaded redraw can run without the section
    /// argument. A null _stressPoints means the section could not supply any.
    /// </summary>
    private Shape? _shape;
    private List<StressPoint>? _stressPoints;

    public SectionDrawingUC()
    {
        InitializeComponent();
    }

    public ISection? SteelSection { get; set; }

    public bool ShowAxis { get; set; }
    public bool ShowShearCenter { get; set; }
    public bool ShowMeasurements { get; set; }
    public bool ShowStressPoints { get; set; }

    /// <summary>
    /// Stress points may be unavailable for some sections; the getter's exception is swallowed so
    /// the drawing still renders, without stress points.
    /// </summary>
    internal void DrawSteelSection(ISection section)
    {
        SteelSection = section;
        try { _stressPoints = section.StressPoints; } catch (Exception) { _stressPoints = null; }
        _shape = section.Shape;
        UpdateSteelSectionDrawing();
    }
    internal void DrawSteelSection(IEffectiveSection section)
    {
        // SteelSection holds the base section, while the shape and stress points come from the
        // effective section itself.
        SteelSection = section.BaseSection;
        try { _stressPoints = section.StressPoints; } catch (Exception) { _stressPoints = null; }
        _shape = section.Shape;
        UpdateSteelSectionDrawing();
    }

    internal void SetUnitService(UnitService unitService)
    {
        _unitService = unitService;
    }

    internal void DrawTaperedSteelSectionSide(ITaperedSection section)
    {
        if(_unitService is null)
            throw new Exception("UnitService must be set");

        if (SteelSection is null)
            throw new Exception("SteelSection must be set");

        // Zero ActualHeight and ActualWidth means the control has not been laid out yet. Here that
        // draws nothing, and unlike UpdateSteelSectionDrawing no Loaded retry is registered.
        if (TheDrawing.ActualHeight > 0 || TheDrawing.ActualWidth > 0)
        {
            if (_shape != null)
            {
                SteelDrawSectionSettings settings = new(ShowAxis, ShowMeasurements, _unitService.GeometryConverter, _unitService.SlopeConverter)
                {
                    ShowShearCenter = ShowShearCenter,
                    ShowStressPoints = ShowStressPoints
                };
                // The drawing comes from the start and end sections. The cached _shape only gates
                // the call and is not passed in.
                _steelDrawingServices.GetDrawing(TheDrawing, section.StartSection, section.EndSection, settings);
            }
        }
    }

    private void UpdateSteelSectionDrawing()
    {
        if (_unitService is null)
            throw new Exception("UnitService must be set");

        if (SteelSection is null)
            throw new Exception("SteelSection must be set");

        // A nonzero value in either dimension counts as laid out.
        if (TheDrawing.ActualHeight > 0 || TheDrawing.ActualWidth > 0)
        {
            if (_shape != null)
            {
                SteelDrawSectionSettings settings = new(ShowAxis, ShowMeasurements, _unitService.GeometryConverter, _unitService.SlopeConverter)
                {
                    ShowShearCenter = ShowShearCenter,
                    ShowStressPoints = ShowStressPoints
                };
                _steelDrawingServices.GetDrawing(TheDrawing, _shape, SteelSection, _stressPoints, settings);
                return;
            }
        }

        // Reached when the control has no size or there is no cached shape yet, so the drawing is
        // retried once the control is loaded.
        Loaded += SteelSectionDrawingUserControl_Loaded;
    }

    private void SteelSectionDrawingUserControl_Loaded(object sender, RoutedEventArgs e)
    {
        if (SteelSection is not null)
            UpdateSteelSectionDrawing();
        // Removing the handler makes the redraw happen for this one load only. A later deferral
        // subscribes again.
        Loaded -= SteelSectionDrawingUserControl_Loaded;
    }
}

/*
 * Shows a beam summary and a small drawing of the concrete section, and opens a modal section
 * details window for that section. SetModel stores the section and its drawing view model, passes
 * the summary view model to the summary control and draws the canvas at once. UpdateView redraws
 * later, and does nothing until SetModel has supplied a drawing model. While the details dialog is
 * open, any change it reports is passed on through this control's own SectionDetailsChangedEvent.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.Models;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using BelveZa.Concrete.DesktopUI.Library.Windows;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.DesktopUI.Library.EventArguments;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls;
/// <summary>
/// Interaction logic for ConcreteBeamDesignTopMenuUC.xaml
/// </summary>

public partial class ConcreteBeamDesignTopMenuUC : UserControl
{
    private IConcreteSection _section;
    private IConcreteViewModel _concreteSectionForDrawing;
    private IEnumerable<string> _loadCombinationOptions;

    DrawingServices concreteSectionDrawingService = new DrawingServices();
    /// <summary>
    /// Passed to the details window constructor on each click, so a change takes effect the next
    /// time the window opens.
    /// </summary>
    public bool AllowEditOfSectionDetailsWindow { get; set; } = false;
    public bool ShowYAxisSectionDetailsWindow { get; set; } = true;
    public bool ShowZAxisSectionDetailsWindow { get; set; } = false;

    public ConcreteBeamDesignTopMenuUC()
    {
        InitializeComponent();
    }

    public event EventHandler<UpdateSectionDetailsEventArgs> SectionDetailsChangedEvent;

    public void SetModel(
        ConcreteBeamSummerieViewModel viewModel,
        IConcreteViewModel concreteViewModelForDrawing,
        IConcreteSection section,
        IEnumerable<string> loadCombinationOptions)
    {
        _section = section;
        _concreteSectionForDrawing = concreteViewModelForDrawing;
        // The second argument is true for every drawing view model except a WallConcreteViewModel.
        ConcreteBeamSummerie.SetBeam(viewModel, !(concreteViewModelForDrawing is WallConcreteViewModel));
        // Drawn without measurements or axes.
        concreteSectionDrawingService.GetDrawing(ConcreteSectionDrawingCanvas, _concreteSectionForDrawing, ShowMeasurements: false, showAxis: false);
        _loadCombinationOptions = loadCombinationOptions;
    }

    internal void UpdateView()
    {
        if (_concreteSectionForDrawing != null)
        {
            concreteSectionDrawingService.GetDrawing(ConcreteSectionDrawingCanvas, _concreteSectionForDrawing, ShowMeasurements: false, showAxis: false);
        }
        
    }

    /// <summary>
    /// A size change redraws the section.
    /// </summary>
    private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        UpdateView();
    }

    private void LongitudinalReinforcementDetails_Click(object sender, RoutedEventArgs e)
    {
        // Both fields are set only by SetModel, so a click before it opens nothing.
        if(_section != null && _concreteSectionForDrawing != null)
        {
            // Owner ties the dialog to the window that hosts this control.
            var detailsWindow = new SectionDetailsWindow(_concreteSectionForDrawing, _section, AllowEditOfSectionDetailsWindow)
            {
                Owner = Window.GetWindow(this)
            };
            // Subscribes before ShowDialog, which blocks until the dialog closes, then
            // unsubscribes so this handler is not left attached to the closed window.
            detailsWindow.SectionDetailsChangedEvent += _SectionDetailsChangedEvent;
            detailsWindow.ShowDialog();
            detailsWindow.SectionDetailsChangedEvent -= _SectionDetailsChangedEvent;
        }
        
    }

    private void _SectionDetailsChangedEvent(object sender, UpdateSectionDetailsEventArgs e)
    {
        // Forwards the dialog as sender, not this control.
        SectionDetailsChangedEvent?.Invoke(sender, e);
    }
}

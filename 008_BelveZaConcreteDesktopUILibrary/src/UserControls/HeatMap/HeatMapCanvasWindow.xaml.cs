/*
 * A window that shows a heat map with tooltips and reinforcement labels. It redraws the map
 * through its embedded HeatMapCanvasUC every time the window's size changes.
 */
using System.Windows;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexA_Temperature;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.HeatMap;

/// <summary>
///     Interaction logic for HeatMapCanvasWindow.xaml
/// </summary>
public partial class HeatMapCanvasWindow
{
    private AnnexA? model;
    private IConcreteViewModel? concreteSection;

    public HeatMapCanvasWindow(AnnexA newModel, IConcreteViewModel newConcreteSection)
    {
        // Both fields are set only here, which is why the size handler can assume they are
        // non-null.
        model = newModel;
        concreteSection = newConcreteSection;

        InitializeComponent();
    }

    private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Redrawing on every resize keeps the map fitted to the current window size.
        HeatMapCanvasUC.SetHeatMap(model!, concreteSection!, true, true);
    }
}

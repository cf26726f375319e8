/*
 * A user control that owns a single canvas and one heat-map drawing service. Each SetHeatMap call
 * draws the temperature field of an AnnexA model over the given concrete section into that same
 * canvas.
 */
using System.Windows.Controls;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexA_Temperature;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.HeatMap
{
    /// <summary>
    ///     Interaction logic for HeatMapCanvasUC.xaml
    /// </summary>
    public partial class HeatMapCanvasUC : UserControl
    {
        private readonly HeatMapDrawingService heatMapDrawing = new();

        public HeatMapCanvasUC()
        {
            InitializeComponent();
        }

        public Canvas SetHeatMap(AnnexA model, IConcreteViewModel concreteSection, bool showToolTip = false,
            bool reinforcementText = false)
        {
            // Tooltips and reinforcement labels are off unless requested. The control's own canvas
            // is returned, so callers can use or render it directly.
            heatMapDrawing.SetHeatMap(theCanvas, model, concreteSection, showToolTip, reinforcementText);

            return theCanvas;
        }
    }
}

/*
 * Fills a generic panel for a calculation that has no detailed view. It shows the title, the
 * location for the load combination, a fixed message that details are unavailable, and the
 * utilization equation with results rendered as an image.
 */
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Library.Services;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations
{
    public partial class DefaultFallBackUC : UserControl
    {
        /// <summary>
        /// The converter used to format the utilization value comes from UnitService.Default.
        /// </summary>
        private readonly UnitService _unitService = UnitService.Default;

        public DefaultFallBackUC(ISteelCalculation model, LoadCombination LoadCombination)
        {
            InitializeComponent();
            Title.Text = model.Description;
            LocationTextBlock.Text = EquationDetailsHelpers.GetLocationString(model, LoadCombination);
            DefaultText.Text = "Calculation details not availeble";
            string utilizationString = model.GetUtilizationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(utilizationString, 15);
        }
    }
}

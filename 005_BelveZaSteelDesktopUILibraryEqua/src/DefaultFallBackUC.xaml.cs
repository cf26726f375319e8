/*
 * Shows a placeholder for a steel calculation that has no dedicated details control. It fills the
 * title and location from the model and load combination, states that details are unavailable, and
 * still renders the model's utilization result as an equation image.
 */
using BelveZa.Library;
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_1;
using BelveZa.Steel.Library.EN1993_1_2;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations
{
    /// <summary>
    /// Interaction logic for DefaultFallBackUC.xaml
    /// </summary>
    public partial class DefaultFallBackUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;
        
        public DefaultFallBackUC(ISteelCalculation model, LoadCombination LoadCombination)
        {
            InitializeComponent();
            Title.Text = model.Description;
            // The location text is built by the shared helper from both the model and the load
            // combination.
            LocationTextBlock.Text = EquationDetailsHelpers.GetLocationString(model, LoadCombination);

            DefaultText.Text = "Calculation details not available";

            // The utilization string is formatted with the shared default unit service's converter
            // before it is turned into an image.
            var result = model.GetUtilizationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(result, 15);
        }
    }
}

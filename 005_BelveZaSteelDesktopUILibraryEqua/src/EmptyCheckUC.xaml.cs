/*
 * Shows a calculation for which no design checks apply: it sets the title from the model, displays
 * a fixed notice, and still renders the model's utilization result as an equation image.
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
    /// Interaction logic for EmptyCheckUC.xaml
    /// </summary>
    public partial class EmptyCheckUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;

        public EmptyCheckUC(ISteelCalculation model, LoadCombination LoadCombination)
        {
            InitializeComponent();
            Title.Text = model.Description;

            DefaultText.Text = "No Relevant Design Checks";

            // Utilization goes through the same shared default converter that the other equation
            // controls read, so units and format match across the list.
            var result = model.GetUtilizationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(result, 15);
        }
    }
}

/*
 * Builds an error panel for a calculation: its description and error message go into text blocks,
 * and its utilization, prefixed with "u = ", is rendered as an equation image.
 */
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.DesktopUI.Library.Services;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations
{
    public partial class CalculationErrorBoxUC : UserControl
    {
        public CalculationErrorBoxUC(ISteelCalculation Model)
        {
            InitializeComponent();
            Title.Text = Model.Description;
            ErrorText.Text = Model.ErrorMessage;
            var utilizationString = "u = " + BelveZa.Steel.Library.Helpers.DisplayStringHelpers.GetUtilizationString(Model.Utilization, null);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(utilizationString, 15);
        }
    }
}

/*
 * Displays a result the factory treats as not calculated. It shows the result's description as the
 * title, its error message, and an image of the string "u = " followed by the utilization
 * formatted through the default utilization converter.
 */
using System.Windows.Controls;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.DesktopUI.Library.Equations;

public partial class CalculationErrorBoxUC : UserControl
{
    public CalculationErrorBoxUC(ISteelCalculation Model)
    {
        InitializeComponent();
        Title.Text = Model.Description;
        ErrorText.Text = Model.ErrorMessage;
        var EquationAsStr = "u = " + DisplayStringHelpers.GetUtilizationString(Model.Utilization, UnitService.Default.UtilizationConverter);
        UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(EquationAsStr);
    }
}

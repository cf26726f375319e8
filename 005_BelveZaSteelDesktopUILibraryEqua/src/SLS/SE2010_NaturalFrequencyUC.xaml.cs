/*
 * Shows the first natural frequency check: the model's description as title, its LaTeX equation
 * with results in the current frequency units rendered to an image, a fixed note that the mass
 * comes from the acting loads, and the load combination name as the location.
 */
using System.Windows.Controls;
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section7_2_SLS;

namespace BelveZa.Steel.DesktopUI.Library.Equations.SLS;

/// <summary>
/// Interaction logic for SE2010_NaturalFrequencyUC.xaml
/// </summary>
public partial class SE2010_NaturalFrequencyUC : UserControl
{

    private readonly UnitService _unitService = UnitService.Default; // Singleton instance for conversions

    public SE2010_NaturalFrequencyUC(SE2010_NaturalFrequency model, LoadCombination LoadCombination)
    {
        InitializeComponent();

        this.Title.Text = model.Description;

        UtilizationText.Text = "First natural frequency";
        string utilization = model.GetNaturalFrequencyLatexStringWithResults(_unitService.FrequencyConverter);
        UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(utilization, 15);

        BottomText.Text = "The mass is determined based on the loads acting on the structure.";

        // Location
        if(LoadCombination != null)
        {
            LocationTextBlock.Text = LoadCombination.Name;
        }
    }
}

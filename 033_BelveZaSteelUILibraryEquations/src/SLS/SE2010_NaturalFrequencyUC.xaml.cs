/*
 * Shows a natural-frequency check: the model's description as title, the model's frequency
 * equation with results (rendered from LaTeX, units from the default unit service) and a fixed
 * note on mass. The load combination's name is also shown when one is supplied.
 */
namespace BelveZa.Steel.UI.Library.Equations.SLS
{
    using BelveZa.Steel.Library.EN1993_1_1.Section7_2_SLS;
    using BelveZa.Steel.Library.Models;
    using BelveZa.Steel.DesktopUI.Library.Services;
    using BelveZa.Library.Services;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SE2010_NaturalFrequencyUC.xaml
    /// </summary>
    public partial class SE2010_NaturalFrequencyUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;
        public SE2010_NaturalFrequencyUC(SE2010_NaturalFrequency model, LoadCombination? LoadCombination)
        {
            InitializeComponent();

            //Define title
            Title.Text = model.Description;

            // define utilization text
            UtilizationText.Text = "First natural frequency";
            string UtilizationTextLatexString = model.GetNaturalFrequencyLatexStringWithResults(_unitService.FrequencyConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(UtilizationTextLatexString);
            BottomText.Text = "The mass is determined based on the loads acting on the structure.";

            // When no load combination is passed, this constructor leaves the location text as it
            // is.
            if (LoadCombination != null)
                LocationTextBlock.Text = LoadCombination.Name;
        }
    }
}

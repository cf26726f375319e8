/*
 * Shows a natural frequency check: its title, a fixed note that the mass comes from the loads on
 * the structure, a label for the first natural frequency and the utilization rendered from LaTeX
 * to an image.
 */
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.Library.EN1995_1_1.Section7_NaturalFrequency;
using System.Windows.Controls;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.SLS
{
    /// <summary>
    /// Interaction logic for NaturalFrequencyEquationUC.xaml
    /// </summary>
    public partial class NaturalFrequencyEquationUC : UserControl
    {

        public NaturalFrequencyEquationUC(SLS_NaturalFrequency model)
        {
            InitializeComponent();

            Title.Text = model.Description;

            string infoText = "The mass is determined based on the loads acting on the structure,";
            InfoTextBlock.SubscriptText = infoText;

            NaturalTextBlockWithSubscript.SubscriptText = "First natural frequency";

            // The frequency is formatted in display units through the frequency converter.
            string rawText = model.GetFrequencyUtilizationLatexStringWithResults(UnitService.FrequencyConverter);

            UtilizationImage.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory.GetEquationsAsImage(rawText, 15, "Segoe UI");
        }
    }
}

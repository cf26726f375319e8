/*
 * Shows the natural-frequency check for an SLS_NaturalFrequency model. The title comes from the
 * model's description, and the utilization equation, built as LaTeX with FrequencyConverter, is
 * rendered to an image by EquationImageFactory.
 */
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_NaturalFrequency;
using EvmeLia.Migradoc.Library.Factories;
using System.Windows.Controls;


namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.SLS;

/// <summary>
/// Interaction logic for NaturalFrequencyEquationUC.xaml
/// </summary>
public partial class NaturalFrequencyEquationUC : UserControl
{
    public NaturalFrequencyEquationUC(SLS_NaturalFrequency model)
    {
        InitializeComponent();
        Title.Text = model.Description;



        string latex1 = model.GetFrequencyUtilizationLatexStringWithResults(FrequencyConverter);
        

        UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(latex1);
    }
}

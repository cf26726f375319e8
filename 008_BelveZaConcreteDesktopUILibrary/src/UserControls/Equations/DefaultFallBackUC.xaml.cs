/*
 * Placeholder view for a concrete calculation that has no detailed equation view: it shows the
 * description, a fixed notice and the utilisation equation rendered as an image.
 */
using System.Windows.Controls;
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.Library.Models;
using EvmeLia.Migradoc.Library.Factories;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations;

/// <summary>
///     Interaction logic for DefaultFallBackUC.xaml
/// </summary>
public partial class DefaultFallBackUC : UserControl
{
    public DefaultFallBackUC(IConcreteCalculation model)
    {
        InitializeComponent();

        Title.Text = model.Description;
        DefaultText.Text = "Calculation details not available";

        // The utilisation is formatted with the shared utilisation converter into a LaTeX string,
        // then rendered at size 15 in Segoe UI.
        var utilizationString = model.GetUtilizationLatexStringWithResults(UnitService.UtilizationConverter);

        UtilizationImage.Source =
            EquationImageFactory.GetEquationsAsImage(utilizationString, 15, "Segoe UI");
    }
}

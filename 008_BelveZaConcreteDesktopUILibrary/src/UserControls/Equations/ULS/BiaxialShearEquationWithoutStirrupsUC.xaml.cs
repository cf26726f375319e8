/*
 * Fills a panel for a biaxial shear check of a member without shear reinforcement. It shows the
 * title, the load location and the utilization equation rendered from LaTeX with its tooltip.
 * Then, for each of the y and z axes, it renders the two resistance equations 6.2a and 6.2b, each
 * as an image with its own tooltip. Each axis is taken from its own sub-model, and the axis letter
 * is passed into the LaTeX builder so the same equation code labels both the y and z results.
 */
using EvmeLia.Migradoc.Library.Factories;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithoutStirrups;
using BelveZa.Library.Models;
using System.Windows.Controls;
using BelveZa.Concrete.DesktopUI.Library.UIAddon;
using BelveZa.Concrete.DesktopUI.Library.Services;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.ULS;

/// <summary>
/// Interaction logic for BiaxialShearEquationWithoutStirrupsUC.xaml
/// </summary>
public partial class BiaxialShearEquationWithoutStirrupsUC : UserControl
{
    public BiaxialShearEquationWithoutStirrupsUC(Section6_2_2_WithoutStirrups_BiaxialShear model, LoadCombination loadCombination)
    {
        InitializeComponent();
        Title.Text = model.Description;
        LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination,
            UnitService.XAxesConverter,
            UnitService.ForceConverter);

        //Utilization
        string equationString = model.Eq_BiaxialShearUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);

        UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(equationString);

        // The tooltip here comes from an extension method on the utilization equation, not from an
        // inline subscript block.
        UtilizationImage.ToolTip = model.Eq_BiaxialShearUtilization.GetEq_BiaxialShearUtilizationToolTip();

        //Y-Axis
        string yEqString = model.Section6_2_2_WithoutStirrups_YAxis.Eq6_2a.GetEquationLatexStringWithResults(UnitService.ForceConverter, "y");
        VRd1YImage.Source = EquationImageFactory.GetEquationsAsImage(yEqString);
        VRd1YImage.ToolTip = model.Section6_2_2_WithoutStirrups_YAxis.Eq6_2a.GetToolTip_2a_Text();

        // In EN 1992-1-1, Eq. 6.2b gives the minimum shear resistance without reinforcement, which
        // is the lower bound on the 6.2a value; hence the Min names.
        string yMinString = model.Section6_2_2_WithoutStirrups_YAxis.Eq6_2b.GetEquationLatexStringWithResults(UnitService.ForceConverter, "y");
        VRd2YImage.Source = EquationImageFactory.GetEquationsAsImage(yMinString);
        VRd2YImage.ToolTip = model.Section6_2_2_WithoutStirrups_YAxis.Eq6_2b.GetToolTip_2b_Text();

        //Z-Axis
        string zEqString = model.Section6_2_2_WithoutStirrups_ZAxis.Eq6_2a.GetEquationLatexStringWithResults(UnitService.ForceConverter, "z");
        VRd1ZImage.Source = EquationImageFactory.GetEquationsAsImage(zEqString);
        VRd1ZImage.ToolTip = model.Section6_2_2_WithoutStirrups_ZAxis.Eq6_2a.GetToolTip_2a_Text();

        string zMinString = model.Section6_2_2_WithoutStirrups_ZAxis.Eq6_2b.GetEquationLatexStringWithResults(UnitService.ForceConverter, "z");
        VRd2ZImage.Source = EquationImageFactory.GetEquationsAsImage(zMinString);
        VRd2ZImage.ToolTip = model.Section6_2_2_WithoutStirrups_ZAxis.Eq6_2b.GetToolTip_2b_Text();
    }
}

/*
 * Shows the fire-design flexural buckling check for a member in axial compression. When the model
 * reports the member as prone to buckling, the constructor fills a location line with N_Ed,
 * renders the utilization and buckling resistance equations as images, shows N_cr and χ_fi, and
 * attaches tooltips whose content depends on the buckling resistance type. Otherwise the location
 * line carries the model's own message and the element named Grid is collapsed.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Buckling;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Buckling;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.UI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Library.Services;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations.Fire;

public partial class FR_BucklingBaseUC : UserControl
{
    private readonly UnitService _unitService = UnitService.Default;
    public FR_BucklingBaseUC(FR_BucklingBase model, LoadCombination LoadCombination)
    {
        InitializeComponent();
        Title.Text = model.Description;
        // Equations, N_cr and χ are read only in this branch; the else branch touches none of
        // them.
        if (model.IsProneToBuckling)
        {
            LocationTextBlock.Text = "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd) +
            ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);

            string equation4_1 = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(equation4_1);
            string equationFr = model.Eq_BucklingResistance.GetEquationLatexStringWithResults(_unitService.ForceConverter);
            EquationImage.Source = CalculationDetailsHelper.GetEquationAsImage(equationFr);
            // N_cr comes from the slenderness equation and the χ_fi text from Eq4_6_Chi, while the
            // tooltips below read χ_fi from the buckling resistance object.
            NcrTextBlock.Text = "N_{cr} = " + _unitService.ForceConverter.GetDisplayString(model.Eq_Lambda.Ncr);
            chiTextBlock.Text = "χ_{fi} = " + model.Eq4_6_Chi.Chi_fi.ToString("N3");

            // Eq4_5 adds gross area A and k_y,θ to the tooltip, its class 4 variant adds A_eff and
            // k_p0.2,θ, and any other type lists only χ_fi, f_y and γ_M,fi.
            if (model.Eq_BucklingResistance is Eq4_5_BucklingResistance eq45)
            {
                EquationImage.ToolTip = new SimpleToolTip(model.Eq_BucklingResistance.EquationNo, "χ_{fi} = " + model.Eq_BucklingResistance.Chi_fi.ToString("N3") +
                "\nA = " + _unitService.AreaConverter.GetDisplayString(eq45.A) +
                "\nk_{y,θ} = " + eq45.ky_Theta.ToString("N3") +
                "\nf_{y} = " + _unitService.StressConverter.GetDisplayString(model.Eq_BucklingResistance.Fy) +
                "\nϒ_{M,Fi} = " + model.Eq_BucklingResistance.GammeMFi.ToString("N3"));
            }
            else if (model.Eq_BucklingResistance is Eq4_5_BucklingResistance_Class4 eq451)
            {
                EquationImage.ToolTip = new SimpleToolTip(model.Eq_BucklingResistance.EquationNo, "χ_{fi} = " + model.Eq_BucklingResistance.Chi_fi.ToString("N3") +
                "\nA_{eff} = " + _unitService.AreaConverter.GetDisplayString(eq451.Aeff) +
                "\nk_{p,02,θ} = " + eq451.kp02_Theta.ToString("N3") +
                "\nf_{y} = " + _unitService.StressConverter.GetDisplayString(model.Eq_BucklingResistance.Fy) +
                "\nϒ_{M,Fi} = " + model.Eq_BucklingResistance.GammeMFi.ToString("N3"));
            }
            else
            {
                EquationImage.ToolTip = new SimpleToolTip(model.Eq_BucklingResistance.EquationNo, "χ_{fi} = " + model.Eq_BucklingResistance.Chi_fi.ToString("N3") +
                "\nf_{y} = " + _unitService.StressConverter.GetDisplayString(model.Eq_BucklingResistance.Fy) +
                "\nϒ_{M,Fi} = " + model.Eq_BucklingResistance.GammeMFi.ToString("N3"));
            }

            // Utilization tooltip labels Efid as N_Ed and Rfid as the fire buckling resistance
            // N_{b,fi,θ,Rd}, both through the force converter.
            UtilizationImage.ToolTip = new SimpleToolTip(model.Eq4_1_Utilization.EquationNo, "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Eq4_1_Utilization.Efid) +
            "\nN_{b,fi,θ,Rd} = " + _unitService.ForceConverter.GetDisplayString(model.Eq4_1_Utilization.Rfid));
        }
        else
        {
            // The model builds the message from the force converter it is given, and collapsing
            // Grid hides the area the other branch fills.
            LocationTextBlock.Text = model.GetMessage(_unitService.ForceConverter);
            Grid.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}

/*
 * Fills a WPF user control with one fire-design compression resistance check from the given model,
 * with no buckling branch. N_Ed and its location are always shown, and the utilization and
 * compression-resistance equations are rendered from LaTeX into images, each with a tooltip of its
 * inputs. Values are formatted through the default unit service's converters.
 */
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Compression;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Compression;
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.UIAddons;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.Fire
{
    /// <summary>
    /// Interaction logic for FR_CompressionBaseUC.xaml
    /// </summary>
    public partial class FR_CompressionBaseUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;
        public FR_CompressionBaseUC(FR_CompressionBase model, LoadCombination LoadCombination) 
        {
           

            // Runs before any named element is touched, because those fields are only set by this
            // call.
            InitializeComponent();
            Title.Text = model.Description;
            LocationTextBlock.Text = "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd) + ", " +
                EquationDetailsHelpers.GetLocationString(model, LoadCombination); 
            

            string equationLatexUtilization = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(equationLatexUtilization);

            string equationLatexRdFi4_2 = model.Eq_CompressionResistance.GetEquationLatexStringWithResults(_unitService.ForceConverter);
            EquationImage.Source = CalculationDetailsHelper.GetEquationAsImage(equationLatexRdFi4_2);

            // Lines shared by every resistance type come first and end in a newline, so the
            // type-specific lines can be appended. If neither type below matches, the tooltip ends
            // with that trailing newline.
            string tooltipText = "f_{y} = " + _unitService.StressConverter.GetDisplayString(model.Eq_CompressionResistance.Fy) + "\n" +
                        "ϒ_{M,Fi} = " + model.Eq_CompressionResistance.GammeMFi.ToString("N3") + "\n";

            // For this resistance type, A and k_{y,θ} are added; for the Class4 type, A_{eff} and
            // k_{p,02,θ} are added instead.
            if (model.Eq_CompressionResistance is Eq4_5_CompressionResistance eq4_5class123)
            {
                tooltipText += "A = " + _unitService.AreaConverter.GetDisplayString(eq4_5class123.A) + "\n"+
                        "k_{y,θ} = " + eq4_5class123.ky_Theta.ToString("N3");
            }
             else if (model.Eq_CompressionResistance is Eq4_5_CompressionResistance_Class4 eq4_5class4)
            {
                tooltipText += "A_{eff} = " + _unitService.AreaConverter.GetDisplayString(eq4_5class4.Aeff) + "\n"+
                    "k_{p,02,θ} = " + eq4_5class4.kp02_Theta.ToString("N3");
            }

            EquationImage.ToolTip = new SimpleToolTip(model.Eq_CompressionResistance.EquationNo,
                tooltipText
                );

            // The utilization tooltip pairs that equation's Efid and Rfid, both formatted through
            // the force converter.
            UtilizationImage.ToolTip = new SimpleToolTip(model.Eq4_1_Utilization.EquationNo,
                "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Eq4_1_Utilization.Efid) + "\n" +
                "N_{fi,θ,Rd} = " + _unitService.ForceConverter.GetDisplayString(model.Eq4_1_Utilization.Rfid)
                );
        }
    }
}

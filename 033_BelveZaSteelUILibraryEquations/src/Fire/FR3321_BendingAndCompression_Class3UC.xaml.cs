/*
 * Builds a WPF panel for the fire bending-and-compression check using two interaction equations,
 * Eq4_21c and Eq4_21d, whose tooltips list the elastic moduli W_el,y and W_el,z. The constructor
 * fills the header with sectional forces and location, renders each equation's utilization string
 * as an image, and attaches a tooltip of inputs to each. It then shows k_y and k_z from Eq4_21c
 * and k_LT from Eq4_21d, and rejects a model whose two equations give different k_z.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndCompression;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.UI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Library.Services;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations.Fire
{
    /// <summary>
    /// Interaction logic for FR3321_BendingAndCompression_Class3UC.xaml
    /// </summary>
    public partial class FR3321_BendingAndCompression_Class3UC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;

        public FR3321_BendingAndCompression_Class3UC(FR3321_BendingAndCompression_Class3 model, LoadCombination LoadCombination)
        {
            // Creates the named XAML elements, so it must run before any of them are written.
            InitializeComponent();
            Title.Text = model.Description;
            // The header text is N_Ed and both design moments from the beam section's sectional
            // forces, converted to display units, followed by the location string.
            LocationTextBlock.Text = "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd) +
                ", M_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd) +
                ", M_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MzEd) +
                ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);
            // The first image is built from Eq4_21c and the second from Eq4_21d. The utilization
            // result in each is formatted by the utilization converter before rendering.
            var utilString1 = model.Eq4_21c.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage1.Source = CalculationDetailsHelper.GetEquationAsImage(utilString1);

            var utilString2 = model.Eq4_21d.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage2.Source = CalculationDetailsHelper.GetEquationAsImage(utilString2);

            // Unit-bearing inputs such as N_fi,Ed, A, moments, W_el and f_y use their converters.
            // χ_min,fi, k_y, k_z, k_y,θ and γ_M,fi are printed to three decimals, with one input
            // per line.
            this.UtilizationImage1.ToolTip = new SimpleToolTip(model.Eq4_21c.EquationNo,
                "N_{fi,Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Eq4_21c.NfiEd) + "\n" +
                "χ_{min,Fi} = " + model.Eq4_21c.ChiMinFi.ToString("N3") + "\n" +
                "A = " + _unitService.AreaConverter.GetDisplayString(model.Eq4_21c.A) + "\n" +
                "k_{y} = " + model.Eq4_21c.ky.ToString("N3") + "\n" +
                "M_{y,fi,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21c.MyfiEd) + "\n" +
                "W_{el,y} = " + _unitService.SectionModulusConverter.GetDisplayString(model.Eq4_21c.Wely) + "\n" +
                "k_{z} = " + model.Eq4_21c.kz.ToString("N3") + "\n" +
                "M_{z,fi,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21c.MzfiEd) + "\n" +
                "W_{el,z} = " + _unitService.SectionModulusConverter.GetDisplayString(model.Eq4_21c.Welz) + "\n" +
                "k_{y,θ} = " + model.Eq4_21c.kyTheta.ToString("N3") + "\n" +
                "f_{y} = " + _unitService.StressConverter.GetDisplayString(model.Eq4_21c.fy) + "\n" +
                "ϒ_{M,fi} = " + model.Eq4_21c.GammaMfi.ToString("N3"));

            // The second tooltip adds χ_LT,fi and shows χ_z,fi and k_LT in place of χ_min,fi and
            // k_y, still with elastic moduli.
            this.UtilizationImage2.ToolTip = new SimpleToolTip(model.Eq4_21d.EquationNo,
                "N_{fi,Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Eq4_21d.NfiEd) + "\n" +
                "χ_{z,Fi} = " + model.Eq4_21d.ChiZFi.ToString("N3") + "\n" +
                "A = " + _unitService.AreaConverter.GetDisplayString(model.Eq4_21d.A) + "\n" +
                "k_{LT} = " + model.Eq4_21d.kLT.ToString("N3") + "\n" +
                "M_{y,fi,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21d.MyfiEd) + "\n" +
                "W_{el,y} = " + _unitService.SectionModulusConverter.GetDisplayString(model.Eq4_21d.Wely) + "\n" +
                "χ_{LTz,fi} = " + model.Eq4_21d.ChiLTfi.ToString("N3") + "\n" +
                "k_{z} = " + model.Eq4_21d.kz.ToString("N3") + "\n" +
                "M_{z,fi,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21d.MzfiEd) + "\n" +
                "W_{el,z} = " + _unitService.SectionModulusConverter.GetDisplayString(model.Eq4_21d.Welz) + "\n" +
                "k_{y,θ} = " + model.Eq4_21d.kyTheta.ToString("N3") + "\n" +
                "f_{y} = " + _unitService.StressConverter.GetDisplayString(model.Eq4_21d.fy) + "\n" +
                "ϒ_{M,fi} = " + model.Eq4_21d.GammaMfi.ToString("N3"));


            this.KyTextBlock.Text = "k_{y} = " + model.Eq4_21c.ky.ToString("N3");
            // k_z is shown only once, from Eq4_21c, and the check below requires Eq4_21d to agree
            // with it.
            this.KzTextBlock.Text = "k_{z} = " + model.Eq4_21c.kz.ToString("N3");
            this.KltTextBlock.Text = "k_{LT} = " + model.Eq4_21d.kLT.ToString("N3");

            // Both values are compared as the same three-decimal strings the user sees. For
            // example, 0.7502 and 0.7498 both round to 0.750 and pass, while 0.7494 and 0.7496
            // give 0.749 and 0.750 and throw. Because the throw comes last, the panel is fully
            // filled before construction fails.
            if (model.Eq4_21c.kz.ToString("N3") != model.Eq4_21d.kz.ToString("N3"))
            {
                throw new System.Exception("Variable Kz on BendingAndCompression");
            }
        }
    }
}

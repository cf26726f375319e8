/*
 * Shows the fire-situation bending and compression check in the variant whose equations use
 * elastic section moduli W_el. The constructor formats a computed model into a force and location
 * header and renders the equations Eq4_21c and Eq4_21d as LaTeX images. It attaches a tooltip
 * listing each equation's inputs and finishes by showing k_y, k_z and k_LT. Construction fails if
 * the two equations report different k_z values.
 */
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndCompression;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.Fire
{
    /// <summary>
    /// Interaction logic for FR3321_BendingAndCompression_Class3UC.xaml
    /// </summary>
    public partial class FR3321_BendingAndCompression_Class3UC : UserControl
    {
        /// <summary>
        /// Every unit-bearing value below is formatted through this service's converters, so it
        /// appears in the application's chosen units.
        /// </summary>
        private readonly UnitService _unitService = UnitService.Default;

        /// <summary>
        /// The constructor only reads the model, so the results of both equations must already be
        /// computed.
        /// </summary>
        public FR3321_BendingAndCompression_Class3UC(FR3321_BendingAndCompression_Class3 model, BelveZa.Library.Models.LoadCombination LoadCombination)
        {
            // The named XAML elements are created here and are used by every following line.
            InitializeComponent();
            Title.Text = model.Description;
            // N_Ed, M_y,Ed and M_z,Ed are read from the section's sectional forces, not from the
            // equations. The location text comes from the helper.
            LocationTextBlock.Text = "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd) +
                ", M_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd) +
                ", M_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MzEd) +
                ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);

            // The utilization converter formats the ratio inside the LaTeX, which is then turned
            // into an image at size 15. The second equation follows the same steps.
            string latexString1 = model.Eq4_21c.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage1.Source = Services.CalculationDetailsHelper.GetEquationAsImage(latexString1, 15);

            string latexString2 = model.Eq4_21d.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage2.Source = Services.CalculationDetailsHelper.GetEquationAsImage(latexString2, 15);

            // Lists the inputs of Eq4_21c. The moduli are W_el,y and W_el,z, while the other terms
            // match the first tooltip's layout with χ_min.
            UtilizationImage1.ToolTip = new BelveZa.Steel.DesktopUI.Library.Equations.ToolTip.SimpleToolTip(
                model.Eq4_21c.EquationNo,
                "N_{fi,Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Eq4_21c.NfiEd) +
                "\nχ_{min,Fi} = " + model.Eq4_21c.ChiMinFi.ToString("N3") +
                "\nA = " + _unitService.AreaConverter.GetDisplayString(model.Eq4_21c.A) +
                "\nk_{y} = " + model.Eq4_21c.ky.ToString("N3") +
                "\nM_{y,fi,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21c.MyfiEd) +
                "\nW_{el,y} = " + _unitService.SectionModulusConverter.GetDisplayString(model.Eq4_21c.Wely) +
                "\nk_{z} = " + model.Eq4_21c.kz.ToString("N3") +
                "\nM_{z,fi,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21c.MzfiEd) +
                "\nW_{el,z} = " + _unitService.SectionModulusConverter.GetDisplayString(model.Eq4_21c.Welz) +
                "\nk_{y,θ} = " + model.Eq4_21c.kyTheta.ToString("N3") +
                "\nf_{y} = " + _unitService.StressConverter.GetDisplayString(model.Eq4_21c.fy) +
                "\nϒ_{M,fi} = " + model.Eq4_21c.GammaMfi.ToString("N3")
                );

            // Lists the inputs of Eq4_21d, using k_LT, χ_LT and χ_z where the first tooltip has
            // k_y and χ_min.
            UtilizationImage2.ToolTip = new BelveZa.Steel.DesktopUI.Library.Equations.ToolTip.SimpleToolTip(
                model.Eq4_21d.EquationNo,
                "N_{fi,Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Eq4_21d.NfiEd) +
                "\nχ_{z,Fi} = " + model.Eq4_21d.ChiZFi.ToString("N3") +
                "\nA = " + _unitService.AreaConverter.GetDisplayString(model.Eq4_21d.A) +
                "\nk_{LT} = " + model.Eq4_21d.kLT.ToString("N3") +
                "\nM_{y,fi,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21d.MyfiEd) +
                "\nW_{el,y} = " + _unitService.SectionModulusConverter.GetDisplayString(model.Eq4_21d.Wely) +
                "\nχ_{LTz,fi} = " + model.Eq4_21d.ChiLTfi.ToString("N3") +
                "\nk_{z} = " + model.Eq4_21d.kz.ToString("N3") +
                "\nM_{z,fi,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21d.MzfiEd) +
                "\nW_{el,z} = " + _unitService.SectionModulusConverter.GetDisplayString(model.Eq4_21d.Welz) +
                "\nk_{y,θ} = " + model.Eq4_21d.kyTheta.ToString("N3") +
                "\nf_{y} = " + _unitService.StressConverter.GetDisplayString(model.Eq4_21d.fy) +
                "\nϒ_{M,fi} = " + model.Eq4_21d.GammaMfi.ToString("N3")
                );

            // k_y and k_z come from Eq4_21c and k_LT from Eq4_21d. Only one k_z is shown, which is
            // valid only if the check below passes.
            KyTextBlock.Text = "k_{y} = " + model.Eq4_21c.ky.ToString("N3");
            KzTextBlock.Text = "k_{z} = " + model.Eq4_21c.kz.ToString("N3");
            KltTextBlock.Text = "k_{LT} = " + model.Eq4_21d.kLT.ToString("N3");

            // The two k_z values are compared after rounding to "N3" text, so a difference smaller
            // than the third decimal passes unless it crosses a rounding boundary. For example,
            // 0.5004 and 0.5006 give "0.500" and "0.501" and throw.
            if (model.Eq4_21c.kz.ToString("N3") != model.Eq4_21d.kz.ToString("N3"))
                throw new System.Exception("Variable Kz on BendingAndCompression");
        }
    }
}

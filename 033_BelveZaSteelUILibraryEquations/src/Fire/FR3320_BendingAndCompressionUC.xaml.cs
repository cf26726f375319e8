/*
 * Builds a WPF panel for the fire bending-and-compression check from a model that carries two
 * interaction equations, Eq4_21a and Eq4_21b. The constructor writes the sectional forces and
 * location into the header, renders each equation's utilization string as an image, and attaches a
 * tooltip to each image listing that equation's inputs. It then shows k_y and k_z from Eq4_21a and
 * k_LT from Eq4_21b. Finally it rejects a model whose two equations disagree on k_z.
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
    /// Interaction logic for FR3320_BendingAndCompressionUC.xaml
    /// </summary>
    public partial class FR3320_BendingAndCompressionUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;

        public FR3320_BendingAndCompressionUC(FR3320_BendingAndCompression model, LoadCombination LoadCombination)
        {
            // Creates the named XAML elements, so it has to come before every assignment below.
            InitializeComponent();
            Title.Text = model.Description;
            // The header starts with N_Ed, M_y,Ed and M_z,Ed from the beam section's sectional
            // forces, each passed through its own unit converter, and ends with the shared
            // location string.
            LocationTextBlock.Text = "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd) +
                ", M_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd) + 
                ", M_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MzEd) + 
                ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);
            // Each equation builds its own LaTeX-style utilization string, with the result
            // formatted by the utilization converter, and the rendered image goes into its own
            // control.
            var utilString1 = model.Eq4_21a.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage1.Source = CalculationDetailsHelper.GetEquationAsImage(utilString1);

            var utilString2 = model.Eq4_21b.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage2.Source = CalculationDetailsHelper.GetEquationAsImage(utilString2);

            // The tooltip lists the equation's inputs one per line. Forces, areas, plastic moduli,
            // moments and stresses go through unit converters, while χ, the k factors and γ_M,fi
            // are printed to three decimals.
            this.UtilizationImage1.ToolTip = new SimpleToolTip(model.Eq4_21a.EquationNo,
                "N_{fi,Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Eq4_21a.NfiEd) + "\n" +
                "χ_{min,Fi} = " + model.Eq4_21a.ChiMinFi.ToString("N3") + "\n" +
                "A = " + _unitService.AreaConverter.GetDisplayString(model.Eq4_21a.A) + "\n" +
                "k_{y} = " + model.Eq4_21a.ky.ToString("N3") + "\n" +
                "M_{y,fi,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21a.MyfiEd) + "\n" +
                "W_{pl,y} = " + _unitService.SectionModulusConverter.GetDisplayString(model.Eq4_21a.Wply) + "\n" +
                "k_{z} = " + model.Eq4_21a.kz.ToString("N3") + "\n" +
                "M_{z,fi,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21a.MzfiEd) + "\n" +
                "W_{pl,z} = " + _unitService.SectionModulusConverter.GetDisplayString(model.Eq4_21a.Wplz) + "\n" +
                "k_{y,θ} = " + model.Eq4_21a.kyTheta.ToString("N3") + "\n" +
                "f_{y} = " + _unitService.StressConverter.GetDisplayString(model.Eq4_21a.fy) + "\n" +
                "ϒ_{M,fi} = " + model.Eq4_21a.GammaMfi.ToString("N3"));

            // Follows the same pattern as the first tooltip, but adds χ_LT,fi and shows χ_z,fi and
            // k_LT where the first shows χ_min,fi and k_y.
            this.UtilizationImage2.ToolTip = new SimpleToolTip(model.Eq4_21b.EquationNo,
                "N_{fi,Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Eq4_21b.NfiEd) + "\n" +
                "χ_{z,Fi} = " + model.Eq4_21b.ChiZFi.ToString("N3") + "\n" +
                "A = " + _unitService.AreaConverter.GetDisplayString(model.Eq4_21b.A) + "\n" +
                "k_{LT} = " + model.Eq4_21b.kLT.ToString("N3") + "\n" +
                "M_{y,fi,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21b.MyfiEd) + "\n" +
                "W_{pl,y} = " + _unitService.SectionModulusConverter.GetDisplayString(model.Eq4_21b.Wply) + "\n" +
                "χ_{LTz,fi} = " + model.Eq4_21b.ChiLTfi.ToString("N3") + "\n" +
                "k_{z} = " + model.Eq4_21b.kz.ToString("N3") + "\n" +
                "M_{z,fi,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21b.MzfiEd) + "\n" +
                "W_{pl,z} = " + _unitService.SectionModulusConverter.GetDisplayString(model.Eq4_21b.Wplz) + "\n" +
                "k_{y,θ} = " + model.Eq4_21b.kyTheta.ToString("N3") + "\n" +
                "f_{y} = " + _unitService.StressConverter.GetDisplayString(model.Eq4_21b.fy) + "\n" +
                "ϒ_{M,fi} = " + model.Eq4_21b.GammaMfi.ToString("N3"));


            this.KyTextBlock.Text = "k_{y} = " + model.Eq4_21a.ky.ToString("N3");
            // Only one k_z is displayed, and it is taken from Eq4_21a. The check below is what
            // lets that value stand for both equations.
            this.KzTextBlock.Text = "k_{z} = " + model.Eq4_21a.kz.ToString("N3");
            this.KltTextBlock.Text = "k_{LT} = " + model.Eq4_21b.kLT.ToString("N3");

            // Both values are compared as their three-decimal display strings. For example, 0.8501
            // and 0.8504 both give 0.850 and pass, while 0.9994 gives 0.999 and 0.9996 gives
            // 1.000, so they differ and the code throws. The throw comes after every control is
            // filled, so the constructor fails and no panel is returned.
            if (model.Eq4_21b.kz.ToString("N3") != model.Eq4_21a.kz.ToString("N3"))
            {
                throw new System.Exception("Variable Kz on BendingAndCompression");
            }
        }
    }
}

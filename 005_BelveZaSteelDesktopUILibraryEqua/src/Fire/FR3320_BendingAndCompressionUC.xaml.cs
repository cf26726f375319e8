/*
 * Builds a read-only detail view of a fire-situation check for combined bending and axial
 * compression. The constructor reads an already computed model once and fills a header with the
 * section forces and location. It renders the two interaction equations, with their results, as
 * images and gives each a tooltip listing its inputs. It then shows the shared k factors and
 * rejects a model whose two equations disagree on k_z.
 */
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndCompression;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.Fire
{
    /// <summary>
    /// Interaction logic for FR3320_BendingAndCompressionUC.xaml
    /// </summary>
    public partial class FR3320_BendingAndCompressionUC : UserControl
    {
        /// <summary>
        /// Converters on this default service turn raw values into display strings with the active
        /// units. Dimensionless factors skip them and use "N3" instead.
        /// </summary>
        private readonly UnitService _unitService = UnitService.Default;

        public FR3320_BendingAndCompressionUC(FR3320_BendingAndCompression model, BelveZa.Library.Models.LoadCombination LoadCombination)
        {
            // Must run first, because the named text blocks and images declared in the XAML do not
            // exist before it.
            InitializeComponent();
            Title.Text = model.Description;
            // The header lists the design forces at the checked section, followed by the location
            // text that the helper builds from the model and the load combination.
            LocationTextBlock.Text = "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd) +
                ", M_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd) +
                ", M_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MzEd) +
                ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);

            // Each equation supplies its own LaTeX with the results substituted, and the ratio is
            // formatted by the utilization converter. Both equations are rendered at the same
            // size, 15.
            string latexString1 = model.Eq4_21a.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage1.Source = Services.CalculationDetailsHelper.GetEquationAsImage(latexString1, 15);

            string latexString2 = model.Eq4_21b.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage2.Source = Services.CalculationDetailsHelper.GetEquationAsImage(latexString2, 15);

            // Each input is listed one per line. Quantities with units go through their converter,
            // and pure factors are rounded to three decimals.
            UtilizationImage1.ToolTip = new BelveZa.Steel.DesktopUI.Library.Equations.ToolTip.SimpleToolTip(
                model.Eq4_21a.EquationNo,
                "N_{fi,Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Eq4_21a.NfiEd) +
                "\nχ_{min,Fi} = " + model.Eq4_21a.ChiMinFi.ToString("N3") +
                "\nA = " + _unitService.AreaConverter.GetDisplayString(model.Eq4_21a.A) +
                "\nk_{y} = " + model.Eq4_21a.ky.ToString("N3") +
                "\nM_{y,fi,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21a.MyfiEd) +
                "\nW_{pl,y} = " + _unitService.SectionModulusConverter.GetDisplayString(model.Eq4_21a.Wply) +
                "\nk_{z} = " + model.Eq4_21a.kz.ToString("N3") +
                "\nM_{z,fi,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21a.MzfiEd) +
                "\nW_{pl,z} = " + _unitService.SectionModulusConverter.GetDisplayString(model.Eq4_21a.Wplz) +
                "\nk_{y,θ} = " + model.Eq4_21a.kyTheta.ToString("N3") +
                "\nf_{y} = " + _unitService.StressConverter.GetDisplayString(model.Eq4_21a.fy) +
                "\nϒ_{M,fi} = " + model.Eq4_21a.GammaMfi.ToString("N3")
                );

            // In place of k_y and χ_min, this tooltip lists the lateral-torsional factors k_LT and
            // χ_LT and uses χ_z.
            UtilizationImage2.ToolTip = new BelveZa.Steel.DesktopUI.Library.Equations.ToolTip.SimpleToolTip(
                model.Eq4_21b.EquationNo,
                "N_{fi,Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Eq4_21b.NfiEd) +
                "\nχ_{z,Fi} = " + model.Eq4_21b.ChiZFi.ToString("N3") +
                "\nA = " + _unitService.AreaConverter.GetDisplayString(model.Eq4_21b.A) +
                "\nk_{LT} = " + model.Eq4_21b.kLT.ToString("N3") +
                "\nM_{y,fi,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21b.MyfiEd) +
                "\nW_{pl,y} = " + _unitService.SectionModulusConverter.GetDisplayString(model.Eq4_21b.Wply) +
                "\nχ_{LTz,fi} = " + model.Eq4_21b.ChiLTfi.ToString("N3") +
                "\nk_{z} = " + model.Eq4_21b.kz.ToString("N3") +
                "\nM_{z,fi,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21b.MzfiEd) +
                "\nW_{pl,z} = " + _unitService.SectionModulusConverter.GetDisplayString(model.Eq4_21b.Wplz) +
                "\nk_{y,θ} = " + model.Eq4_21b.kyTheta.ToString("N3") +
                "\nf_{y} = " + _unitService.StressConverter.GetDisplayString(model.Eq4_21b.fy) +
                "\nϒ_{M,fi} = " + model.Eq4_21b.GammaMfi.ToString("N3")
                );

            // k_LT exists only in the second equation, so it is read from there. Showing a single
            // k_z relies on the check below.
            KyTextBlock.Text = "k_{y} = " + model.Eq4_21a.ky.ToString("N3");
            KzTextBlock.Text = "k_{z} = " + model.Eq4_21a.kz.ToString("N3");
            KltTextBlock.Text = "k_{LT} = " + model.Eq4_21b.kLT.ToString("N3");

            // The comparison is made on three-decimal strings, so 0.9991 and 0.9994 both become
            // "0.999" and pass, while 0.9994 and 0.9996 become "0.999" and "1.000" and throw.
            // Throwing here aborts construction after the view has already been filled.
            if (model.Eq4_21b.kz.ToString("N3") != model.Eq4_21a.kz.ToString("N3"))
                throw new System.Exception("Variable Kz on BendingAndCompression");
        }
    }
}

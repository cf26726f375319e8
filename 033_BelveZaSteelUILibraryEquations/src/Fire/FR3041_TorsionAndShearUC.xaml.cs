/*
 * Builds the fire-design detail panel for a torsion and shear check from an FR3041_TorsionAndShear
 * result and its load combination. The constructor fills the title and a location line, then turns
 * three LaTeX equations into images with CalculationDetailsHelper.GetEquationAsImage: utilization,
 * the model's own resistance and the V_pl,T,Rd base. Each image gets a tooltip, and all values are
 * formatted through the shared default UnitService.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Torsion;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Services;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations.Fire
{
    public partial class FR3041_TorsionAndShearUC : UserControl
    {
        private readonly BelveZa.Library.Services.UnitService _unitService = BelveZa.Library.Services.UnitService.Default;

        public FR3041_TorsionAndShearUC(FR3041_TorsionAndShear model, LoadCombination LoadCombination)
        {
            // This must run first, because the named elements written below are created here and
            // would still be null before it.
            InitializeComponent();

            this.Title.Text = model.Description;
            this.LocationTextBlock.Text = "V_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.VEd) + ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);

            var utilizationLatex = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            this.UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(utilizationLatex);
            // Tooltip lists the effect and resistance that feed the utilization equation, both
            // formatted with the force converter.
            this.UtilizationImage.ToolTip = new BelveZa.Steel.UI.Library.Equations.ToolTip.SimpleToolTip(model.Eq4_1_Utilization.EquationNo,
                                        $"V_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.Eq4_1_Utilization.Efid)}" +
                                        $"\nV_{{pl,fi,θ,Rd}} = {_unitService.ForceConverter.GetDisplayString(model.Eq4_1_Utilization.Rfid)}");


            // The resistance equation comes from the model itself rather than from a sub-equation.
            var resistanceLatex = model.GetEquationLatexStringWithResults(_unitService.ForceConverter);
            this.VRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(resistanceLatex);


            // This tooltip passes null for the equation number. k_y,θ shows three decimals
            // (0.61237 becomes "0.612"), and the partial factors show two.
            this.VRdImage.ToolTip = new BelveZa.Steel.UI.Library.Equations.ToolTip.SimpleToolTip(null,
                                                $"k_{{y,θ}} = {model.ky_Theta.ToString("N3")}" +
                                                $"\nϒ_{{M,0}} = {model.GammaM0.ToString("N2")}" +
                                                $"\nϒ_{{M,fi}} = {model.GammaMfi.ToString("N2")}" +
                                                $"\nV_{{pl,T,Rd}} = {_unitService.ForceConverter.GetDisplayString(model.Eq_VplTRd.VplTRd)}");

            var baseLatex = model.Eq_VplTRd.GetEquationLatexStringWithResults(_unitService.ForceConverter);
            this.BaseImage.Source = CalculationDetailsHelper.GetEquationAsImage(baseLatex);
            // The base equation gets a dedicated tooltip type built from the equation object, not
            // a hand-built text.
            this.BaseImage.ToolTip = new BelveZa.Steel.UI.Library.Equations.ToolTip.IEq_VplTRdToolTip(model.Eq_VplTRd);
        }
    }
}

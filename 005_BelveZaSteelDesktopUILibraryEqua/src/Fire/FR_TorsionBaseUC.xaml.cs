/*
 * Fills a WPF user control for a fire-situation torsion check. It shows a title, a location line
 * with T_{Ed}, and three rendered LaTeX equations: utilization, the model's own fire torsion
 * resistance, and the base T_{Rd} equation. Torques are formatted with the bending-moment
 * converter, since they share its units.
 */
using System.Windows;
using System.Windows.Controls;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Torsion;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.DesktopUI.Library.UIAddons;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Torsion;

namespace BelveZa.Steel.DesktopUI.Library.Equations.Fire
{
    /// <summary>
    /// Interaction logic for FR_TorsionBaseUC.xaml
    /// </summary>
    public partial class FR_TorsionBaseUC : UserControl
    {
        private readonly BelveZa.Library.Services.UnitService _unitService = BelveZa.Library.Services.UnitService.Default;

        public FR_TorsionBaseUC(FR_TorsionBase model, BelveZa.Library.Models.LoadCombination LoadCombination)
        {
            // The named elements below exist only after this call.
            InitializeComponent();

            Title.Text = model.Description;
            LocationTextBlock.Text = "T_{Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.TEd) + ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);

            string LatexString = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(LatexString);
            this.UtilizationImage.ToolTip = new BelveZa.Steel.DesktopUI.Library.Equations.ToolTip.SimpleToolTip(model.Eq4_1_Utilization.EquationNo, "T_{Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_1_Utilization.Efid) + "\nT_{fi,θ,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_1_Utilization.Rfid));

            // The model itself supplies the fire resistance equation, so it is rendered directly
            // rather than through a sub-equation.
            string TfiRdLatexString = model.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
            TRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(TfiRdLatexString);
            // No equation number is passed. ky_Theta is shown to three decimals and the partial
            // factors to two.
            this.TRdImage.ToolTip = new BelveZa.Steel.DesktopUI.Library.Equations.ToolTip.SimpleToolTip(null, "k_{y,θ} = " + model.ky_Theta.ToString("N3") + "\nϒ_{M,0} = " + model.GammaM0.ToString("N2") + "\nϒ_{M,fi} = " + model.GammaMfi.ToString("N2") + "\nT_{Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq_TRd.TRd));

            var CheckLatesString = model.Eq_TRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
            BaseImage.Source = CalculationDetailsHelper.GetEquationAsImage(CheckLatesString);
            // Unlike the other tooltips, this one is built by the Eq_TRd equation from the unit
            // service rather than assembled here.
            this.BaseImage.ToolTip = model.Eq_TRd.GetToolTip(_unitService);
        }
    }
}

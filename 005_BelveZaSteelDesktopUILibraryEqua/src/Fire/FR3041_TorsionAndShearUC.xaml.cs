/*
 * Builds the fire-design torsion-and-shear result panel from a FR3041_TorsionAndShear model and
 * the active load combination. Values pass through the shared UnitService converters, become LaTeX
 * strings, and are rendered as images, each with a tooltip. Three images are shown: the
 * utilization, the model's own reduced shear resistance, and the base V_pl,T,Rd equation that
 * resistance is built on.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Equations.Extensions;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.DesktopUI.Library.UIAddons;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Torsion;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.Fire
{
    public partial class FR3041_TorsionAndShearUC : UserControl
    {
        /// <summary>
        /// Every display string here takes its units and formatting from this shared default
        /// service, so changing units there changes all labels and equation images in this panel.
        /// </summary>
        private readonly UnitService _unitService = UnitService.Default;

        public FR3041_TorsionAndShearUC(FR3041_TorsionAndShear model, LoadCombination LoadCombination)
        {
            InitializeComponent();

            Title.Text = model.Description;

            // The model's extension formats the sectional-force location, which needs the axis
            // position, force and moment converters.
            LocationTextBlock.Text = model.GetSectionalForceLocationString(
                LoadCombination,
                _unitService.XAxesConverter,
                _unitService.ForceConverter,
                _unitService.BendingMomentConverter);

            string UtilizationStringeq = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(UtilizationStringeq);
            // Efid and Rfid are shown as shear force and shear resistance, so both go through the
            // force converter, while the utilization ratio in the image above uses the utilization
            // converter.
            UtilizationImage.ToolTip = new SimpleToolTip(
                model.Eq4_1_Utilization.EquationNo,
                $"V_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.Eq4_1_Utilization.Efid, true)}\n" +
                $"V_{{pl,fi,θ,Rd}} = {_unitService.ForceConverter.GetDisplayString(model.Eq4_1_Utilization.Rfid, true)}");

            string VRdEq = model.GetEquationLatexStringWithResults(_unitService.ForceConverter);
            VRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(VRdEq);
            // Null is passed where the other tooltips pass an equation number, and the plain
            // factors use fixed formats, for example ky_Theta 0.6 shows as "0.600" and a gamma of
            // 1 as "1.00".
            VRdImage.ToolTip = new SimpleToolTip(
                null,
                $"k_{{y,θ}} = {model.ky_Theta.ToString("N3")}\n" +
                $"ϒ_{{M,0}} = {model.GammaM0.ToString("N2")}\n" +
                $"ϒ_{{M,fi}} = {model.GammaMfi.ToString("N2")}\n" +
                $"V_{{pl,T,Rd}} = {_unitService.ForceConverter.GetDisplayString(model.Eq_VplTRd.VplTRd, true)}");

            string BaseStringEq = model.Eq_VplTRd.GetEquationLatexStringWithResults(_unitService.ForceConverter);
            BaseImage.Source = CalculationDetailsHelper.GetEquationAsImage(BaseStringEq);
            // The base-resistance tooltip is built straight from the Eq_VplTRd object rather than
            // from a preformatted string.
            BaseImage.ToolTip = new IEq_VplTRdToolTip(model.Eq_VplTRd);
        }
    }
}

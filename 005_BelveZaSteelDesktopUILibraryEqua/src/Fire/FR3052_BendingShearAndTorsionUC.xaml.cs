/*
 * Fills the fire-design bending, shear and torsion result panel from an
 * FR3052_BendingShearAndTorsion model and a load combination. It shows the My,Ed, Vz,Ed and
 * location line, the eq 4.8 moment resistance, a capacity equation and the utilization. Each value
 * is converted through the shared UnitService, written as LaTeX and rendered as an image with a
 * tooltip. For the capacity, only Eq6_30_MyVRd and Eq_McRd are considered here.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Equations.Extensions;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.DesktopUI.Library.UIAddons;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndShear;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.Fire
{
    // STEP 04 - Prvek namáhaný kombinací ohybu a smyku
    // 3/5 Smyk + krut

    /// <summary>
    /// 3. Smyk + krut
    /// </summary>
    public partial class FR3052_BendingShearAndTorsionUC : UserControl
    {
        /// <summary>
        /// Every display string in this panel uses converters from this shared default service.
        /// </summary>
        private readonly UnitService _unitService = UnitService.Default;
        public FR3052_BendingShearAndTorsionUC(FR3052_BendingShearAndTorsion model, LoadCombination LoadCombination)
        {
            InitializeComponent();

            Title.Text = model.Description;
            // Double braces in the interpolated strings yield single LaTeX braces around the
            // subscripts.
            LocationTextBlock.Text = $"M_{{Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd, true)}, " +
                $"V_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.VzEd, true)}, " +
                $"{EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";

            // Momentový odpor - eq 4.8
            string MomentResistanceLatexString = model.Eq4_8_MomentResistance.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
            MRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(MomentResistanceLatexString);

            // Because it starts empty, the capacity image source is still assigned if neither
            // capacity equation exists, and no capacity tooltip is set in that case.
            string Mc_vRdEq = "";
            // Eq6_30_MyVRd takes priority; Eq_McRd is used only when it is null.
            if (model.Eq_BendingAndShearCapacity.Eq6_30_MyVRd is not null)
            {
                Mc_vRdEq = model.Eq_BendingAndShearCapacity.Eq6_30_MyVRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
                ShearCapacityImage.ToolTip = new Eq6_30_MyVRdToolTip(model.Eq_BendingAndShearCapacity.Eq6_30_MyVRd);
            }
            else if (model.Eq_BendingAndShearCapacity.Eq_McRd is not null)
            {
                Mc_vRdEq = model.Eq_BendingAndShearCapacity.Eq_McRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
                ShearCapacityImage.ToolTip = new IEq_McRdToolTip(model.Eq_BendingAndShearCapacity.Eq_McRd);
            }
            // This runs after both branches, whichever of them was taken.
            ShearCapacityImage.Source = CalculationDetailsHelper.GetEquationAsImage(Mc_vRdEq);

            string UtilizationStringeq = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(UtilizationStringeq);

            // ToolTips
            MRdImage.ToolTip = new IEq_MomentResistanceToolTip(model.Eq4_8_MomentResistance);
            
            // Both values in this tooltip are moments, so both go through the bending moment
            // converter.
            UtilizationImage.ToolTip = new SimpleToolTip(
                model.Eq4_1_Utilization.EquationNo,
                $"M_{{Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq4_1_Utilization.Efid, true)}\n" +
                $"M_{{fi,θ,Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq4_1_Utilization.Rfid, true)}");
        }
    }
}

/*
 * Fills the fire-design bending-and-shear result panel from an FR3050_BendingAndShear model and a
 * load combination. The location line puts My,Ed and Vz,Ed ahead of the general location text. The
 * panel then renders three images: the eq 4.8 moment resistance, a bending-and-shear capacity, and
 * the utilization. The capacity image comes from whichever of three alternative capacity equations
 * the model holds, and the tooltip class matches that choice. Every number is formatted through
 * the shared UnitService converters before it is turned into LaTeX and rendered.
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
    // 2/5 Smyk

    /// <summary>
    /// 2. Smyk
    /// </summary>
    public partial class FR3050_BendingAndShearUC : UserControl
    {
        /// <summary>
        /// This shared default service supplies the converters for every value shown in this panel.
        /// </summary>
        private readonly UnitService _unitService = UnitService.Default;
        public FR3050_BendingAndShearUC(FR3050_BendingAndShear model, LoadCombination LoadCombination)
        {
            InitializeComponent();

            Title.Text = model.Description;
            // The double braces in these interpolated strings produce single LaTeX braces, so the
            // output reads like "M_{Ed} = …".
            LocationTextBlock.Text = $"M_{{Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd, true)}, " +
                $"V_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.VzEd, true)}, " +
                $"{EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";

            // Momentový odpor - eq 4.8
            string MomentResistanceLatexString = model.Eq4_8_MomentResistance.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
            MRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(MomentResistanceLatexString);

            // The string starts empty so the image source below is still assigned even when none
            // of the three capacity equations is present; in that case no tooltip is set for it
            // here.
            string Mc_vRdEq = "";
            // The order of checks sets priority: if several capacity equations are non-null,
            // Eq6_30_MyVRd wins, then Eq_McRd, then Eq_MvRd.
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
            else if (model.Eq_BendingAndShearCapacity.Eq_MvRd is not null)
            {
                Mc_vRdEq = model.Eq_BendingAndShearCapacity.Eq_MvRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
                ShearCapacityImage.ToolTip = new Eq_MvRd_ToolTip(model.Eq_BendingAndShearCapacity.Eq_MvRd);
            }
            // This is set after the branch chain, so it runs for every case, including the empty
            // one.
            ShearCapacityImage.Source = CalculationDetailsHelper.GetEquationAsImage(Mc_vRdEq);

            string UtilizationStringeq = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(UtilizationStringeq);

            // ToolTips
            MRdImage.ToolTip = new IEq_MomentResistanceToolTip(model.Eq4_8_MomentResistance);
            // Efid and Rfid are moments in this check, so both use the bending moment converter.
            UtilizationImage.ToolTip = new SimpleToolTip(
                model.Eq4_1_Utilization.EquationNo,
                $"M_{{Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq4_1_Utilization.Efid, true)}\n" +
                $"M_{{fi,θ,Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq4_1_Utilization.Rfid, true)}");
        }
    }
}

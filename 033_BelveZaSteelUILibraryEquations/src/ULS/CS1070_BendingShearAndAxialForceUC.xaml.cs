/*
 * Builds the detail view for the check that combines bending, shear and axial force. The
 * utilization equation comes from the model's Eq6_41_2AxisBendingUtilization object. The two
 * reduced moment resistances M_N,z,Rd and M_N,y,Rd are read directly from the model and rendered
 * as images. The location line draws on three sources: moments and N_Ed from
 * BeamSection.SectionalForce, and V_Ed from Eq_RhoShear.
 */
namespace BelveZa.Steel.UI.Library.Equations.ULS {
    using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingShearAndAxialForce;
    using BelveZa.Steel.Library.Models;
    using BelveZa.Steel.UI.Library.Equations.ToolTip;
    using BelveZa.Steel.DesktopUI.Library.Services;
    using BelveZa.Library.Services;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// CS1070_BendingShearAndAxialForceUC kullanıcı denetimi için etkileşim mantığı
    /// </summary>
    public partial class CS1070_BendingShearAndAxialForceUC : UserControl {
        /// <summary>
        /// As a private protected readonly field, it is visible only to derived classes in the same
        /// assembly, and only constructors can assign it.
        /// </summary>
        private protected readonly UnitService _unitService;

        public CS1070_BendingShearAndAxialForceUC(CS1070_BendingShearAndAxialForce model, LoadCombination LoadCombination) {
            InitializeComponent();

            _unitService = UnitService.Default;

            Title.Text = model.Description;
            LocationTextBlock.Text = $"M_{{y,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd, true)}, M_{{z,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MzEd, true)}, V_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.Eq_RhoShear.VEd, true)}, N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd, true)}, {EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";

            var utilizationEquationString = model.Eq6_41_2AxisBendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = (ImageSource)CalculationDetailsHelper.GetEquationAsImage(utilizationEquationString, 15);

            string Eq1String = $"M_{{N,z,Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.MNzRd, true)}";
            // M_N,z,Rd is written to EquationImage and M_N,y,Rd to BaseImage, so swapping these
            // assignments would swap what the two images show.
            EquationImage.Source = (ImageSource)CalculationDetailsHelper.GetEquationAsImage(Eq1String, 15);

            string Eq2String = $"M_{{N,y,Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.MNyRd, true)}";
            BaseImage.Source = (ImageSource)CalculationDetailsHelper.GetEquationAsImage(Eq2String, 15);

            // Moments, α and β in the tooltip come from the utilization object, but n comes from
            // the model itself. α, β and n use the N2 format, so 1.666 shows as "1.67" and 2 as
            // "2.00".
            UtilizationImage.ToolTip = new SimpleToolTip(
                model.Eq6_41_2AxisBendingUtilization.EquationNo,
                $"M_{{y,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq6_41_2AxisBendingUtilization.MyEd, true)}\nM_{{z,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq6_41_2AxisBendingUtilization.MzEd, true)}\nM_{{N,y,Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq6_41_2AxisBendingUtilization.MNyRd, true)}\nM_{{N,z,Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq6_41_2AxisBendingUtilization.MNzRd, true)}\nα = {model.Eq6_41_2AxisBendingUtilization.Alpha:N2}\nβ = {model.Eq6_41_2AxisBendingUtilization.Beta:N2}\nn = {model.n:N2}"
            );
        }
    }
}

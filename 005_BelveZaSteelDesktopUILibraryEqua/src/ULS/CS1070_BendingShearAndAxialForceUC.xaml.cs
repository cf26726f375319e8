/*
 * Builds the detail panel for the combined bending, shear and axial force check of one section and
 * load combination. The constructor fills a location line with the four design forces and renders
 * three equation images. These are the biaxial utilization and the reduced moment resistances
 * M_N,z,Rd and M_N,y,Rd. A tooltip on the utilization image lists the inputs of that equation,
 * including the exponents α and β and the ratio n.
 */
using System.Windows;
using System.Windows.Controls;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingShearAndAxialForce;
using BelveZa.Library.Models;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ULS
{
    public partial class CS1070_BendingShearAndAxialForceUC : UserControl
    {
        /// <summary>
        /// Private protected lets derived classes in the same assembly reuse this converter set.
        /// </summary>
        private protected readonly UnitService _unitService = UnitService.Default;

        public CS1070_BendingShearAndAxialForceUC(CS1070_BendingShearAndAxialForce model, LoadCombination LoadCombination)
        {
            InitializeComponent();
            Title.Text = model.Description;

            // V_Ed is read from Eq_RhoShear, while the three other forces come from
            // BeamSection.SectionalForce, so the shear shown is the value held by the shear
            // reduction equation.
            LocationTextBlock.Text = $"M_{{y,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd)}, " +
                $"M_{{z,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MzEd)}, " +
                $"V_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.Eq_RhoShear.VEd )}, " +
                $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd )}, " +
                $"{EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";

            string UtilizationString = model.Eq6_41_2AxisBendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(UtilizationString);

            // M_N,z,Rd goes to EquationImage and M_N,y,Rd to BaseImage; swapping the targets
            // changes which value appears in which XAML slot.
            string MNzRdString = "M_{N,z,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.MNzRd);
            EquationImage.Source = CalculationDetailsHelper.GetEquationAsImage(MNzRdString);

            string MNyRdString = "M_{N,y,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.MNyRd);
            BaseImage.Source = CalculationDetailsHelper.GetEquationAsImage(MNyRdString);

            // α, β and n use the "N2" format, so 1.5 shows as "1.50" in an English culture; n is
            // read from the model itself, not from the utilization object.
            UtilizationImage.ToolTip = new SimpleToolTip(
                model.Eq6_41_2AxisBendingUtilization.EquationNo,
                "M_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq6_41_2AxisBendingUtilization.MyEd) + "\n" +
                "M_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq6_41_2AxisBendingUtilization.MzEd) + "\n" +
                "M_{N,y,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq6_41_2AxisBendingUtilization.MNyRd) + "\n" +
                "M_{N,z,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq6_41_2AxisBendingUtilization.MNzRd) + "\n" +
                "α = " + model.Eq6_41_2AxisBendingUtilization.Alpha.ToString("N2") + "\n" +
                "β = " + model.Eq6_41_2AxisBendingUtilization.Beta.ToString("N2") + "\n" +
                "n = " + model.n.ToString("N2")
                );

        }
    }
}

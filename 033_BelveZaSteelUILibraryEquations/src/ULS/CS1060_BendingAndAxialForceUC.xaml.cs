/*
 * Fills the panel for combined bending and axial force. It shows a location line with both design
 * moments and the axial force, and the utilization equation of the biaxial check. It also renders
 * separate images for M_{N,y,Rd} and M_{N,z,Rd}, and adds a tooltip on the utilization image that
 * lists every input.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndAxialForce;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_9_BendingAndAxialForce;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.DesktopUI.Library.UIAddons;
using BelveZa.Library.Services;
using System.Windows.Controls;
using System.Windows;
using BelveZa.Steel.UI.Library.Equations.ToolTip;

namespace BelveZa.Steel.UI.Library.Equations.ULS
{
    public partial class CS1060_BendingAndAxialForceUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;


        public CS1060_BendingAndAxialForceUC(CS1060_BendingAndAxialForce model, LoadCombination LoadCombination)
        {
            // Everything below reads from the cast equation object, so the model's
            // Eq_AxisBendingUtilization must be an Eq6_41_2AxisBendingUtilization. Any other type
            // makes the cast throw InvalidCastException before any text is filled.
            InitializeComponent();
            // This panel shows the biaxial form (Eq. 6.41) only.
            var eq6_41 = (Eq6_41_2AxisBendingUtilization)model.Section6_2_9_1_Class1And2.Eq_AxisBendingUtilization!;
            Title.Text = model.Description;
            // Moments use the bending moment converter and the axial force uses the force
            // converter, each with units shown, followed by the location for the load combination.
            LocationTextBlock.Text = "M_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(eq6_41.MyEd, showUnits: true) + ", " +
                "M_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(eq6_41.MzEd, showUnits: true) + ", " +
                "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_2_9_1_Class1And2.NEd, showUnits: true) + ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);

            string utilizationString = eq6_41.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(utilizationString, 15);

            #region Equation 1
            // Each moment resistance is rendered as its own image, separate from the utilization
            // equation.
            string Equation1 = "M_{N,y,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(eq6_41.MNyRd, showUnits: true);
            Equation1Image.Source = CalculationDetailsHelper.GetEquationAsImage(Equation1, 15);
            #endregion

            #region Equation 2
            string Equation2 = "M_{N,z,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(eq6_41.MNzRd, showUnits: true);
            Equation2Image.Source = CalculationDetailsHelper.GetEquationAsImage(Equation2, 15);
            #endregion

            // α, β and n are plain numbers shown to two decimals, so 1.5 appears as "1.50". n is
            // read from the section check itself rather than from the equation object.
            UtilizationImage.ToolTip = new SimpleToolTip(eq6_41.EquationNo,
                    "M_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(eq6_41.MyEd, showUnits: true) + "\n" +
                    "M_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(eq6_41.MzEd, showUnits: true) + "\n" +
                    "M_{N,y,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(eq6_41.MNyRd, showUnits: true) + "\n" +
                    "M_{N,z,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(eq6_41.MNzRd, showUnits: true) + "\n" +
                    "α = " + eq6_41.Alpha.ToString("N2") + "\n" +
                    "β = " + eq6_41.Beta.ToString("N2") + "\n" +
                    "n = " + model.Section6_2_9_1_Class1And2.n.ToString("N2")
                );

        }
    }
}

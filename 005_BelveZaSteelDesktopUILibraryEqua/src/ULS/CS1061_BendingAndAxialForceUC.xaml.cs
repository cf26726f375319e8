/*
 * Builds a WPF panel for the CS1061_BendingAndAxialForce check, reading every figure from the one
 * Eq6_2AxialAndBendingUtilization object under Section6_2_9_2_Class3. The constructor sets the
 * title and the force location and renders the utilization equation. It then renders three
 * separate resistance lines, N_Rd, M_y,Rd and M_z,Rd, into Equation1Image to Equation3Image. There
 * is no branch on equation type, so all three images are always filled. The tooltip pairs each
 * design action with its resistance.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Equations.Extensions;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndAxialForce;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_9_BendingAndAxialForce;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ULS
{
    /// <summary>
    /// Interaction logic for CS1061_BendingAndAxialForceUC.xaml
    /// </summary>
    public partial class CS1061_BendingAndAxialForceUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;
        public CS1061_BendingAndAxialForceUC(CS1061_BendingAndAxialForce model, LoadCombination LoadCombination)
        {
            // This has to precede every assignment below, since it creates the named XAML
            // elements.
            InitializeComponent();

            Title.Text = model.Description;
            LocationTextBlock.Text = model.GetSectionalForceLocationString(LoadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter);

            // The LaTeX string embeds the computed ratio through the utilization converter before
            // CalculationDetailsHelper turns it into an image.
            var utilizationEquationString = model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(utilizationEquationString);

            // The axial resistance is formatted with ForceConverter, while both moment resistances
            // below use BendingMomentConverter, so each line gets its own unit.
            var equation1String = @"N_{Rd} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.NRd);
            Equation1Image.Source = CalculationDetailsHelper.GetEquationAsImage(equation1String);

            var equation2String = @"M_{y,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.MyRd);
            Equation2Image.Source = CalculationDetailsHelper.GetEquationAsImage(equation2String);

            var equation3String = @"M_{z,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.MzRd);
            Equation3Image.Source = CalculationDetailsHelper.GetEquationAsImage(equation3String);

            // The tooltip is headed by the equation number, and its lines are joined with "\n" in
            // the order N, M_y, M_z, each Ed value followed by its Rd counterpart.
            var toolTip = new SimpleToolTip(
                model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.EquationNo,
                "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.NEd) + "\n" +
                "N_{Rd} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.NRd) + "\n" +
                "M_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.MyEd) + "\n" +
                "M_{y,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.MyRd) + "\n" +
                "M_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.MzEd) + "\n" +
                "M_{z,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.MzRd));

            UtilizationImage.ToolTip = toolTip;
        }
    }
}

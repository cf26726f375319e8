using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndAxialForce;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.UI.Library.Services;
using BelveZa.Steel.UI.Library.UIAddons;
using BelveZa.Steel.UI.Services;
using System.Windows.Controls;
using System.Windows;
using BelveZa.Steel.UI.Library.Equations.ToolTip;

namespace BelveZa.Steel.UI.Library.Equations.ULS
{
    public partial class CS1060_BendingAndAxialForceUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Instance;


        /// <summary>
        /// View for combined bending and axial force, based on the Class 1 and 2 results of
        /// Section6_2_9_1.
        /// </summary>
        public CS1060_BendingAndAxialForceUC(CS1060_BendingAndAxialForce model, LoadCombination LoadCombination)
        {
            InitializeComponent();
            Title.Text = model.Description;
            // The header lists both moments and the axial force before the location. Each value is
            // formatted with the converter for its own quantity.
            LocationTextBlock.Text = "M_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_1_Class1And2.Eq6_41_2AxisBendingUtilization.MyEd, decimals: true) + ", " +
                "M_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_1_Class1And2.Eq6_41_2AxisBendingUtilization.MzEd, decimals: true) + ", " +
                "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_2_9_1_Class1And2.NEd, decimals: true) + ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);

            // The utilization row is placed last in the grid, below the two reduced-moment rows,
            // even though it is built first here.
            string utilizationString = model.Section6_2_9_1_Class1And2.Eq6_41_2AxisBendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(utilizationString, 15);

            #region Equation 1
            // These rows show only the final reduced resistances as "name = value"; the formula
            // behind each value is not shown.
            string Equation1 = "M_{N,y,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_1_Class1And2.Eq6_41_2AxisBendingUtilization.MNyRd, decimals: true);
            Equation1Image.Source = CalculationDetailsHelper.GetEquationAsImage(Equation1, 15);
            #endregion

            #region Equation 2
            string Equation2 = "M_{N,z,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_1_Class1And2.Eq6_41_2AxisBendingUtilization.MNzRd, decimals: true);
            Equation2Image.Source = CalculationDetailsHelper.GetEquationAsImage(Equation2, 15);
            #endregion

            // The tooltip repeats the inputs to the biaxial check. Alpha, beta and n have no unit,
            // so they are shown with two decimals, e.g. n = 0.25.
            UtilizationImage.ToolTip = new SimpleToolTip(model.Section6_2_9_1_Class1And2.Eq6_41_2AxisBendingUtilization.EquationNo,
                    "M_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_1_Class1And2.Eq6_41_2AxisBendingUtilization.MyEd, decimals: true) + "\n" +
                    "M_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_1_Class1And2.Eq6_41_2AxisBendingUtilization.MzEd, decimals: true) + "\n" +
                    "M_{N,y,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_1_Class1And2.Eq6_41_2AxisBendingUtilization.MNyRd, decimals: true) + "\n" +
                    "M_{N,z,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_1_Class1And2.Eq6_41_2AxisBendingUtilization.MNzRd, decimals: true) + "\n" +
                    "α = " + model.Section6_2_9_1_Class1And2.Eq6_41_2AxisBendingUtilization.Alpha.ToString("N2") + "\n" +
                    "β = " + model.Section6_2_9_1_Class1And2.Eq6_41_2AxisBendingUtilization.Beta.ToString("N2") + "\n" +
                    "n = " + model.Section6_2_9_1_Class1And2.n.ToString("N2")
                );

        }
    }
}

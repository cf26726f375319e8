/*
 * Builds a WPF panel for the CS1063_BiaxialBendingISections check, taking every figure from
 * Eq_BiAxialBendingISectionUtilization under BiaxialBending_Class1And2_ISection. The constructor
 * writes the title and a location line and renders the utilization equation. It then renders the
 * two resistance moments, M_y,Rd and M_z,Rd, into Equation1Image and Equation2Image. The tooltip
 * lists both design moments and both resistances.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndAxialForce;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_9_BendingAndAxialForce;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ULS
{
    /// <summary>
    /// Interaction logic for CS1063_BiaxialBendingISectionsUC.xaml
    /// </summary>
    public partial class CS1063_BiaxialBendingISectionsUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;
        public CS1063_BiaxialBendingISectionsUC(CS1063_BiaxialBendingISections model, LoadCombination LoadCombination)
        {
            // This creates the named XAML elements, so it must precede the assignments below.
            InitializeComponent();

            Title.Text = model.Description;
            // Only the two moments are listed ahead of the location, joined by ", ", and no axial
            // force is shown.
            LocationTextBlock.Text = "M_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BiaxialBending_Class1And2_ISection.Eq_BiAxialBendingISectionUtilization.MyEd) + ", " +
                                     "M_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BiaxialBending_Class1And2_ISection.Eq_BiAxialBendingISectionUtilization.MzEd) + ", " +
                                     EquationDetailsHelpers.GetLocationString(model, LoadCombination);

            // The LaTeX string already contains the result formatted by UtilizationConverter, and
            // CalculationDetailsHelper turns it into an image source.
            var utilizationEquationString = model.BiaxialBending_Class1And2_ISection.Eq_BiAxialBendingISectionUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(utilizationEquationString);

            var equation1String = @"M_{y,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BiaxialBending_Class1And2_ISection.Eq_BiAxialBendingISectionUtilization.MyRd);
            Equation1Image.Source = CalculationDetailsHelper.GetEquationAsImage(equation1String);

            var equation2String = @"M_{z,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BiaxialBending_Class1And2_ISection.Eq_BiAxialBendingISectionUtilization.MzRd);
            Equation2Image.Source = CalculationDetailsHelper.GetEquationAsImage(equation2String);

            // Unlike the other panels, null is passed where they pass EquationNo. The lines are
            // joined with "\n", with both Ed moments before both Rd moments.
            var toolTip = new SimpleToolTip(null,
                "M_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BiaxialBending_Class1And2_ISection.Eq_BiAxialBendingISectionUtilization.MyEd) + "\n" +
                "M_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BiaxialBending_Class1And2_ISection.Eq_BiAxialBendingISectionUtilization.MzEd) + "\n" +
                "M_{y,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BiaxialBending_Class1And2_ISection.Eq_BiAxialBendingISectionUtilization.MyRd) + "\n" +
                "M_{z,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BiaxialBending_Class1And2_ISection.Eq_BiAxialBendingISectionUtilization.MzRd));

            UtilizationImage.ToolTip = toolTip;
        }
    }
}

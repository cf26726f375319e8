/*
 * Builds a WPF panel for the bending-and-axial-force check held in a CS1060_BendingAndAxialForce
 * model for one load combination. The constructor sets the title and the sectional-force location
 * and renders the utilization equation as an image. It then asks GetEquationStrings for one or two
 * resistance lines and GetUtilizationToolTip for the hover text. Both helpers branch on the
 * runtime type of Eq_AxisBendingUtilization, Eq6_31 or Eq6_41, and throw for any other type, so
 * construction fails. Every value is formatted through the converters of UnitService.Default.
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
    /// Interaction logic for CS1060_BendingAndAxialForceUC.xaml
    /// </summary>
    public partial class CS1060_BendingAndAxialForceUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;
        public CS1060_BendingAndAxialForceUC(CS1060_BendingAndAxialForce model, LoadCombination LoadCombination)
        {
            // This must run first, because the named XAML elements (Title, LocationTextBlock and
            // the images) are null until it creates them.
            InitializeComponent();

            Title.Text = model.Description;
            LocationTextBlock.Text = model.GetSectionalForceLocationString(LoadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter);

            // The LaTeX text already holds the computed results, formatted by the utilization
            // converter, and is then turned into an image source.
            var utilizationEquationString = model.Section6_2_9_1_Class1And2.Eq_AxisBendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(utilizationEquationString);

            (string equation1String, string? equation2String) = GetEquationStrings(model);

            Equation1Image.Source = CalculationDetailsHelper.GetEquationAsImage(equation1String);
            // In the Eq6_31 case the second string is null, so Equation2Image gets no source and
            // stays empty.
            if (equation2String != null) Equation2Image.Source = CalculationDetailsHelper.GetEquationAsImage(equation2String);

            UtilizationImage.ToolTip = GetUtilizationToolTip(model);
        }
        private (string eq1String, string? eq2String) GetEquationStrings(CS1060_BendingAndAxialForce model)
        {
            // The concrete type decides how many resistance moments exist: Eq6_31 exposes a single
            // MNRd, while Eq6_41 exposes MNyRd and MNzRd.
            if (model.Section6_2_9_1_Class1And2.Eq_AxisBendingUtilization is Eq6_31_MonoAxialBendingClass1And2 eq1)
            {
                var eq1String = @"M_{N,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(eq1.MNRd);
                return (eq1String, null);
            }
            else if (model.Section6_2_9_1_Class1And2.Eq_AxisBendingUtilization is Eq6_41_2AxisBendingUtilization eq2)
            {
                var eq1String = @"M_{N,y,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(eq2.MNyRd);
                var eq2String = @"M_{N,z,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(eq2.MNzRd);
                return (eq1String, eq2String);
            }
            // This is reached only when the equation is neither type, and the exception propagates
            // out of the constructor.
            throw new System.Exception("Unknown utilization type");
        }
        private SimpleToolTip GetUtilizationToolTip(CS1060_BendingAndAxialForce model)
        {
            if (model.Section6_2_9_1_Class1And2.Eq_AxisBendingUtilization is Eq6_31_MonoAxialBendingClass1And2 eq1)
            {
                var toolTip = new SimpleToolTip(eq1.EquationNo,
                    "M_{Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(eq1.MEd) + "\n" +
                    "M_{N,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(eq1.MNRd));

                return toolTip;
            }
            else if (model.Section6_2_9_1_Class1And2.Eq_AxisBendingUtilization is Eq6_41_2AxisBendingUtilization eq2)
            {
                var toolTip = new SimpleToolTip(eq2.EquationNo,
                    "M_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(eq2.MyEd) + "\n" +
                    "M_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(eq2.MzEd) + "\n" +
                    "M_{N,y,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(eq2.MNyRd) + "\n" +
                    "M_{N,z,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(eq2.MNzRd) + "\n" +
                    "α = " + eq2.Alpha.ToString("N2") + "\n" +
                    "β = " + eq2.Beta.ToString("N2") + "\n" +
                    "n = " + model.Section6_2_9_1_Class1And2.n.ToString("N2"));

                return toolTip;
            }
            throw new System.Exception("Unknown utilization type");
        }
    }
}

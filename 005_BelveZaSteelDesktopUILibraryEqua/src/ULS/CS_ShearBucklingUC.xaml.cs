/*
 * Shows one web shear buckling check: its title, the comment from the check's equation, the
 * equation rendered as an image, and a tooltip with its inputs. Unlike the other panels it holds
 * no unit service, so the numbers appear unconverted.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using Checker = BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ULS
{
    /// <summary>
    /// Interaction logic for CS_ShearBucklingUC.xaml
    /// </summary>
    public partial class CS_ShearBucklingUC : UserControl
    {
        public CS_ShearBucklingUC(Checker.Shear.CS1034_ShearBuckling model, LoadCombination LoadCombination)
        {
            InitializeComponent();
            Title.Text = model.Description;
            // The explanatory text comes straight from the equation object.
            CommentTextBlock.Text = model.Eq6_22.Comment;
            // No converter is passed, so the rendered values are not unit-converted.
            var equation = model.Eq6_22.GetEquationLatexStringWithResults();
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(equation, 15);

            // hw, tw, ε and η are shown as raw numbers with three decimals (N3), for example
            // 0.0125 as 0.013, without unit conversion.
            UtilizationImage.ToolTip = new SimpleToolTip(
                     model.Eq6_22.EquationNo,
                     $"h_{{w}} = {model.Eq6_22.hw:N3}\n" +
                     $"t_{{w}} = {model.Eq6_22.tw:N3}\n" +
                     $"ε = {model.Eq6_22.Epsilon:N3}\n" +
                     $"η = {model.Eq6_22.eta:N3}");
        }
    }
}

/*
 * Shows a lateral-torsional buckling check by the general method, but only when the model says the
 * member is prone to it. Otherwise it shows the model's message and hides the grid. In the prone
 * case it renders the utilization, the reduction-factor equation and three scalar results as LaTeX
 * images. The load multipliers and the reduction factor appear both as images and in tooltips.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_4_GeneralMethod;
using System;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ULS
{
    /// <summary>
    /// Interaction logic for ST1202_LTBGeneralUC.xaml
    /// </summary>
    public partial class ST1202_LTBGeneralUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;
        public ST1202_LTBGeneralUC(ST1202_LTBGeneral model, LoadCombination LoadCombination)
        {
            InitializeComponent();
            Title.Text = model.Description;
            // This flag decides the whole layout: either the full equation set or just a message.
            if (model.IsProneToLTB)
            {
                LocationTextBlock.Text = $"{EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";


                var equation = model.Section6_3_4.Eq6_3_4_GMUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
                UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(equation, 15);

                var equationEq664 = model.Section6_3_4.Eq6_64.GetEquationLatexStringWithResults();
                chiImage.Source = CalculationDetailsHelper.GetEquationAsImage(equationEq664, 15);

                // The load multipliers are shown with two decimals (N2), so 3.456 shows as 3.46.
                string xAlphLtB = $"\\alpha_{{ult,k}} = {model.Section6_3_4.Eq6_64.AlphaUltk.ToString("N2")}";
                AlpULTImage.Source = CalculationDetailsHelper.GetEquationAsImage(xAlphLtB, 15);

                string xAlphLtBop = $"\\alpha_{{cr,op}} = {model.Section6_3_4.Eq6_64.AlphaCrOp.ToString("N2")}";
                AlpOpImage.Source = CalculationDetailsHelper.GetEquationAsImage(xAlphLtBop, 15);

                // Math.Round to two places, then ToString, gives the same digits as N2 without
                // N2's padding or thousands separators; 0.8765 shows as 0.88, while 0.5 stays
                // "0.5".
                string xchi_LTB_Op = $"\\chi_{{op}} = {Math.Round(model.Section6_3_4.ChiOp, 2).ToString()}";
                XLTImage.Source = CalculationDetailsHelper.GetEquationAsImage(xchi_LTB_Op, 15);

                // The tooltip repeats the two multipliers that feed the reduction-factor equation.
                chiImage.ToolTip = new Equations.ToolTip.SimpleToolTip(
                                         model.Section6_3_4.Eq6_64.EquationNo,
                                         $"α_{{ult,k}} = {model.Section6_3_4.Eq6_64.AlphaUltk.ToString("N2")}\n" +
                                         $"α_{{cr,op}} = {model.Section6_3_4.Eq6_64.AlphaCrOp.ToString("N2")}");




                // Only the Eq6_63 form of the utilization gets a tooltip; any other form leaves
                // the utilization image without one.
                if (model.Section6_3_4.Eq6_3_4_GMUtilization is Eq6_63_GMUtilization Eq6_63)
                {
                    UtilizationImage.ToolTip = new Equations.ToolTip.SimpleToolTip(
                        Eq6_63.EquationNo,
                        $"α_{{ult,k}} = {Eq6_63.AlphaUltk.ToString("N2")}\n" +
                        $"χ_{{op}} = {Eq6_63.ChiOp.ToString("N2")}\n" +
                        $"ϒ_{{M1}} = {Eq6_63.GammaM1.ToString("N2")}");
                }
            }
            else
            {
                // GetMessage supplies the text, which replaces the location string in the same
                // text block.
                LocationTextBlock.Text = $"{model.GetMessage()}";
                // Hidden, unlike Collapsed, keeps the grid's layout space while not drawing it, so
                // the panel's size stays the same.
                Grid.Visibility = Visibility.Hidden;
            }
        }
    }
}

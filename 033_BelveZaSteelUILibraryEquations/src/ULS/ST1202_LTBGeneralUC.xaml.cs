/*
 * Builds the result view for a general-method lateral-torsional buckling check. It fills the title
 * and location, then turns each value into a LaTeX string and renders it as an image through
 * CalculationDetailsHelper.GetEquationAsImage. The utilization and χ equation images also get
 * tooltips that list their input values.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_4_GeneralMethod;
using BelveZa.Steel.UI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Library.Services;
using System;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations.ULS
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
            LocationTextBlock.Text = EquationDetailsHelpers.GetLocationString(model, LoadCombination);

            string equation;

            // Utilization values are formatted by the shared UnitService's utilization converter,
            // so they show in the user's chosen display unit.
            equation = model.Section6_3_4.Eq6_3_4_GMUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(equation);

            equation = model.Section6_3_4.Eq6_64.GetEquationLatexStringWithResults();
            chiImage.Source = CalculationDetailsHelper.GetEquationAsImage(equation);

            // "N2" formats to two decimals using the current culture, with group separators. For
            // example, 12.345 shows as "12.35".
            var equationAlpUlt = @"\alpha_{ult,k} = " + model.Section6_3_4.Eq6_64.AlphaUltk.ToString("N2");
            AlpULTImage.Source = CalculationDetailsHelper.GetEquationAsImage(equationAlpUlt);

            var equationAlpOp = @"\alpha_{cr,op} = " + model.Section6_3_4.Eq6_64.AlphaCrOp.ToString("N2");
            AlpOpImage.Source = CalculationDetailsHelper.GetEquationAsImage(equationAlpOp);

            // Math.Round followed by ToString() drops trailing zeros, so 0.5 shows as "0.5" rather
            // than the "0.50" that "N2" would give. Math.Round also uses round-half-to-even on
            // midpoints.
            var equationXlt = @"\chi_{op} = " + Math.Round(model.Section6_3_4.ChiOp,2).ToString();
            XLTImage.Source = CalculationDetailsHelper.GetEquationAsImage(equationXlt);

            // The χ tooltip repeats the two α values shown in the separate images, keyed by the
            // equation number of Eq6_64.
            chiImage.ToolTip = new SimpleToolTip(model.Section6_3_4.Eq6_64.EquationNo, "α_{ult,k} = " + model.Section6_3_4.Eq6_64.AlphaUltk.ToString("N2") +
                                                          "\nα_{cr,op} = " + model.Section6_3_4.Eq6_64.AlphaCrOp.ToString("N2"));

            // The utilization tooltip is added only when the utilization equation is an
            // Eq6_63_GMUtilization, because only that type exposes α_ult,k, χ_op and γ_M1. Any
            // other implementation leaves UtilizationImage without a tooltip.
            if (model.Section6_3_4.Eq6_3_4_GMUtilization is Eq6_63_GMUtilization eq6_63)
                UtilizationImage.ToolTip = new SimpleToolTip(eq6_63.EquationNo, "α_{ult,k} = " + eq6_63.AlphaUltk.ToString("N2") +
                                                          "\nχ_{op} = " + eq6_63.ChiOp.ToString("N2") +
                                                          "\nϒ_{M1} = " + eq6_63.GammaM1.ToString("N2"));

        }

    }
}

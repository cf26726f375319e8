/*
 * Fills the lateral-torsional buckling general-method view from one model and load combination.
 * When the model reports it is prone to LTB, the utilization and λ_op equations and the α_ult,k,
 * α_cr,op and χ_op values are each built as a LaTeX string. Each string is passed to
 * CalculationDetailsHelper.GetEquationAsImage and set as an image source, with tooltips listing
 * the inputs. Otherwise only the model's message shows and the results Grid is collapsed. Unit
 * formatting goes through the default UnitService converters.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Equations.Extensions;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.BendingAndCompression;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_4_GeneralMethod;
using System;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ULS;
public partial class ST1330_LB_LTBGeneralUC
{
    private readonly UnitService _unitService = UnitService.Default;
    public ST1330_LB_LTBGeneralUC(ST1330_LB_LTBGeneral model, LoadCombination LoadCombination)
    {
        InitializeComponent();
        Title.Text = model.Description;
        if (model.IsProneToLTB)
        {
          
         LocationTextBlock.Text = model.GetSectionalForceLocationString(LoadCombination,_unitService.XAxesConverter,
             _unitService.ForceConverter,
             _unitService.BendingMomentConverter);


            string eq1 = model.Section6_3_4.Eq6_3_4_GMUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(eq1);

          

            string eqLambdaOp = model.Section6_3_4.Eq6_64.GetEquationLatexStringWithResults();
            lambdaOpImage.Source = CalculationDetailsHelper.GetEquationAsImage(eqLambdaOp);

            // N2 gives two decimals with culture-specific separators, so an α_ult,k of 1.2345
            // shows as 1.23.
            string string1 = "\\alpha_{ult,k} = " + model.Section6_3_4.Eq6_64.AlphaUltk.ToString("N2");
            AlpULTImage.Source = CalculationDetailsHelper.GetEquationAsImage(string1);

            string string2 = "\\alpha_{cr,op} = " + model.Section6_3_4.Eq6_64.AlphaCrOp.ToString("N2");
            AlpOpImage.Source = CalculationDetailsHelper.GetEquationAsImage(string2);

            // Unlike the N2 lines, Math.Round followed by ToString drops trailing zeros: a χ_op of
            // 0.5 shows as 0.5, not 0.50, while 0.8471 shows as 0.85.
            string stringX = "\\chi_{op} = min \\left( \\chi, \\chi_{LT} \\right) = " + Math.Round(model.Section6_3_4.ChiOp,2).ToString();
            XImage.Source = CalculationDetailsHelper.GetEquationAsImage(stringX);
            // Doubled braces in the interpolated strings are escapes, so χ_{{LT}} yields the
            // literal text χ_{LT}.
            XImage.ToolTip = new SimpleToolTip(@"χ_{op}", $"χ = {Math.Round(model.Section6_3_4.Chi,2)} \nχ_{{LT}} = {Math.Round(model.Section6_3_4.ChiLT,2)}");

            lambdaOpImage.ToolTip = new SimpleToolTip(model.Section6_3_4.Eq6_64.EquationNo, $"α_{{ult,k}} = {model.Section6_3_4.Eq6_64.AlphaUltk:N2}" +
                        $"\nα_{{cr,op}} = {model.Section6_3_4.Eq6_64.AlphaCrOp:N2}");
            // The detailed utilization tooltip is set only when the equation is an
            // Eq6_66_GMUtilization; any other type leaves UtilizationImage without a tooltip.
            if (model.Section6_3_4.Eq6_3_4_GMUtilization is Eq6_66_GMUtilization eqGMU)
            {
                UtilizationImage.ToolTip = new SimpleToolTip(eqGMU.EquationNo, $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(eqGMU.NEd)}" +
                        $"\nN_{{Rk}} = {_unitService.ForceConverter.GetDisplayString(eqGMU.NRk)}" +
                        $"\nM_{{y,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(eqGMU.MyEd)}" +
                        $"\nM_{{y,Rk}} = {_unitService.BendingMomentConverter.GetDisplayString(eqGMU.MyRk)}" +
                        $"\nχ_{{op}} = {eqGMU.ChiOp:N2}" +
                        $"\nϒ_{{M1}} = {eqGMU.GammaM1:N2}");
            }   
        }
        else
        {
            LocationTextBlock.Text = model.GetMessage();
            Grid.Visibility = System.Windows.Visibility.Collapsed;

        }
    }

}

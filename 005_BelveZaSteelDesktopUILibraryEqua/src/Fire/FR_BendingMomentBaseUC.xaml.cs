/*
 * Shows the bending-moment fire check as three equation images: utilization, moment resistance,
 * and the base M_c,Rd resistance taken from the moment-resistance equation. The constructor picks
 * the base equation by testing the runtime type of model.Eq_MomentResistance. It then attaches
 * tooltips that list the inputs of each shown equation.
 */
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingMoment;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.MomentResistance;
using BelveZa.Library.Models;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.Fire
{
    /// <summary>
    /// Interaction logic for FR_BendingMomentBaseUC.xaml
    /// </summary>
    public partial class FR_BendingMomentBaseUC : System.Windows.Controls.UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;
        public FR_BendingMomentBaseUC(FR_BendingMomentBase model, LoadCombination LoadCombination)
        {
            InitializeComponent();

            //Title and Location
            Title.Text = model.Description;
            LocationTextBlock.Text = $"M_{{Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.MEd)}, {EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";

            //Utilization Image
            String latex = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(latex);

            // MRd Image
            String latexMRd = model.Eq_MomentResistance.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
            MRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(latexMRd);

            // Eq6_13 Image
            String latexMc_Rd = "";
            // The type tests run in this order and the first match wins. Each branch takes a
            // different McRd equation (Eq6_14, Eq6_15 or Eq6_13) from its matched type and uses it
            // for both the LaTeX and the tooltip.
            if (model.Eq_MomentResistance is Eq4_17_MomentResistance eq2) {
                latexMc_Rd = eq2.Eq6_14_McRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
                BaseImage.ToolTip = new IEq_McRdToolTip(eq2.Eq6_14_McRd);
            }
            else if (model.Eq_MomentResistance is Eq4_17_MomentResistance_Class4 eq3) {
                latexMc_Rd = eq3.Eq6_15_McRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
                BaseImage.ToolTip = new IEq_McRdToolTip(eq3.Eq6_15_McRd);
            }
            else if (model.Eq_MomentResistance is Eq4_8_MomentResistance eq1) {
                latexMc_Rd = eq1.Eq6_13_McRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
                BaseImage.ToolTip = new IEq_McRdToolTip(eq1.Eq6_13_McRd);
            }
            // Runs in every case, after the branches have chosen the LaTeX.
            BaseImage.Source = CalculationDetailsHelper.GetEquationAsImage(latexMc_Rd);

            // Subscript parameters

            MRdImage.ToolTip = new IEq_MomentResistanceToolTip(model.Eq_MomentResistance);
            // Efid and Rfid are labelled M_Ed and M_fi,θ,Rd, the two values fed to the utilization
            // equation, and both are formatted with the bending moment converter.
            UtilizationImage.ToolTip = new SimpleToolTip(model.Eq4_1_Utilization.EquationNo, 
                $"M_{{Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq4_1_Utilization.Efid)}" +
                $"\nM_{{fi,θ,Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq4_1_Utilization.Rfid)}"
                );
        }
    }
}

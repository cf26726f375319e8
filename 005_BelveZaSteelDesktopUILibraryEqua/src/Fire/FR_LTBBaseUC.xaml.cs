/*
 * Shows the fire lateral-torsional buckling moment check for one member. If the model is prone to
 * LTB, the constructor renders the resistance M_b,fi,θ,Rd, the utilization, α_LT,fi, M_cr and
 * χ_LT,fi as LaTeX images with tooltips. Otherwise it shows the model's message and collapses the
 * equation grid. Units come from UnitService.Default.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.LateralTorsionalBuckling;
using System;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.Fire
{
    public partial class FR_LTBBaseUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;
        public FR_LTBBaseUC(FR_LTBBase model, LoadCombination LoadCombination)
        {
            InitializeComponent();

            Title.Text = model.Description;
            // Only LTB-prone members get equations, and the return at the end of this block skips
            // the fallback.
            if (model.IsProneToLTB)
            {
                // The design moment is formatted with the bending-moment converter and followed by
                // the shared location string for this combination.
                LocationTextBlock.Text = "M_{Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.MyEd) + ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);

                string mb_FiThetaRdEquation = model.Eq_LTBResistance.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
                MRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(mb_FiThetaRdEquation);
                MRdImage.ToolTip = new BelveZa.Steel.DesktopUI.Library.Equations.ToolTip.IEq_LTBResistanceToolTip(model.Eq_LTBResistance);
                string utilizationEquation = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
                UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(utilizationEquation);
                // The tooltip reads Efid and Rfid from the utilization equation and labels them as
                // M_Ed and M_b,fi,θ,Rd.
                UtilizationImage.ToolTip = new BelveZa.Steel.DesktopUI.Library.Equations.ToolTip.SimpleToolTip(model.Eq4_1_Utilization.EquationNo, "M_{Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_1_Utilization.Efid) + "\nM_{b,fi,θ,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_1_Utilization.Rfid));


                // α_LT,fi comes from Eq4_14_Alpha and is rounded to two places, so 0.6543 shows as
                // "0.65".
                string chiEquationFi = @"\alpha_{LT,fi} = " + Math.Round(model.Eq4_14_Alpha.alpha, 2).ToString();
                AlfaImage.Source = CalculationDetailsHelper.GetEquationAsImage(chiEquationFi);
                string mcREquation = "M_{cr} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Mcr);
                McrImage.Source = CalculationDetailsHelper.GetEquationAsImage(mcREquation);


                string chiEquation = @"\chi_{LT,fi} = " + Math.Round(model.Eq4_12_ChiLT.chiLt_fi, 2).ToString();
                XImage.Source = CalculationDetailsHelper.GetEquationAsImage(chiEquation);
                return;
            }
            // The message is formatted with the same bending-moment converter, and the equation
            // grid is hidden.
            LocationTextBlock.Text = model.GetMessage(_unitService.BendingMomentConverter);
            Grid.Visibility = System.Windows.Visibility.Collapsed;

        }
    }
}

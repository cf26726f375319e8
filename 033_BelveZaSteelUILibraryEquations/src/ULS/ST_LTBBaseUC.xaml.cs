/*
 * Shows a lateral-torsional buckling check when the model reports that the member is prone to it.
 * It renders the utilization equation (Eq6_54) and the resistance equation (Eq6_55) as images with
 * tooltips, plus standalone M_cr and χ_LT images. If the member is not prone, it shows the model's
 * message and collapses the grid.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.UI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Library.Services;
using GarveZa.Library.Units;
using System;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations.ULS
{
    /// <summary>
    /// Interaction logic for ST_LTBBaseUC.xaml
    /// </summary>
    public partial class ST_LTBBaseUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;
        public ST_LTBBaseUC(ST_LTBBase model, LoadCombination LoadCombination)
        {
            InitializeComponent();
            Title.Text = model.Description;

            // If this is false, no Section6_3_2 value is read. Only the description and message
            // are used.
            if(model.IsProneToLTB)
            {
                // Only the major-axis moment M_y,Ed is shown here, labelled M_Ed.
                LocationTextBlock.Text = "M_{Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_2.BeamSection.SectionalForce.MyEd) + ", " +
                                         EquationDetailsHelpers.GetLocationString(model, LoadCombination);
                string equation;

                equation = model.Section6_3_2.Eq6_54.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
                UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(equation);

                // The tooltip is created with a null equation number and lists M_Ed and M_b,Rd,
                // the two terms of the utilization ratio.
                UtilizationImage.ToolTip =
                    new SimpleToolTip(null, "M_{Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_2.BeamSection.SectionalForce.MyEd) +
                                            "\nM_{b,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_2.Eq6_54.MbRd));

                // Unlike the utilization equation, Eq6_55 yields a moment, so its result is
                // formatted by the bending moment converter.
                equation = model.Section6_3_2.Eq6_55.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
                MRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(equation);

                // χ_LT is rounded to two places with Math.Round, which drops trailing zeros, while
                // γ_M1 uses "N3" for a fixed three decimals.
                MRdImage.ToolTip = new SimpleToolTip(model.Section6_3_2.Eq6_55.EquationNo, "χ_{LT} = " + Math.Round(model.Section6_3_2.Eq6_55.ChiLT, 2).ToString() +
                                                                                   "\nW_{y} = " + _unitService.SectionModulusConverter.GetDisplayString(model.Section6_3_2.Eq6_55.Wy) +
                                                                                   "\nf_{y} = " + _unitService.StressConverter.GetDisplayString(model.Section6_3_2.Eq6_55.Fy) +
                                                                                   "\nϒ_{M1} = " + model.Section6_3_2.Eq6_55.GammaM1.ToString("N3"));


                // M_cr is shown through the moment converter as a plain LaTeX line, not as a full
                // equation.
                var equation21 = @"M_{cr} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_2.Mcr);
                McrImage.Source = CalculationDetailsHelper.GetEquationAsImage(equation21);
                // This χ_LT is read from Section_ChiLT, not from Eq6_55, and is rounded to two
                // places, so 0.704 shows as "0.7".
                var equationXlt = @"\chi_{LT} = " + Math.Round(model.Section6_3_2.Section_ChiLT.ChiLT, 2).ToString();
                XImage.Source = CalculationDetailsHelper.GetEquationAsImage(equationXlt);
            }
            else
            {
                // The message receives the bending moment converter so any moments it contains use
                // the display unit.
                LocationTextBlock.Text = model.GetMessage(_unitService.BendingMomentConverter);
                Grid.Visibility = Visibility.Collapsed;
            }
        }
        
    }
}

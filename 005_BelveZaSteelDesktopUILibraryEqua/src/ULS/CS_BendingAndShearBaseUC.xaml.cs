/*
 * Shows the bending and shear check, with the equations chosen by the runtime type of
 * model.BendingAndShearCalculator. Two dispatches over the same object run in sequence. An if/else
 * chain of as-casts fills the utilization image and tooltip. A type switch then fills the reduced
 * moment resistance image and the ρ image. Only Section6_2_8, Section6_2_8_5 and
 * Section6_2_8_ReducedfyOnShearAreaClass1OrClass2 are handled. Any other type, or null, reaches
 * the switch default and throws, so construction fails even though the else branch already set a
 * utilization image.
 */
using System;
using System.Windows.Controls;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.UIAddons;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndShear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Library.Models;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ULS
{
    public partial class CS_BendingAndShearBaseUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;

        public CS_BendingAndShearBaseUC(CS_BendingAndShearBase model, LoadCombination LoadCombination)
        {
            InitializeComponent();
            Title.Text = model.Description;
            // Only strong-axis values are listed: M_Ed is MyEd and V_Ed is VzEd.
            LocationTextBlock.Text = $"M_{{Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd)}, " +
                $"V_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.VzEd )}, " +
                $"{EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";

            // Each as-cast yields null when the calculator is not of that type; the chain below
            // tests Section6_2_8 first, so an object matching several of these types takes that
            // branch.
            var ReducedfyCalculator = model.BendingAndShearCalculator as Section6_2_8;
            var ClassesCalculator = model.BendingAndShearCalculator as Section6_2_8_ReducedfyOnShearAreaClass1OrClass2;
            var GeneralCalculator = model.BendingAndShearCalculator as Section6_2_8_5;
            if (ReducedfyCalculator != null)
            {
                string UtilizationString = ReducedfyCalculator.BendingMomentCalculatorReducedFy.Eq6_12.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
                UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(UtilizationString);

                UtilizationImage.ToolTip = new SimpleToolTip(
                    ReducedfyCalculator.BendingMomentCalculatorReducedFy.Eq6_12.EquationNo,
                    "M_{Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(ReducedfyCalculator.BendingMomentCalculatorReducedFy.Eq6_12.MEd) + "\n" +
                    "M_{c,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(ReducedfyCalculator.BendingMomentCalculatorReducedFy.Eq6_12.McRd)
                    );
            }
            else if (ClassesCalculator != null)
            {
                string UtilizationString = ClassesCalculator.Eq_BendingShearMomentUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
                UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(UtilizationString);

                // No equation number is passed for this calculator, so the tooltip shows only the
                // two moment values.
                UtilizationImage.ToolTip = new SimpleToolTip(
                    null,
                    "M_{Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(ClassesCalculator.Eq_BendingShearMomentUtilization.MEd) + "\n" +
                    "M_{V,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(ClassesCalculator.Eq_BendingShearMomentUtilization.MvRd)
                    );
            }
            else if (GeneralCalculator != null)
            {
                string UtilizationString = GeneralCalculator.Eq6_12.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
                UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(UtilizationString);

                UtilizationImage.ToolTip = new SimpleToolTip(
                    GeneralCalculator.Eq6_12.EquationNo,
                    "M_{Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(GeneralCalculator.Eq6_12.MEd) + "\n" +
                    "M_{c,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(GeneralCalculator.Eq6_12.McRd)
                    );
            }
            else
            {
                // Reached for a null or unrecognised calculator; the switch below still throws for
                // the same object.
                string UtilizationString = model.GetUtilizationLatexStringWithResults(_unitService.UtilizationConverter);
                UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(UtilizationString);
            }

            string MRdStr;
            string FY;

            // The switch tests Section6_2_8_5 before Section6_2_8, the opposite order to the if
            // chain, so each dispatch picks the first type that matches in its own order.
            switch (model.BendingAndShearCalculator)
            {
                case Section6_2_8_5 calc:
                    MRdStr = calc.Eq6_30.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
                    // ρ is shown with three decimals ("N3"), e.g. 0.12345 becomes "0.123" in an
                    // English culture.
                    FY = "\\rho = " + calc.Eq_Rho.rho.ToString("N3");
                    MRdImage.ToolTip = new Eq6_30_MyVRdToolTip(calc.Eq6_30);
                    break;

                case Section6_2_8 calc:
                    // The formula text is fixed; only McRd of the reduced-fy calculator is
                    // converted and appended.
                    MRdStr = "M_{Rd,red} = M_{Rd}\\cdot (1-\\rho) = " + _unitService.BendingMomentConverter.GetDisplayString(calc.BendingMomentCalculatorReducedFy.McRd);
                    FY = "\\rho = " + calc.Eq_Rho.rho.ToString("N3");
                    // The image text uses Eq_Rho.rho, while this tooltip uses calc.rho, a separate
                    // member, as plain text instead of a tooltip object.
                    MRdImage.ToolTip = "ρ = " + calc.rho.ToString("N3");
                    break;

                case Section6_2_8_ReducedfyOnShearAreaClass1OrClass2 calc:
                    MRdStr = calc.Eq_MvRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
                    FY = "\\rho = " + calc.Eq_Rho.rho.ToString("N3");
                    MRdImage.ToolTip = new Eq_MvRd_ToolTip(calc.Eq_MvRd);
                    break;

                default:
                    throw new Exception("Unknown Type");
            }

            // Both strings are surely assigned here, because every case sets them and the default
            // throws.
            MRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(MRdStr);
            PImage.Source = CalculationDetailsHelper.GetEquationAsImage(FY);
        }
    }
}

/*
 * Renders the lateral-torsional buckling check for one member and load combination. When the model
 * reports the member as prone to buckling, the constructor turns LaTeX strings into images for the
 * utilization, the buckling resistance, the critical moment and the reduction factor, and attaches
 * tooltips with their inputs to the first two. Otherwise it shows the model's own message and
 * collapses the grid.
 */
using System;
using System.Windows.Controls;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.LateralTorsionalBuckling;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ULS
{
    /// <summary>
    /// Interaction logic for ST_LTBBaseUC.xaml
    /// </summary>
    public partial class ST_LTBBaseUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;

        public ST_LTBBaseUC(ST_LTBBase model, BelveZa.Library.Models.LoadCombination LoadCombination)
        {
            this.InitializeComponent();
            Title.Text = model.Description;

            // Only this branch reads Section6_3_2, so for a model that is not prone this
            // constructor never touches those results.
            if (model.IsProneToLTB)
            {
                LocationTextBlock.Text = $"M_{{Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_2.BeamSection.SectionalForce.MyEd)}, {EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";

                string GetMyEdAndMyRdEquationString = model.Section6_3_2.Eq6_54.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
                UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(GetMyEdAndMyRdEquationString);
                // A null header leaves this tooltip with only the two moment lines, M_Ed and
                // M_b,Rd, both formatted in bending-moment units.
                UtilizationImage.ToolTip = new SimpleToolTip(null, $"M_{{Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_2.BeamSection.SectionalForce.MyEd)}" +
                    $"\nM_{{b,Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_2.Eq6_54.MbRd)}");

                string GetMyRdEquationString = model.Section6_3_2.Eq6_55.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
                MRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(GetMyRdEquationString);
                // Math.Round returns a number whose text drops trailing zeros and rounds halves to
                // even, so 0.8 shows as 0.8 and 0.125 as 0.12, unlike the N formats used in the
                // other tooltips.
                MRdImage.ToolTip = new SimpleToolTip(model.Section6_3_2.Eq6_55.EquationNo, $"χ_{{LT}} = {Math.Round(model.Section6_3_2.Eq6_55.ChiLT, 2)}" +
                    $"\nW_{{y}} = {_unitService.SectionModulusConverter.GetDisplayString(model.Section6_3_2.Eq6_55.Wy)}" +
                    $"\nf_{{y}} = {_unitService.StressConverter.GetDisplayString(model.Section6_3_2.Eq6_55.Fy)}" +
                    $"\nϒ_{{M1}} = {model.Section6_3_2.Eq6_55.GammaM1.ToString("N3")}");

                string GetMcrEquationString = $"M_{{cr}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_2.Mcr)}";
                McrImage.Source = CalculationDetailsHelper.GetEquationAsImage(GetMcrEquationString);

                // The doubled backslash yields \chi. The string is written as LaTeX because it
                // goes to GetEquationAsImage, whereas tooltip text uses the χ character.
                string GetXequationString = $"\\chi_{{LT}} = {Math.Round(model.Section6_3_2.Section_ChiLT.ChiLT, 2)}";
                XImage.Source = CalculationDetailsHelper.GetEquationAsImage(GetXequationString);
            }
            else
            {
                LocationTextBlock.Text = model.GetMessage(_unitService.BendingMomentConverter);
                Grid.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
    }
}

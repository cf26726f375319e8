/*
 * Shows the torsion check for one member and load combination. It builds a location line with the
 * design torque, an image of the utilization equation and an image of the torsional resistance,
 * and gives each image a tooltip with its values.
 */
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Torsion;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ULS
{
    /// <summary>
    /// Interaction logic for TorsionUC.xaml
    /// </summary>
    public partial class TorsionUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;

        public TorsionUC(CS1040_Torsion model, BelveZa.Library.Models.LoadCombination LoadCombination)
        {

            this.InitializeComponent();

            Title.Text = model.Description;
            // The torque values MxEd and TRd go through the bending-moment converter, so they
            // display in the same units as moments.
            LocationTextBlock.Text = $"T_{{Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_7.BeamSection.SectionalForce.MxEd)}, {EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";

            // Torsion
            string LatexFormatForUti = model.Section6_2_7.Eq6_23.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(LatexFormatForUti);

            string LatexFormatForTEdAndTRd = model.Section6_2_7.Eq_TRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
            TRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(LatexFormatForTEdAndTRd);
            // Unlike the other images, the resistance tooltip comes from a GetToolTip call that
            // receives the whole unit service instead of a single converter.
            TRdImage.ToolTip = model.Section6_2_7.Eq_TRd.GetToolTip(_unitService);
            UtilizationImage.ToolTip = new SimpleToolTip(null, $"T_{{Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_7.BeamSection.SectionalForce.MxEd)}" +
                $"\nT_{{Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_7.Eq6_23.TRd)}");
        }


    }
}

/*
 * Shows the plain bending moment check: a location line with M_Ed, the utilization from Eq6_12 and
 * the resistance M_c,Rd from Eq_McRd, all taken from model.Section6_2_5. Both equations are
 * rendered as images with tooltips.
 */
using System.Windows.Controls;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingMoment;
using BelveZa.Library.Models;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ULS
{
    public partial class CS_BendingMomentBaseUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;

        public CS_BendingMomentBaseUC(CS_BendingMomentBase model, LoadCombination LoadCombination)
        {
            InitializeComponent();
            Title.Text = model.Description;
            // M_Ed here and in the tooltip comes from model.MEd, while M_c,Rd in the tooltip comes
            // from the Eq6_12 object.
            LocationTextBlock.Text = $"M_{{Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.MEd)}, " +
                $"{EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";

            string UtilizationString = model.Section6_2_5.Eq6_12.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(UtilizationString);

            string MRdString = model.Section6_2_5.Eq_McRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
            MRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(MRdString);
            // The resistance image gets a dedicated tooltip built from the same Eq_McRd object
            // whose string is rendered above.
            MRdImage.ToolTip = new IEq_McRdToolTip(model.Section6_2_5.Eq_McRd);

            UtilizationImage.ToolTip = new SimpleToolTip(
                model.Section6_2_5.Eq6_12.EquationNo,
                "M_{Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.MEd) + "\n" +
                "M_{c,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_5.Eq6_12.McRd)
                );
        }
    }
}

/*
 * Shows the fire-design bending moment check: title, a location line with M_Ed, the utilization
 * equation, the moment resistance equation and, beneath it, the M_c,Rd equation that resistance is
 * built on. Which M_c,Rd equation appears is chosen from the runtime type of the moment
 * resistance, and each image gets a tooltip with its inputs.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingMoment;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.MomentResistance;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.UI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Library.Services;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations.Fire;

public partial class FR_BendingMomentBaseUC : UserControl
{
    private readonly UnitService _unitService = UnitService.Default;
    public FR_BendingMomentBaseUC(FR_BendingMomentBase model, LoadCombination LoadCombination)
    {
        InitializeComponent();
        Title.Text = model.Description;
        LocationTextBlock.Text = "M_{Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.MEd) +
            ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);

        string equation4_1 = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
        UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(equation4_1);

        string equationMRd = model.Eq_MomentResistance.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
        MRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(equationMRd);

        string equationBaseMRd = "";
        // Pattern matching picks the nested M_c,Rd equation: Eq4_17 gives Eq6_14, its class 4
        // variant Eq6_15, and Eq4_8 gives Eq6_13; any other type leaves the string at its initial
        // value and BaseImage without a tooltip.
        switch (model.Eq_MomentResistance)
        {
            case Eq4_17_MomentResistance eq417:
                equationBaseMRd = eq417.Eq6_14_McRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
                BaseImage.ToolTip = new IEq_McRdToolTip(eq417.Eq6_14_McRd);
                break;
            case Eq4_17_MomentResistance_Class4 eq4171:
                equationBaseMRd = eq4171.Eq6_15_McRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
                BaseImage.ToolTip = new IEq_McRdToolTip(eq4171.Eq6_15_McRd);
                break;
            case Eq4_8_MomentResistance eq48:
                equationBaseMRd = eq48.Eq6_13_McRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
                BaseImage.ToolTip = new IEq_McRdToolTip(eq48.Eq6_13_McRd);
                break;
        }
        BaseImage.Source = CalculationDetailsHelper.GetEquationAsImage(equationBaseMRd);
        // The moment resistance tooltip receives the whole resistance object, whatever its
        // concrete type.
        MRdImage.ToolTip = new IEq_MomentResistanceToolTip(model.Eq_MomentResistance);

        // Utilization tooltip labels Efid as M_Ed and Rfid as the fire moment resistance
        // M_{fi,θ,Rd}, both through the bending moment converter.
        UtilizationImage.ToolTip = new SimpleToolTip(model.Eq4_1_Utilization.EquationNo, "M_{Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_1_Utilization.Efid) +
            "\nM_{fi,θ,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_1_Utilization.Rfid));

    }

}

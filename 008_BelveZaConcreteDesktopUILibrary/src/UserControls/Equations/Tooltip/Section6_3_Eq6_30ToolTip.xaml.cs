/*
 * Fills a tooltip with the inputs of the torsion stirrup equation, all read from the nested Eq6_30
 * model once in the constructor. Stress, area and thickness are converted to the current units. ν,
 * α_cw and cot(θ) are shown as rounded numbers.
 */
using System.Windows.Controls;
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Tooltip;

public partial class Section6_3_Eq6_30ToolTip
{
    public Section6_3_Eq6_30ToolTip(BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion.Section6_3_TorsionStirrups model)
    {
        InitializeComponent();
        HeaderTextBlock.Text = model.Eq6_30.EquationNo;
        NuTextBlock.SubscriptText = "ν = " + model.Eq6_30.nu.ToString("N3");
        // The right-hand block shows the Eq6_6N equation text that ν comes from.
        NuRightTextBlock.SubscriptText = model.Eq6_30.Eq6_6N.Equation;
        AlphacwTextBlock.SubscriptText = "α_{cw} = " + model.Eq6_30.Alpha_cw.ToString("N2");
        FcdTextBlock.SubscriptText = "f_{cd} = " + StressConverter.GetDisplayString(model.Eq6_30.fcd, showUnits: true);
        AkTextBlock.SubscriptText = "A_{k} = " + AreaConverter.GetDisplayString(model.Eq6_30.Ak, showUnits: true);
        TefTextBlock.SubscriptText = "t_{ef},_{I} = " + GeometryConverter.GetDisplayString(model.Eq6_30.tef_i, showUnits: true);
        CotThetaTextBlock.SubscriptText = "cot(θ) = " + model.Eq6_30.CotTheta.ToString("N2");
        // The equation number of Eq3_15, where fcd comes from, sits next to the fcd value.
        FcdRightTextBlock.SubscriptText = model.Eq6_30.Eq3_15.EquationNo;
    }
}

/*
 * Builds a tooltip listing the inputs of the maximum shear resistance equation, set once in the
 * constructor. Lengths and stress go through the unit converters. Factors are printed as rounded
 * numbers.
 */
using System.Windows.Controls;
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Tooltip;

public partial class Section6_2_3_eq_6_9ToolTip
{
    public Section6_2_3_eq_6_9ToolTip(BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Eq6_9_VRdMax model)
    {
        InitializeComponent();
        HeaderTextBlock.Text = model.EquationNo;
        AlphacwTextBlock.SubscriptText = "α_{cw} = " + model.Alpha_cw.ToString("N2");
        bwTextBlock.SubscriptText =
            "b_{w} = " + GeometryConverter.GetDisplayString(model.bw, showUnits: true);
        zTextBlock.SubscriptText = "z = " + GeometryConverter.GetDisplayString(model.z, showUnits: true);
        nu1TextBlock.SubscriptText = "ν_{1} = " + model.nu1.ToString("N3");
        // The right-hand blocks show where ν1 and fcd come from: the nested Eq6_6N equation text
        // and the Eq3_15 equation number.
        nu1RightTextBlock.SubscriptText = model.Eq6_6N.Equation;
        fcdTextBlock.SubscriptText = "f_{cd} = " + StressConverter.GetDisplayString(model.fcd, showUnits: true);
        fcdRightTextBlock.SubscriptText = model.Eq3_15.EquationNo;
        CotThetaTextBlock.SubscriptText = "cot(θ) = " + model.CotTheta.ToString("N2");
    }
}

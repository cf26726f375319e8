/*
 * Shows the inputs of the shear reinforcement equation in a tooltip, set once in the constructor.
 * Area, lengths and stress pass through the matching unit service converters to get unit labels.
 */
using System.Windows.Controls;
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Tooltip;

public partial class Section6_2_3_eq_6_8ToolTip
{
    public Section6_2_3_eq_6_8ToolTip(BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Eq6_8_VRds model)
    {
        InitializeComponent();
        HeaderTextBlock.Text = model.EquationNo;
        AswTextBlock.SubscriptText =
            "A_{sw} = " + AreaConverter.GetDisplayString(model.Asw, showUnits: true);
        sTextBlock.SubscriptText = "s = " + GeometryConverter.GetDisplayString(model.s, showUnits: true);
        zTextBlock.SubscriptText = "z = " + GeometryConverter.GetDisplayString(model.z, showUnits: true);
        fywdTextBlock.SubscriptText =
            "f_{ywd} = " + StressConverter.GetDisplayString(model.fywd, showUnits: true);
        // Two decimals only, so a cot(θ) of 2.5 reads "2.50".
        CotThetaTextBlock.SubscriptText = "cot(θ) = " + model.CotTheta.ToString("N2");
    }
}

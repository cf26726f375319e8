/*
 * Fills a tooltip with the equation number and inputs of the minimum shear resistance model, all
 * set once in the constructor. Stresses and lengths are shown in the current units through the
 * unit service converters. Factors are rounded to three decimals.
 */
using System.Windows.Controls;
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Tooltip;

public partial class Section6_2_2_eq_2bToolTip : UserControl
{
    public Section6_2_2_eq_2bToolTip(BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Eq6_2b_VRdcMin model)
    {
        InitializeComponent();
        HeaderTextBlock.Text = model.EquationNo;
        vminTextBlock.SubscriptText =
            "V_{min} = " + StressConverter.GetDisplayString(model.Vmin, showUnits: true);

        // The right-hand block shows the equation text of the nested Eq6_3N model rather than a
        // number, so that model must not be null.
        vminRightTextBlock.Text = model.Eq6_3N.Equation;
        kTextBlock.Text = "k = " + model.k.ToString("N3");
        k1TextBlock.SubscriptText = "k_{1} = " + model.k1.ToString("N3");
        SigmacpTextBlock.SubscriptText =
            "σ_{cp} = " + StressConverter.GetDisplayString(model.Sigma_cp, showUnits: true);
        bwTextBlock.SubscriptText =
            "b_{w} = " + GeometryConverter.GetDisplayString(model.bw, showUnits: true);
        dTextBlock.Text = "d = " + GeometryConverter.GetDisplayString(model.d, showUnits: true);
    }
}

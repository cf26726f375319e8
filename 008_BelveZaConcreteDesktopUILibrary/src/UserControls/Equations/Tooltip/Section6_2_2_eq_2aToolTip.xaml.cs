/*
 * Fills a WPF tooltip with the equation number and every input of the concrete shear model passed
 * in. All work happens once in the constructor: plain factors become fixed-decimal text, while
 * stress and length values go through the unit service's converters so they show in the current
 * units with labels.
 */
using System.Windows.Controls;
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Tooltip;

public partial class Section6_2_2_eq_2aToolTip : UserControl
{
    public Section6_2_2_eq_2aToolTip(BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Eq6_2a_VRdc model)
    {
        // InitializeComponent builds the named text blocks from the XAML, so it must run before
        // any of them is assigned.
        InitializeComponent();
        HeaderTextBlock.Text = model.EquationNo;
        // "N3" rounds to three decimals with group separators, so a value of 0.12 shows as
        // "0.120".
        CRdcTextBlock.SubscriptText = "C_{Rd},_{c} = " + model.CRd_c.ToString("N3");
        kTextBlock.Text = "k = " + model.k.ToString("N3");
        rho1TextBlock.SubscriptText = "ρ_{l} = " + model.Rho_l.ToString("N4");
        fckTextBlock.SubscriptText =
            "f_{ck} = " + StressConverter.GetDisplayString(model.fck, showUnits: true);
        k1TextBlock.SubscriptText = "k_{1} = " + model.k1.ToString("N3");
        SigmacpTextBlock.SubscriptText =
            "σ_{cp} = " + StressConverter.GetDisplayString(model.Sigma_cp, showUnits: true);
        bwTextBlock.SubscriptText =
            "b_{w} = " + GeometryConverter.GetDisplayString(model.bw, showUnits: true);
        dTextBlock.Text = "d = " + GeometryConverter.GetDisplayString(model.d, showUnits: true);
    }
}

/*
 * Fills the tooltip that explains a cracked section's crack width. It shows a header naming Eq7_8,
 * the strain difference from Eq7_9 with its inputs, the maximum crack spacing from Eq7_11 with its
 * coefficients and their descriptions, and the spacing from Eq7_14 with h and x. Each line pairs a
 * left block holding a symbol and value with a right block holding an equation number or
 * description. Stresses and lengths go through the unit converters, and plain coefficients use
 * fixed .NET numeric formats.
 */
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_3_CrackControl;
using System.Windows.Controls;


namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Tooltip.SLSTooltip;

/// <summary>
/// Interaction logic for Section7_3_4CrackedToolTip.xaml
/// </summary>
public partial class Section7_3_4CrackedToolTip : UserControl
{
    public Section7_3_4CrackedToolTip(Section7_3_4 model)
    {
        InitializeComponent();

        HeaderTextBlock.Text = model.Description +" - "+ model.Eq7_8.EquationNo;
        // "n5" is the .NET number format with group separators and five decimals; the coefficients
        // below use "n2" or "n3".
        EpsilonsmLeftTextBlock.SubscriptText = "ε_{sm} - ε_{cm} = " + model.Eq7_9.DeltaEpsilon.ToString("n5");
        EpsilonsmRightTextBlock.Text = model.Eq7_9.EquationNo;

        SigmaSLeftTextBlock.SubscriptText = " • σ_{s} = " + StressConverter.GetDisplayString(model.SigmaS);
        ktLeftTextBlock.SubscriptText = " • k_{t} = " + model.Eq7_9.kt.ToString("n2");
        fctLeftTextBlock.SubscriptText = " • f_{ct,eff} = " + StressConverter.GetDisplayString(model.Eq7_9.fct_eff);
        AlphaELeftTextBlock.SubscriptText = " • α_{e} = " + model.Eq7_9.Alpha_e.ToString("n2");
        RhoPLeftTextBlock.SubscriptText = " • ρ_{p,eff} = " + model.Eq7_9.Rho_pEff.ToString("n3");

        // Eq7_10's number labels the ρ_{p,eff} line, and the E_s line that follows gets no
        // right-hand label.
        RhoPRightTextBlock.Text = model.Eq7_10.EquationNo;
        EsLeftTextBlock.SubscriptText = " • E_{s} = " + StressConverter.GetDisplayString(model.Es);

        SrMaxLeftTextBlock.SubscriptText = "S_{r,max} = " + GeometryConverter.GetDisplayString(model.Eq7_11.S_rmax);
        SrMaxRightTextBlock.Text = model.Eq7_11.EquationNo;
        cLeftTextBlock.SubscriptText = " • c = " + GeometryConverter.GetDisplayString(model.Eq7_11.c); 
        k1LeftTextBlock.SubscriptText = " • k_{1} = " + model.Eq7_11.k1.ToString("n2");
        k1RightTextBlock.Text = model.Eq7_11.k1Description;
        k2LeftTextBlock.SubscriptText = " • k_{2} = " + model.Eq7_11.k2.ToString("n2");
        k2RightTextBlock.Text = model.Eq7_11.k2Description;
        k3LeftTextBlock.SubscriptText = " • k_{3} = " + model.Eq7_11.k3.ToString("n2");
        k3RightTextBlock.Text = model.Eq7_11.k3Description;
        k4LeftTextBlock.SubscriptText = " • k_{4} = " + model.Eq7_11.k4.ToString("n3");
        k4RightTextBlock.Text = model.Eq7_11.k4Description;
        // The diameter shown is Eq7_11's øeq, but its label is Eq7_12's number. The second
        // ρ_{p,eff} line reads Eq7_11's own value and is labelled with Eq7_10.
        øLeftTextBlock.SubscriptText = " • ø = " + GeometryConverter.GetDisplayString(model.Eq7_11.øeq);
        øRightTextBlock.Text = model.Eq7_12.EquationNo;
        RhoP2LeftTextBlock.SubscriptText = " • ρ_{p,eff} = " + model.Eq7_11.Rho_pEff.ToString("n3");
        RhoP2RightTextBlock.Text = model.Eq7_10.EquationNo;
        SrMax714LeftTextBlock.SubscriptText = "S_{r,max} = " + GeometryConverter.GetDisplayString(model.Eq7_14.S_rmax);
        SrMax714RightTextBlock.Text = model.Eq7_14.EquationNo;
        hLeftTextBlock.SubscriptText = " • h = " + GeometryConverter.GetDisplayString(model.Eq7_14.h);
        xLeftTextBlock.SubscriptText = " • x = " + GeometryConverter.GetDisplayString(model.Eq7_14.x);

    }
}

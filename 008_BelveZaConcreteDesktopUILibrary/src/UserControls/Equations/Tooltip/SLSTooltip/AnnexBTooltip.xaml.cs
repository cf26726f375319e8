/*
 * Fills a tooltip with the Annex B creep results of an AnnexB model: a header built from EqB_1's
 * description and equation number, then five rows that each pair a value formatted to two decimals
 * with the number of the equation it comes from.
 */
using BelveZa.Concrete.Library.EN1992_1_1.AnnexB_CreepAndShrinkage;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Tooltip.SLSTooltip
{
    /// <summary>
    /// Interaction logic for AnnexBTooltip.xaml
    /// </summary>
    public partial class AnnexBTooltip : UserControl
    {
        public AnnexBTooltip(AnnexB model)
        {
            // Must run before the assignments below, because the named XAML elements do not exist
            // until it has built them.
            InitializeComponent();

            HeaderTextBlock.Text = model.EqB_1.Description + " - " + model.EqB_1.EquationNo;

            Phi0LeftTextBlock.SubscriptText = "ϕ_{0} = " + model.EqB_2.phi_0.ToString("n2");
            Phi0RightTextBlock.Text = model.EqB_2.EquationNo;

            // Rows with a leading bullet are set off under the ϕ_{0} row; "n2" rounds to two
            // decimals, so 1.2345 shows as 1.23.
            PhiRHLeftTextBlock.SubscriptText = " • ϕ_{Rh} = " + model.EqB_3Ab.Phi_RH.ToString("n2");
            PhiRHRightTextBlock.Text = model.EqB_3Ab.EquationNo;

            BetafcmLeftTextBlock.SubscriptText = " • β(f_{cm}) = " + model.EqB_4.Beta_fcm.ToString("n2");
            BetafcmRightTextBlock.Text = model.EqB_4.EquationNo;

            Betat0LeftTextBlock.SubscriptText = " • β(t_{0}) = " + model.EqB_5.Beta_t0.ToString("n2");
            Betat0RightTextBlock.Text = model.EqB_5.EquationNo;

            BetactLeftTextBlock.SubscriptText = "β_{c}(∞,t_{0}) = " + model.EqB_7.Beta_c_t_t0.ToString("n2");
            BetactRightTextBlock.Text = model.EqB_7.EquationNo;
        }
    }
}

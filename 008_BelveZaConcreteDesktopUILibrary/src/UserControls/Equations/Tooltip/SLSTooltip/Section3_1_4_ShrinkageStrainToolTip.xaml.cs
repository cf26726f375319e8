/*
 * Fills a tooltip with a shrinkage breakdown from a Section3_1_4_ShrinkageStrain model: ε_{cd}(t)
 * with bullet rows for β_{ds}, K_{h} and ε_{cd0}, then ε_{ca}(t) with bullet rows for β_{as} and
 * ε_{ca}(∞). Each row shows a formatted value on the left and its equation or table number on the
 * right.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Tooltip.SLSTooltip
{
    /// <summary>
    /// Interaction logic for Section3_1_4_ShrinkageStrainToolTip.xaml
    /// </summary>
    public partial class Section3_1_4_ShrinkageStrainToolTip : UserControl
    {
        public Section3_1_4_ShrinkageStrainToolTip(Section3_1_4_ShrinkageStrain model)
        {
            InitializeComponent();

            // Strains use "N4" and factors use "n2", so a strain of 0.00031 shows as 0.0003 while
            // a factor of 0.8765 shows as 0.88.
            EpsilonCdtLeftTextBlock.SubscriptText = "ε_{cd}(t) = " + model.Eq3_9_Epsilon_cd.Epsilon_cd_t.ToString("N4");
            EpsilonCdtRightTextBlock.Text = model.Eq3_9_Epsilon_cd.EquationNo;

            BetadsLeftTextBlock.SubscriptText = " • β_{ds}(t,t_{s}) = " + model.Eq3_10_Beta_ds_t_ts.Beta_ds_t_ts.ToString("n2");
            BetadsRightTextBlock.Text = model.Eq3_10_Beta_ds_t_ts.EquationNo;

            // The value is read from model.kh, but the reference comes from Table3_3_Kh, whose
            // TableNo fills the right side in place of an equation number.
            KhLeftTextBlock.SubscriptText = " • K_{h} = " + model.kh.ToString("n2");
            KhRightTextBlock.Text = model.Table3_3_Kh.TableNo;

            EpsilonCdLeftTextBlock.SubscriptText = " • ε_{cd0} = " + model.EqB_11_Epsilon_cd0.Epsilon_cd0.ToString("N4");
            EpsilonCdRightTextBlock.Text = model.EqB_11_Epsilon_cd0.EquationNo;

            EpsilonCaLeftTextBlock.SubscriptText = "ε_{ca}(t) = " + model.Eq3_11_Epsilon_ca.Epsilon_ca_t.ToString("N4");
            EpsilonCaRightTextBlock.Text = model.Eq3_11_Epsilon_ca.EquationNo;

            BetaAsLeftTextBlock.SubscriptText = " • β_{as}(t) = " + model.Eq3_13_Beta_as_t.Beta_as_t.ToString("n2");
            BetaAsRightTextBlock.Text = model.Eq3_13_Beta_as_t.EquationNo;

            EpsilonCaInfLeftTextBlock.SubscriptText = " • ε_{ca}(∞) = " + model.Eq3_12_Epsilon_Ca_Inf.Epsilon_ca_inf.ToString("N4");
            EpsilonCaInfRightTextBlock.Text = model.Eq3_12_Epsilon_Ca_Inf.EquationNo;
        }
    }
}

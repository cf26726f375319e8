/*
 * Fills a tooltip with the inputs of the Eq_TRd torsion result of a Section6_3_TorsionStirrups
 * model. Areas, stress and spacing pass through the UnitService converters, so they appear in
 * those converters' display units.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Tooltip
{
    /// <summary>
    /// Interaction logic for Section6_3_Eq_TRdToolTip.xaml
    /// </summary>
    public partial class Section6_3_Eq_TRdToolTip : UserControl
    {
        public Section6_3_Eq_TRdToolTip(Section6_3_TorsionStirrups model)
        {
            InitializeComponent();

            // Emptying and collapsing the header means it takes no space, so the tooltip starts
            // with the A_{sw} row.
            HeaderTextBlock.Text = "";
            HeaderTextBlock.Visibility = System.Windows.Visibility.Collapsed;

            AswTextBlock.SubscriptText = "A_{sw} = " + Services.UnitService.AreaConverter.GetDisplayString(model.Eq_TRd.Asw);

            FywdTextBlock.SubscriptText = "f_{ywd} = " + Services.UnitService.StressConverter.GetDisplayString(model.Eq_TRd.fywd);

            STextBlock.SubscriptText = "s = " + Services.UnitService.GeometryConverter.GetDisplayString(model.Eq_TRd.s);

            AkTextBlock.SubscriptText = "A_{k} = " + Services.UnitService.AreaConverter.GetDisplayString(model.Eq_TRd.Ak);

            // cot(θ) has no unit, so it is formatted straight to two decimals rather than through
            // a converter.
            CotThetaTextBlock.SubscriptText = "cot(θ) = " + model.Eq_TRd.CotTheta.ToString("N2");
        }
    }
}

/*
 * Provides two extension methods on the same stirrup torsion model, each returning a different
 * tooltip class, so one model feeds two separate tooltips. The methods share no state and can be
 * called in any order.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.UIAddon;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Tooltip;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension
{
    internal static class Section6_3_TorsionStirrupsExtension
    {
        internal static Section6_3_Eq_TRdToolTip GetToolTip_TRd_Text(this Section6_3_TorsionStirrups model)
        {
            return new Section6_3_Eq_TRdToolTip(model);
        }

        internal static Section6_3_Eq6_30ToolTip GetToolTip_30_Text(this Section6_3_TorsionStirrups model)
        {
            return new Section6_3_Eq6_30ToolTip(model);
        }


    }
}

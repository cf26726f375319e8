/*
 * Maps a longitudinal torsion model to its resistance tooltip object through a single extension
 * method, leaving all content building to that tooltip's constructor.
 */
using BelveZa.Concrete.DesktopUI.Library.UIAddon;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Tooltip;
using BelveZa.Concrete.Library.NationalAnnex.DKNA.Section6_2_Shear;
using BelveZa.Concrete.DesktopUI.Library.Services;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension
{
    internal static class Section6_3_TorsionLongitudinalExtension
    {
        internal static Section6_3_Eq6_28_TRdToolTip GetToolTipText(this Section6_3_TorsionLongitudinal model)
        {
            return new Section6_3_Eq6_28_TRdToolTip(model);
        }
    }
}

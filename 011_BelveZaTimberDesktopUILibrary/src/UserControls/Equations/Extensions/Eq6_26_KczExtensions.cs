/*
 * Formats k_c,z to three decimals for display; a null model gives an empty string instead of
 * throwing.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;

public static class Eq6_26_KczExtensions
{
	public static string GetKczText(this Eq6_26_Kcz model) {
		if(model is null)
		{
			return "";
		}
		return $"k_{{c,z}} = {model.kcz:N3}";}
}

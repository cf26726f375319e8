/*
 * Formats k_c,y to three decimals for display; a null model gives an empty string instead of
 * throwing.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;

public static class Eq6_25_KcyExtensions
{
	public static string GetKcyText(this Eq6_25_Kcy model) {
		if(model is null)
		{
			return "";
		}
		return $"k_{{c,y}} = {model.kcy:N3}";}
}

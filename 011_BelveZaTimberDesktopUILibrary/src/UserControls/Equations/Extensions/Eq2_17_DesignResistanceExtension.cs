/*
 * Builds the tooltip for a design-resistance equation model. It lists k_mod first, then any extra
 * factors chosen by runtime type tests on the model's subclass, then the characteristic strength
 * and ϒ_M. Lines are separated by \n, and braces are doubled so that subscripts such as k_{mod}
 * survive interpolation.
 */
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.Library.EN1995_1_1.Section2_4_3_DesignResistance;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;

internal static class Eq2_17_DesignResistanceExtension
{
	internal static Tooltips.SimpleToolTip GetToolTip(this Eq2_17_DesignResistance model, string characteristicStrengthDescription) {
		string infoText =      $"k_{{mod}} = {model.kMod:n2}\n";
		if (model is Eq2_17_DesignResistance_kh m1)
		{
			infoText +=$"k_{{h}} = {m1.kh:N2}\n";
		}
		if (model is Eq2_17_DesignResistance_kh_kl m2)
		{
			// For these two subclasses, k_h is listed only when it is at least 1; a value below 1
			// is left out of the tooltip.
			if(m2.kh >= 1) infoText += $"k_{{h}} = {m2.kh:N2}\n";
			infoText += $"k_{{l}} = {m2.kl:N2}\n";
		}
		if (model is Eq2_17_DesignResistance_kh_kmAlpha m3)
		{
			if (m3.kh >= 1) infoText += $"k_{{h}} = {m3.kh:N2}\n";

			infoText += $"k_{{m,α}} = {m3.km_alpha:N2}\n";
		}
		infoText +=$"{characteristicStrengthDescription} = {UnitService.StressConverter.GetDisplayString(model.Rk)}\n" +
			  $"ϒ_{{M}} = {model.GammaM:N2}";
		return new Tooltips.SimpleToolTip(model.Equation, infoText);
	}
}

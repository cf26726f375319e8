/*
 * Builds subscript text for a shear stress from V_Ed and the effective area A_ef. A non-empty
 * descriptor prefixes the force subscript, so "z" gives V_{z,Ed}, while "" gives V_{Ed}.
 */
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UIAddon;
using BelveZa.Timber.Library.StressCalculators;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;

internal static class Eq_TauDExtension
{
	internal static TextBlockWithSubscript GetToolTipText(this Eq_TauD model, string descriptor) {
		string infoText = $"V_{{{(descriptor != "" ? descriptor + "," : "")}Ed}} = {UnitService.ForceConverter.GetDisplayString(model.VEd)}\n" +
			  $"A_{{ef}} = {UnitService.AreaConverter.GetDisplayString(model.Aef)}";
		return new TextBlockWithSubscript{SubscriptText = infoText };
	}
}

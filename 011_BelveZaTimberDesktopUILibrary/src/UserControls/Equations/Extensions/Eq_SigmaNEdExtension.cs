/*
 * Returns subscript text for an axial stress, listing N_Ed and the area A in UnitService display
 * units; the caller gets a bare text block, not a tooltip that carries the equation.
 */
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UIAddon;
using BelveZa.Timber.Library.StressCalculators;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;

internal static class Eq_SigmaNEdExtension
{
	internal static TextBlockWithSubscript GetToolTipText(this Eq_SigmaNEd model) {
		string infoText = $"N_{{Ed}} = {UnitService.ForceConverter.GetDisplayString(model.NEd)}\n" +
			  $"A = {UnitService.AreaConverter.GetDisplayString(model.A)}";
		return new TextBlockWithSubscript
		{
			SubscriptText = infoText
		};
	}
}

/*
 * Builds subscript text listing the bending moment and elastic section modulus behind a bending
 * stress. A non-empty descriptor goes into both subscripts: "y" gives M_{y,Ed} and W_{el,y}, while
 * "" gives M_{Ed} and W_{el}.
 */
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UIAddon;
using BelveZa.Timber.Library.StressCalculators;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;

internal static class Eq_SigmaMEdExtension
{
	internal static TextBlockWithSubscript GetToolTipText(this Eq_SigmaMEd model, string descriptor)
	{
		string infoText = $"M_{{{(descriptor != "" ? descriptor + "," : "")}Ed}} = {UnitService.BendingMomentConverter.GetDisplayString(model.MEd)}\n" +
									$"W_{{el{(descriptor != "" ? "," + descriptor : "")}}} = {UnitService.SectionModulusConverter.GetDisplayString(model.Wel)}";
			
		return new TextBlockWithSubscript
		{
			SubscriptText = infoText
		};
	}
}

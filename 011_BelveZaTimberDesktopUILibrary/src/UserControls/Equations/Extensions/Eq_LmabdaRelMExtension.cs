/*
 * Produces tooltips for the relative-slenderness equation that show f_mk and σ_m,crit in the
 * user's stress units. The fire variant reuses the normal tooltip's text and only renames the
 * strength label, so the two stay in step.
 */
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;
using BelveZa.Timber.Library.Models;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;

internal static class Eq_LmabdaRelMExtension
{
	internal static Tooltips.SimpleToolTip GetToolTipText(this Eq6_30_Lambda_rel_m model) {
		string infoText = $"f_{{mk}} = {UnitService.StressConverter.GetDisplayString(model.fmk)}\n" +
			  $"σ_{{m,crit}} = {UnitService.StressConverter.GetDisplayString(model.Sigma_m_crit)}";
		return new Tooltips.SimpleToolTip(model.Equation, infoText);
	}


	internal static Tooltips.SimpleToolTip GetToolTipTextFire(this Eq6_30_Lambda_rel_m model) {
		Tooltips.SimpleToolTip toolTip = model.GetToolTipText();

		// This relies on GetToolTipText writing exactly "f_{mk}"; if that label changes there, the
		// fire tooltip silently keeps the old name.
		string equationWithSubscript = toolTip.TheTextTextBlock.SubscriptText.Replace("f_{mk}", "f_{mk,20}");
		return new Tooltips.SimpleToolTip(model.Equation, equationWithSubscript);
	}
}

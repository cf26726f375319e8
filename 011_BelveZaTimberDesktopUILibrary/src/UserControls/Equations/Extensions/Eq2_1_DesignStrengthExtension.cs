/*
 * Builds the fire-case tooltip for a design strength model. It lists k_mod,fi, then k_h only for
 * the subclass that has it, then the characteristic strength under the model's own description,
 * then ϒ_M,fi.
 */
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;

public static class Eq2_1_DesignStrengthExtension
{
	public static Tooltips.SimpleToolTip GetToolTip(this Eq2_1_DesignStrength model)
	{
		string infoText = $"k_{{mod,fi}} = {model.kModfi:n2}\n";

		if (model is Eq2_1_DesignStrength_kh m1)
		{
			infoText += $"k_{{h}} = {m1.kh:N2}\n";
		}
		infoText += $"{model.CharacteristicStrengthDescription} = {UnitService.StressConverter.GetDisplayString(model.f20)}\n" +
			  $"ϒ_{{M,fi}} = {model.GammaMfi:n2}";
		return new Tooltips.SimpleToolTip(model.Equation, infoText);
	}
}

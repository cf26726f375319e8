/*
 * Builds the tooltip for the critical bending stress equation, showing M_y,crit and W_el,y, each
 * formatted through the shared UnitService converters for moment and section modulus.
 */
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;

internal static class Eq_SigmaMcritExtension
{
	internal static Tooltips.SimpleToolTip GetToolTipText(this Eq6_31_Sigma_m_crit model) {
		string infoText = $"M_{{y,crit}} = {UnitService.BendingMomentConverter.GetDisplayString(model.My_crit)}\n" +
			  $"W_{{el,y}} = {UnitService.SectionModulusConverter.GetDisplayString(model.Wy)}";
		return new Tooltips.SimpleToolTip(model.Equation, infoText);
	}
}

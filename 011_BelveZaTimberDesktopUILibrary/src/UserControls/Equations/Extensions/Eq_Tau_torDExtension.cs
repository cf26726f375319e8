/*
 * Builds torsion-stress subscript text by dispatching on the model's concrete section type.
 * Rectangular sections list T_Ed, k_2, b and h; circular sections list T_Ed and the radius. Only
 * the first method is reachable from outside; the two private overloads do the formatting.
 */
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UIAddon;
using BelveZa.Timber.Library.StressCalculators;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;

internal static class Eq_Tau_torDExtension
{
	internal static TextBlockWithSubscript GetToolTipText(this Eq_Tau_torD model)
	{
		// In each arm m has the derived type, so overload resolution picks the matching private
		// method rather than recursing into this one; any other subtype throws.
		return model switch
		{
			Eq_Tau_torD_RectangularTimberSection m => GetToolTipText(m),
			Eq_Tau_torD_CircularTimberSection m => GetToolTipText(m),
			_ => throw new Exception($"Unknown Eq_Tau_torD type - {model.GetType()}"),
		};
	}

	private static TextBlockWithSubscript GetToolTipText(this Eq_Tau_torD_RectangularTimberSection model)
	{
		string infoText=$"T_{{Ed}} = {UnitService.BendingMomentConverter.GetDisplayString(model.TEd)}\n" +
			  $"k_{{2}} = {model.k2:n2}\n" +
			  $"b = {UnitService.GeometryConverter.GetDisplayString(model.b)}\n" +
			  $"h = {UnitService.GeometryConverter.GetDisplayString(model.h)}";
		return new TextBlockWithSubscript
		{
			SubscriptText = infoText
		};
	}


	private static TextBlockWithSubscript GetToolTipText(this Eq_Tau_torD_CircularTimberSection model)
	{
		string infoText = $"T_{{Ed}} = {UnitService.BendingMomentConverter.GetDisplayString(model.TEd)}\n" +
			  $"r = {UnitService.GeometryConverter.GetDisplayString(model.Radius)}";
		return new TextBlockWithSubscript
		{
			SubscriptText = infoText
		};
	}
}

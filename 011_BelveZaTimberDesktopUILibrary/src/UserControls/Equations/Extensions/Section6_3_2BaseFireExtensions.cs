/*
 * Formats L_ef,y and L_ef,z for the fire buckling model with the same text as the Section6_3_2
 * extensions. Both lengths are read from the model's BeamParameters and converted through the
 * caller's length converter.
 */
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Buckling;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;

public static class Section6_3_2BaseFireExtensions
{
	public static string GetLefYText(this Section6_3_2_Fire model, IUnitConverter<Lenght> lengthConverter) {
		return $"L_{{ef,y}} = {lengthConverter.GetDisplayString(model.BeamParameters.Lef_y)}";
	}

	public static string GetLefZText(this Section6_3_2_Fire model, IUnitConverter<Lenght> lengthConverter) {
		return $"L_{{ef,z}} = {lengthConverter.GetDisplayString(model.BeamParameters.Lef_z)}";
	}
}

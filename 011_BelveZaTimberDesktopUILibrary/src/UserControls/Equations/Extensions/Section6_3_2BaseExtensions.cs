/*
 * Formats the effective buckling lengths about y and z as subscript text. The caller supplies the
 * length converter instead of using UnitService, so the caller decides the display unit.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;

public static class Section6_3_2BaseExtensions
{
	public static string GetLefYText(this Section6_3_2 model, IUnitConverter<Lenght> lengthConverter) {
		return $"L_{{ef,y}} = {lengthConverter.GetDisplayString(model.BeamParameters.Lef_y)}";
	}

	public static string GetLefZText(this Section6_3_2 model, IUnitConverter<Lenght> lengthConverter) {
		return $"L_{{ef,z}} = {lengthConverter.GetDisplayString(model.BeamParameters.Lef_z)}";
	}
}

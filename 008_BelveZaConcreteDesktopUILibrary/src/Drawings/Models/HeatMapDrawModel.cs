/*
 * Groups the data for one heat-map drawing: a list of concrete samples, a list of bar samples and
 * a single temperature given for the stirrups. Both lists are stored as the same objects that were
 * passed in, so later changes the caller makes to them show through here.
 */
using System.Collections.Generic;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Models;
internal class HeatMapDrawModel
{
	internal HeatMapDrawModel(List<HeatMapConcreteTemperaturesDrawModel> concreteTemperatures, List<HeatMapLongitudinalReinforcementDrawModel> rebarTemperatures, double stirrupTemperature)
	{
		ConcreteTemperatures = concreteTemperatures;
		RebarTemperatures = rebarTemperatures;
		StirrupTemperature = stirrupTemperature;
	}

	internal List<HeatMapConcreteTemperaturesDrawModel> ConcreteTemperatures { get; }
	internal List<HeatMapLongitudinalReinforcementDrawModel> RebarTemperatures { get; }
	internal double StirrupTemperature { get; }
}

/*
 * Holds the options for a section drawing: whether to show measurements, a shear reinforcement
 * label, and positioned labels for the longitudinal bars. Two derived flags tell whether each kind
 * of label has any content to show.
 */
using System.Collections.Generic;
using System.Linq;


namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Settings;



public class ConcreteDrawSectionSettings
{
	public bool ShowMeasurements { get; set; } = false;
	public string ShearReinforcementText { get; set; } = "";
	public List<(string Description, double X, double Y)> LongitudinalReinforcementTexts { get; set; } = new List<(string Description, double X, double Y)>();

	public ConcreteDrawSectionSettings(
		bool showMeasurements = false,
		string shearReinforcementText = "",
		List<(string description, double x, double y)> longitudinalReinforcementTexts = null)
	{
		ShowMeasurements = showMeasurements;
		ShearReinforcementText = shearReinforcementText;
		LongitudinalReinforcementTexts = longitudinalReinforcementTexts;
	}

	public bool ShowShearReinforcementText
	{
		// True only when the text has at least one non-whitespace character, so an empty or blank
		// label is hidden.
		get => string.IsNullOrWhiteSpace(ShearReinforcementText) == false;
	}

	public bool ShowLongitudinalReinforcementTexts
	{
		// The null check matters because the constructor's default argument is null, and assigning
		// it replaces the empty list from the initializer.
		get => LongitudinalReinforcementTexts != null && LongitudinalReinforcementTexts.Any();
	}


}

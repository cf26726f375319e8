/*
 * Edits a welded square hollow section through two length values, h and t, created by the unit
 * service's geometry converter from the section's SI values. A change to either value calls
 * UpdateSection, which builds a new section from both and raises PropertiesChangedEvent. When the
 * constructor throws, both values are reset to those of the last stored section.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using GarveZa.Library;
using GarveZa.Library.Units;
using System.Windows.Controls;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.ParametricSections;

/// <summary>
/// Interaction logic for WeldedSquareHollowSectionUC.xaml
/// </summary>
public partial class WeldedSquareHollowSectionUC : UserControl, IParametricSections
{
	public WeldedSquareHollowSectionUC(UnitService unitService, WeldedSquareHollowSection? model = null)
	{
		_unitService = unitService;

		// Without a model, the default-constructed section's dimensions fill the boxes.
		if (model is not null)
		{
			section = model;
		}

		h = _unitService.GeometryConverter.CreateValueWithUnit(section.h);
		t = _unitService.GeometryConverter.CreateValueWithUnit(section.t);

		h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
		t.PropertiesChangedEvent += Value_PropertiesChangedEvent;

		InitializeComponent();
	}

	public event EventHandler<EventArgs>? PropertiesChangedEvent;

	public ISection Section
	{
		get { return section; }
		set
		{
			// Only WeldedSquareHollowSection is accepted; any other section type throws
			// ArgumentException.
			if (value is WeldedSquareHollowSection tmp)
				section = tmp;
			else
				throw new ArgumentException($"{value.Type} is not a valid section type for {this.GetType()}");
		}
	}

	private WeldedSquareHollowSection section = new WeldedSquareHollowSection();
	
	private readonly UnitService _unitService;

	public ValueWithUnit<Lenght> h { get; }

	public ValueWithUnit<Lenght> t { get; }

	public string GeometryUnit
	{
		get { return _unitService.GeometryConverter.DisplayUnit;	}
	}

	private void UpdateSection()
	{
		try
		{
			Section = new WeldedSquareHollowSection(h?.GetSIValue() ?? 0, t?.GetSIValue() ?? 0, "");
		}
		catch
		{
			// If the generation of the section failed because of conflicting values, replace the values with the known good values from the section
			h.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
			t.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
			// The handlers are detached around these writes so that any change events they raise
			// don't call UpdateSection again.
			h.SetSIValue(section.h);
			t.SetSIValue(section.t);
			h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
			t.PropertiesChangedEvent += Value_PropertiesChangedEvent;
		}
		// Raised even after a rollback, so listeners always see the section that is currently
		// stored.
		PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
	}

	private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
	{
		UpdateSection();
	}
}

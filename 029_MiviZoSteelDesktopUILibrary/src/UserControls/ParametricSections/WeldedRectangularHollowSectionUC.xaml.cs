/*
 * Edits a welded rectangular hollow section through three length values (h, width and t), created
 * by the unit service's geometry converter from the section's SI values. Every value change calls
 * UpdateSection, which builds a new section and raises PropertiesChangedEvent. If the constructor
 * throws, the values are reset from the last stored section. Width can be tied to h: while tied, b
 * hands out h itself, so the built section has equal depth and width.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using ZenraTor.WPF.Library.UserControls;
using GarveZa.Library;
using GarveZa.Library.Units;
using System.Windows.Controls;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.ParametricSections;

/// <summary>
/// Interaction logic for WeldedRectangularHollowSectionUC.xaml
/// </summary>
public partial class WeldedRectangularHollowSectionUC : UserControl, IParametricSections
{
	public WeldedRectangularHollowSectionUC(UnitService unitService, WeldedRectangularHollowSection? model = null)
	{
		_unitService = unitService;

		if (model is not null)
		{
			section = model;
		}

		// Width starts independent only when the stored b differs from h, so a 200 by 200 section
		// opens with width tied.
		_bEnabled = section.b != section.h;

		h = _unitService.GeometryConverter.CreateValueWithUnit(section.h);
		_b = _unitService.GeometryConverter.CreateValueWithUnit(section.b);
		t = _unitService.GeometryConverter.CreateValueWithUnit(section.t);

		h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
		_b.PropertiesChangedEvent += Value_PropertiesChangedEvent;
		t.PropertiesChangedEvent += Value_PropertiesChangedEvent;
		// Refreshes the width box when h or _b changes, because the box shows h while width is tied.
		_b.PropertiesChangedEvent += Enabled_PropertiesChangedEvent;
		h.PropertiesChangedEvent += Enabled_PropertiesChangedEvent;

		InitializeComponent();
	}

	public event EventHandler<EventArgs>? PropertiesChangedEvent;

	public ISection Section
	{
		get { return section; }
		set
		{
			if (value is WeldedRectangularHollowSection tmp)
				section = tmp;
			else
				throw new ArgumentException($"{value.Type} is not a valid section type for {this.GetType()}");
		}
	}

	private WeldedRectangularHollowSection section = new WeldedRectangularHollowSection();
	
	private readonly UnitService _unitService;

	public ValueWithUnit<Lenght> h { get; }

	private bool _bEnabled = false;

	/// <summary>
	/// Returns _b while enabled and h itself otherwise, so reads and writes of b go to h while
	/// tied.
	/// </summary>
	public ValueWithUnit<Lenght> b
	{
		get
		{
			if (_bEnabled)
			{
				return _b;
			}
			else
			{
				return h;
			}
		}
	}

	public bool bEnabled
	{
		get { return _bEnabled; }
		set
		{
			// The flag is set before the copy. On enabling, b already resolves to _b and starts
			// from h's value, so h = 200 gives a width of 200. On disabling, b resolves to h and
			// the copy writes h onto itself.
			_bEnabled = value;
			b.Value = h.Value; // Make the b element the same than the h element
			bControl.GetBindingExpression(DeactivatableTextBoxWithUnit.ValueTextProperty).UpdateTarget(); // Update the default value
			UpdateSection();
		}
	}
	private ValueWithUnit<Lenght> _b;

	public ValueWithUnit<Lenght> t { get; }

	public string GeometryUnit
	{
		get { return _unitService.GeometryConverter.DisplayUnit;	}
	}

	/// <summary>
	/// Uses 0 for any value object that is null.
	/// </summary>
	private void UpdateSection()
	{
		try
		{
			Section = new WeldedRectangularHollowSection(h?.GetSIValue() ?? 0, b?.GetSIValue() ?? 0, t?.GetSIValue() ?? 0, "");
		}
		catch
		{
			// If the generation of the section failed because of conflicting values, replace the values with the known good values from the section
			h.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
			_b.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
			t.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
			// The Value handlers are detached above so that change events from these SetSIValue
			// calls don't re-enter UpdateSection. Enabled_PropertiesChangedEvent stays attached,
			// so the width box still refreshes.
			h.SetSIValue(section.h);
			_b.SetSIValue(section.b);
			t.SetSIValue(section.t);
			h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
			_b.PropertiesChangedEvent += Value_PropertiesChangedEvent;
			t.PropertiesChangedEvent += Value_PropertiesChangedEvent;
		}
		// Raised after a rollback as well as after success.
		PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
	}

	private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
	{
		UpdateSection();
	}

	private void Enabled_PropertiesChangedEvent(object? sender, EventArgs e)
	{
		bControl.GetBindingExpression(DeactivatableTextBoxWithUnit.ValueTextProperty).UpdateTarget();
	}
}

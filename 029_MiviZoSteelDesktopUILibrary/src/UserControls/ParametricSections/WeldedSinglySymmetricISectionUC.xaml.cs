/*
 * Edits a welded I-section with differing top and bottom flanges, and optionally a tapered form of
 * it, through length values created by the unit service's geometry converter. Every value change
 * calls UpdateSection. It rebuilds the prismatic section from h and the web and flange values,
 * adds a tapered section when h1 holds a value, and raises PropertiesChangedEvent. If a
 * constructor throws, the values are reset from the last stored sections. Bottom flange width and
 * thickness can be tied to the top ones, and h1 to h. While tied, bb and tfb hand out bt and tft
 * themselves, and the h1 box shows h.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using ZenraTor.WPF.Library.UserControls;
using GarveZa.Library;
using GarveZa.Library.Units;
using System.Windows.Controls;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.ParametricSections;

/// <summary>
/// Interaction logic for WeldedSinglySymmetricISectionUC.xaml
/// </summary>
public partial class WeldedSinglySymmetricISectionUC : UserControl, IParametricSections
{
	public WeldedSinglySymmetricISectionUC(UnitService unitService, WeldedSinglySymmetricISection? model = null)
	{
		_unitService = unitService;

		if (model is not null)
		{
			section = model;
		}

		// A bottom flange part starts independent only when its stored value differs from the top
		// one, so bt = 200 and bb = 200 start tied.
		_bbEnabled = section.bt != section.bb;
		_tfbEnabled = section.tft != section.tfb;

		h = _unitService.GeometryConverter.CreateValueWithUnit(section.h);
		// h1 starts without a value, so h1Enabled is false and UpdateSection builds no tapered
		// section.
		h1 = _unitService.GeometryConverter.CreateNullableValueWithUnit(null);
		bt = _unitService.GeometryConverter.CreateValueWithUnit(section.bt);
		_bb = _unitService.GeometryConverter.CreateValueWithUnit(section.bb);
		tw = _unitService.GeometryConverter.CreateValueWithUnit(section.tw);
		tft = _unitService.GeometryConverter.CreateValueWithUnit(section.tft);
		_tfb = _unitService.GeometryConverter.CreateValueWithUnit(section.tfb);

		h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
		// h gets a second handler because the h1 box displays h while h1 has no value.
		h.PropertiesChangedEvent += H_PropertiesChangedEvent;
		h1.PropertiesChangedEvent += Value_PropertiesChangedEvent;
		bt.PropertiesChangedEvent += Value_PropertiesChangedEvent;
		_bb.PropertiesChangedEvent += Value_PropertiesChangedEvent;
		tw.PropertiesChangedEvent += Value_PropertiesChangedEvent;
		tft.PropertiesChangedEvent += Value_PropertiesChangedEvent;
		_tfb.PropertiesChangedEvent += Value_PropertiesChangedEvent;
		// Only bt and tft refresh the bb and tfb boxes, since tied boxes display those values.
		bt.PropertiesChangedEvent += Enabled_PropertiesChangedEvent;
		tft.PropertiesChangedEvent += Enabled_PropertiesChangedEvent;

		InitializeComponent();
	}

	/// <summary>
	/// Loads a tapered section: its start depth h0 fills h and the prismatic section, and its h1
	/// fills the end depth.
	/// </summary>
	public WeldedSinglySymmetricISectionUC(UnitService unitService, TaperedWeldedSinglySymmetricISection? model = null)
	{
		_unitService = unitService;

		if (model is not null)
		{
			_taperedSection = model;
			section = new WeldedSinglySymmetricISection(model.h0, model.bt, model.bb, model.tw, model.tft, model.tfb, "");
		}

		// With no model, both sides of each comparison are null and compare equal, so both flanges
		// start tied.
		_bbEnabled = _taperedSection?.bt != _taperedSection?.bb;
		_tfbEnabled = _taperedSection?.tft != _taperedSection?.tfb ;		
		
		h = _unitService.GeometryConverter.CreateValueWithUnit(_taperedSection?.h0 ?? 0);
		// Unlike the prismatic constructor, h1 gets a value here, so h1Enabled starts true.
		h1 = _unitService.GeometryConverter.CreateNullableValueWithUnit(_taperedSection?.h1 ?? 0);
		bt = _unitService.GeometryConverter.CreateValueWithUnit(_taperedSection?.bt ?? 0);
		_bb = _unitService.GeometryConverter.CreateValueWithUnit(_taperedSection?.bb ?? 0);
		tw = _unitService.GeometryConverter.CreateValueWithUnit(_taperedSection?.tw ?? 0);
		tft = _unitService.GeometryConverter.CreateValueWithUnit(_taperedSection?.tft ?? 0);
		_tfb = _unitService.GeometryConverter.CreateValueWithUnit(_taperedSection?.tfb ?? 0);

		h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
		h.PropertiesChangedEvent += H_PropertiesChangedEvent;
		h1.PropertiesChangedEvent += Value_PropertiesChangedEvent;
		bt.PropertiesChangedEvent += Value_PropertiesChangedEvent;
		_bb.PropertiesChangedEvent += Value_PropertiesChangedEvent;
		tw.PropertiesChangedEvent += Value_PropertiesChangedEvent;
		tft.PropertiesChangedEvent += Value_PropertiesChangedEvent;
		_tfb.PropertiesChangedEvent += Value_PropertiesChangedEvent;
		bt.PropertiesChangedEvent += Enabled_PropertiesChangedEvent;
		tft.PropertiesChangedEvent += Enabled_PropertiesChangedEvent;

		InitializeComponent();
	}

	public event EventHandler<EventArgs>? PropertiesChangedEvent;

	public ISection Section
	{
		get { return section; }
		set
		{
			if (value is WeldedSinglySymmetricISection tmp)
				section = tmp;
			else
				throw new ArgumentException($"{value.Type} is not a valid section type for {this.GetType()}");
		}
	}

	private WeldedSinglySymmetricISection section = new WeldedSinglySymmetricISection();

	/// <summary>
	/// Placeholder for the underlying tapered section if any.
	/// </summary>
	public ITaperedSection? TaperedSection
	{
		get { return _taperedSection; }
		set
		{
			if (value is TaperedWeldedSinglySymmetricISection tmp)
				_taperedSection = tmp;
			else if (value == null)
				_taperedSection = null;
			else
				throw new ArgumentException($"{value.Type} is not a valid section type for {this.GetType()}");
		}
	}

	private TaperedWeldedSinglySymmetricISection? _taperedSection;

	private readonly UnitService _unitService;

	public ValueWithUnit<Lenght> h { get; }

	public NullableValueWithUnit<Lenght> h1 { get; }

	/// <summary>
	/// Feeds the h1 box: h1's own text while h1 holds a value, otherwise h's text, so an untapered
	/// member shows an end depth equal to h.
	/// </summary>
	public string? h1DisplayValue
	{
		get
		{
			if (h1Enabled)
				return h1.Value;
			return h.Value;
		}

		set
		{
			h1.Value = value;
		}
	}

	/// <summary>
	/// Holding a value is the flag itself. Enabling copies h into h1, so the taper starts flat (h =
	/// 500 gives h1 = 500). Disabling clears h1 to null.
	/// </summary>
	public bool h1Enabled
	{
		get { return h1.GetSIValue().HasValue; }
		set
		{
			if (value)
				h1.SetSIValue(h.GetSIValue());
			else
				h1.SetSIValue(null);
			h1Control.GetBindingExpression(DeactivatableTextBoxWithUnit.ValueTextProperty).UpdateTarget();
			UpdateSection();
		}
	}

	public ValueWithUnit<Lenght> bt { get; }

	private bool _bbEnabled = false;

	/// <summary>
	/// Returns _bb only while enabled and bt itself otherwise, so reads and writes of bb go to bt
	/// while tied.
	/// </summary>
	public ValueWithUnit<Lenght> bb
	{
		get
		{
			if (_bbEnabled)
			{
				return _bb;
			}
			else
			{
				return bt;
			}
		}
	}

	public bool bbEnabled
	{
		get { return _bbEnabled; }
		set
		{
			// The flag is set before the copy. On enabling, bb already resolves to _bb and starts
			// from bt's value. On disabling, the copy writes bt onto itself.
			_bbEnabled = value;
			bb.Value = bt.Value; // Make the bb element the same than the bt element
			bbControl.GetBindingExpression(DeactivatableTextBoxWithUnit.ValueTextProperty).UpdateTarget(); // Update the default value
			UpdateSection();
		}
	}
	private ValueWithUnit<Lenght> _bb;

	public ValueWithUnit<Lenght> tw { get; }

	public ValueWithUnit<Lenght> tft { get; }

	private bool _tfbEnabled = false;
	/// <summary>
	/// Same tie as bb: _tfb while enabled, otherwise tft.
	/// </summary>
	public ValueWithUnit<Lenght> tfb
	{
		get
		{
			if (tfbEnabled)
			{
				return _tfb;
			}
			else
			{
				return tft;
			}
		}
	}

	public bool tfbEnabled
	{
		get { return _tfbEnabled; }
		set
		{
			_tfbEnabled = value;
			tfb.Value = tft.Value; // Make the tfb element the same than the tft element
			tfbControl.GetBindingExpression(DeactivatableTextBoxWithUnit.ValueTextProperty).UpdateTarget(); // Update the default value
			UpdateSection();
		}
	}

	private ValueWithUnit<Lenght> _tfb;

	public string GeometryUnit
	{
		get { return _unitService.GeometryConverter.DisplayUnit; }
	}

	/// <summary>
	/// Only makes the h1 title and box visible; no member of this class hides them.
	/// </summary>
	public void DisplayTaperedOptions()
	{
		h1Title.Visibility = System.Windows.Visibility.Visible;
		h1Control.Visibility = System.Windows.Visibility.Visible;
	}

	private void UpdateSection()
	{
		try
		{
			// The prismatic section is always rebuilt first, but it is only stored once the tapered
			// constructor has accepted the values, so the rollback restores the last good values.
			var newSection = new WeldedSinglySymmetricISection(h?.GetSIValue() ?? 0, bt?.GetSIValue() ?? 0, bb?.GetSIValue() ?? 0, tw?.GetSIValue() ?? 0, tft?.GetSIValue() ?? 0, tfb?.GetSIValue() ?? 0, "");
			// If the tapered constructor throws, TaperedSection keeps its previous value, which
			// the rollback reads for h1.
			if (h1Enabled)
				TaperedSection = new TaperedWeldedSinglySymmetricISection(h?.GetSIValue() ?? 0, h1?.GetSIValue() ?? h?.GetSIValue() ?? 0, bt?.GetSIValue() ?? 0, bb?.GetSIValue() ?? 0, tw?.GetSIValue() ?? 0, tft?.GetSIValue() ?? 0, tfb?.GetSIValue() ?? 0, "");
			else
				TaperedSection = null;
			Section = newSection;
		}
		catch
		{
			// If the generation of the section failed because of conflicting values, replace the values with the known good values from the section
			h.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
			h.PropertiesChangedEvent -= H_PropertiesChangedEvent;
			h1.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
			bt.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
			_bb.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
			tw.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
			tft.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
			_tfb.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
			// Values come from the last stored section. h1 gets TaperedSection's end depth, or
			// null when there is no taper, which keeps h1Enabled false.
			h.SetSIValue(section.h);
			h1.SetSIValue(TaperedSection?.EndDepth);
			bt.SetSIValue(section.bt);
			// bb and tfb are written through their properties, so when tied these lines write bt
			// and tft again.
			bb.SetSIValue(section.bb);
			tw.SetSIValue(section.tw);
			tft.SetSIValue(section.tft);
			tfb.SetSIValue(section.tfb);
			h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
			h.PropertiesChangedEvent += H_PropertiesChangedEvent;
			h1.PropertiesChangedEvent += Value_PropertiesChangedEvent;
			bt.PropertiesChangedEvent += Value_PropertiesChangedEvent;
			_bb.PropertiesChangedEvent += Value_PropertiesChangedEvent;
			tw.PropertiesChangedEvent += Value_PropertiesChangedEvent;
			tft.PropertiesChangedEvent += Value_PropertiesChangedEvent;
			_tfb.PropertiesChangedEvent += Value_PropertiesChangedEvent;
		}
		// Raised after a rollback as well as after success.
		PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
	}

	private void H_PropertiesChangedEvent(object? sender, EventArgs e)
	{
		// While h1 holds a value its box shows h1, so the refresh is needed only for an untapered
		// member.
		if (!h1Enabled)
		{
			h1Control.GetBindingExpression(DeactivatableTextBoxWithUnit.ValueTextProperty).UpdateTarget();
		}
	}

	private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
	{
		UpdateSection();
	}

	private void Enabled_PropertiesChangedEvent(object? sender, EventArgs e)
	{
		bbControl.GetBindingExpression(DeactivatableTextBoxWithUnit.ValueTextProperty).UpdateTarget();
		tfbControl.GetBindingExpression(DeactivatableTextBoxWithUnit.ValueTextProperty).UpdateTarget();
	}
}

/*
 * Holds one beam model: load cases, supports, three lists of load combinations (ULS, SLS and
 * fire), beam properties and four settings objects. Each of these children is stored through a
 * property setter that moves this model's handler from the old object's PropertiesChangedEvent to
 * the new one's. Any child change therefore surfaces as this model's PropertiesChangedEvent, and
 * load case changes also raise LoadCasesChangedEvent. The query methods walk every load case to
 * gather loads and positions. LoadTemplate merges another model's settings, load case names and
 * combination factors into this one, matching entries by name without regard to case.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V2.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V2.Models.BeamProperties;
using DaldaVo.DataModels.DeprecatedDataModels.V2.Models.Loads;
using DaldaVo.DataModels.DeprecatedDataModels.V2.Models.LoadCombinations;
using DaldaVo.DataModels.DeprecatedDataModels.V2.Models.Settings;
using DaldaVo.DataModels.DeprecatedDataModels.V2.Models.Supports;
using DaldaVo.DataModels.Internals;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Models;

internal class DaldaVoModel : ISavbleDaldaVoModel
{
	#region  Fields 
	private LoadCaseCollection _loadCases;
	private SupportCollection _supports;
	private PropertyChangedCollection<Models.LoadCombinations.LoadCombination> _ulsLoadCombinations;
	private PropertyChangedCollection<SLSLoadCombination> _slsLoadCombinations;
	private PropertyChangedCollection<Models.LoadCombinations.LoadCombination> _fireLoadCombinations;
	private BeamProperties.BeamProperties _beamProperties;
	private DesignSettings _designSettings;
	private BucklingSettings _bucklingSettings;
	private DocumentationSettings _documentationSettings;
	private FireSettings _fireSettings;


	#endregion

	#region Properties

	/// <summary>
	/// Fixed at 2 and get-only.
	/// </summary>
	public int Version { get; } = 2;

	#endregion



	/// <summary>
	/// Every child is assigned through its property setter rather than its field, so each one is
	/// wired to the change handlers from the start. The beam always starts as a SteelBeamProperties
	/// instance.
	/// </summary>
	public DaldaVoModel(Enums.DesignCode designCode)
	{
		this.LoadCases = new LoadCaseCollection();
		this.Supports = new SupportCollection();
		this.ULSLoadCombinations = new PropertyChangedCollection<Models.LoadCombinations.LoadCombination>();
		this.SLSLoadCombinations = new PropertyChangedCollection<SLSLoadCombination>();
		this.FireLoadCombinations = new PropertyChangedCollection<Models.LoadCombinations.LoadCombination>();
		this.DesignSettings = new DesignSettings(designCode);
		this.FireSettings = new FireSettings();
		this.BeamProperties = new SteelBeamProperties();
		this.BucklingSettings = new BucklingSettings();
		this.DocumentationSettings = new DocumentationSettings();
	}

	/// <summary>
	/// The parameterless constructor used for JSON starts from Eurocode defaults. Any child
	/// property assigned later goes through the same setters, which swap the handlers onto the new
	/// object.
	/// </summary>
	[JsonConstructor]
	public DaldaVoModel() : this(DesignCode.Eurocode) { }

	#region Events

	/// <summary>
	/// Raised when a child is replaced, with this model as sender. When a child reports a change,
	/// it is forwarded with that child's own sender and arguments, so handlers must not assume the
	/// sender is the model.
	/// </summary>
	public event EventHandler<EventArgs>? PropertiesChangedEvent;
	#endregion
	#region Public Properties

	/// <summary>
	/// Raised when LoadCases is replaced or when the load case collection reports a change.
	/// </summary>
	public event EventHandler<EventArgs>? LoadCasesChangedEvent;

	public LoadCaseCollection LoadCases
	{
		// The field is only null before the constructor's assignments run, so the getter throws
		// rather than returning null.
		get => this._loadCases ?? throw new NullReferenceException("LoadCases is not instantiated");
		set
		{
			if (value is null) throw new ArgumentNullException(nameof(LoadCases));
			// Assigning the same instance again is ignored and raises no events.
			if (value == this._loadCases) return;
			// Detaching first stops a collection that has been replaced from still raising events
			// on this model.
			if (this._loadCases is not null)
				this.LoadCases.PropertiesChangedEvent -= this.LoadCase_PropertiesChangedEvent;

			this._loadCases = value;
			this.LoadCases.PropertiesChangedEvent += this.LoadCase_PropertiesChangedEvent;

			// LoadCasesChangedEvent fires before the general PropertiesChangedEvent.
			this.LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
			this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
		}
	}

	public PropertyChangedCollection<Models.LoadCombinations.LoadCombination> ULSLoadCombinations
	{
		get => this._ulsLoadCombinations ?? throw new NullReferenceException("ULSLoadCombinations is not instantiated");
		set
		{
			if (value is null) throw new ArgumentNullException(nameof(ULSLoadCombinations));
			// Same reference check as in LoadCases; the three combination lists and Supports
			// follow the same pattern but only raise PropertiesChangedEvent.
			if (value == this._ulsLoadCombinations) return;
			if (this._ulsLoadCombinations is not null)
				this.ULSLoadCombinations.PropertiesChangedEvent -= this._PropertiesChangedEvent;
			this._ulsLoadCombinations = value;
			this.ULSLoadCombinations.PropertiesChangedEvent += this._PropertiesChangedEvent;
			this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
		}
	}

	public PropertyChangedCollection<SLSLoadCombination> SLSLoadCombinations
	{
		get => this._slsLoadCombinations ?? throw new NullReferenceException("SLSLoadCombinations is not instantiated");
		set
		{
			if (value is null) throw new ArgumentNullException(nameof(SLSLoadCombinations));
			if (value == this._slsLoadCombinations) return;
			if (this._slsLoadCombinations is not null)
				this.SLSLoadCombinations.PropertiesChangedEvent -= this._PropertiesChangedEvent;
			this._slsLoadCombinations = value;
			this.SLSLoadCombinations.PropertiesChangedEvent += this._PropertiesChangedEvent;
			this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
		}
	}

	public PropertyChangedCollection<Models.LoadCombinations.LoadCombination> FireLoadCombinations
	{
		get => this._fireLoadCombinations ?? throw new NullReferenceException("FireLoadCombinations is not instantiated");
		set
		{
			if (value is null) throw new ArgumentNullException(nameof(FireLoadCombinations));
			if (value == this._fireLoadCombinations) return;
			if (this._fireLoadCombinations is not null)
				this.FireLoadCombinations.PropertiesChangedEvent -= this._PropertiesChangedEvent;
			this._fireLoadCombinations = value;
			this.FireLoadCombinations.PropertiesChangedEvent += this._PropertiesChangedEvent;
			this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
		}
	}

	public SupportCollection Supports
	{
		get => this._supports ?? throw new NullReferenceException("Supports is not instantiated");
		set
		{
			if (value is null) throw new ArgumentNullException(nameof(Supports));
			if (value == this._supports) return;
			if (this._supports is not null)
				this.Supports.PropertiesChangedEvent -= this._PropertiesChangedEvent;
			this._supports = value;
			this.Supports.PropertiesChangedEvent += this._PropertiesChangedEvent;
			this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
		}
	}

	public BeamProperties.BeamProperties BeamProperties
	{
		get => this._beamProperties ?? throw new NullReferenceException("BeamProperties is not instantiated");
		set
		{
			if (value == this._beamProperties) return;
			if (this._beamProperties is not null)
				this.BeamProperties.PropertiesChangedEvent -= this._PropertiesChangedEvent;
			// A null value throws ArgumentNullException here, as it does in the other setters.
			this._beamProperties = value ?? throw new ArgumentNullException(nameof(BeamProperties));
			this.BeamProperties.PropertiesChangedEvent += this._PropertiesChangedEvent;
			this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
		}
	}

	public DesignSettings DesignSettings
	{
		get => this._designSettings ?? throw new NullReferenceException("DesignSettings is not instantiated");
		set
		{
			if (value == this._designSettings) return;
			if (this._designSettings is not null)
				this.DesignSettings.PropertiesChangedEvent -= this._PropertiesChangedEvent;
			this._designSettings = value ?? throw new ArgumentNullException(nameof(DesignSettings));
			this.DesignSettings.PropertiesChangedEvent += this._PropertiesChangedEvent;
			this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
		}
	}

	public BucklingSettings BucklingSettings
	{
		get => this._bucklingSettings ?? throw new NullReferenceException("BucklingSettings is not instantiated");
		set
		{
			if (value == this._bucklingSettings) return;
			if (this._bucklingSettings is not null)
				this.BucklingSettings.PropertiesChangedEvent -= this._PropertiesChangedEvent;
			this._bucklingSettings = value ?? throw new ArgumentNullException(nameof(BucklingSettings));
			this.BucklingSettings.PropertiesChangedEvent += this._PropertiesChangedEvent;
			this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
		}
	}

	public DocumentationSettings DocumentationSettings
	{
		get => this._documentationSettings ?? throw new NullReferenceException("DocumentationSettings is not instantiated");
		set
		{
			if (value == this._documentationSettings) return;
			if (this._documentationSettings is not null)
				this.DocumentationSettings.PropertiesChangedEvent -= this._PropertiesChangedEvent;
			this._documentationSettings = value ?? throw new ArgumentNullException(nameof(DocumentationSettings));
			this.DocumentationSettings.PropertiesChangedEvent += this._PropertiesChangedEvent;
			this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
		}
	}

	public FireSettings FireSettings
	{
		get => this._fireSettings ?? throw new NullReferenceException("FireSettings is not instantiated");
		set
		{
			if (value == this._fireSettings) return;
			if (this._fireSettings is not null)
				this.FireSettings.PropertiesChangedEvent -= this._PropertiesChangedEvent;
			this._fireSettings = value ?? throw new ArgumentNullException(nameof(FireSettings));
			this.FireSettings.PropertiesChangedEvent += this._PropertiesChangedEvent;
			this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
		}
	}
	#endregion

	#region Public Methods

	/// <summary>
	/// Concatenates the lists in the order ULS, SLS, fire into a new list. Combinations added to
	/// the model later do not appear in a list already returned.
	/// </summary>
	public IReadOnlyList<Models.LoadCombinations.LoadCombination> GetAllLoadCombinations()
	{
		List<Models.LoadCombinations.LoadCombination> loadCombinations = new();
		loadCombinations.AddRange(this.ULSLoadCombinations);
		loadCombinations.AddRange(this.SLSLoadCombinations);
		loadCombinations.AddRange(this.FireLoadCombinations);
		return loadCombinations.AsReadOnly();
	}

	/// <summary>
	/// The candidates are the supports' maximum (only when supports exist), every point load
	/// position, and both ends of every distributed load in every load case. With supports up to
	/// 6.0, a point load at 8.0 and a distributed load from 2.0 to 5.0, the result is 8.0. With no
	/// supports and no loads it returns 0.
	/// </summary>
	public double GetMaxLocation()
	{
		List<double> locations = new();
		if (this.Supports.Any()) locations.Add(this.Supports.GetMaxLocation());
		foreach (var lc in this.LoadCases)
		{
			locations.AddRange(lc.PointLoads.Select(item => item.Location));
			locations.AddRange(lc.DistributedLoads.Select(item => item.Location.Start));
			locations.AddRange(lc.DistributedLoads.Select(item => item.Location.End));
		}
		return locations.Any() ? locations.Max() : 0d;
	}

	/// <summary>
	/// Mirrors GetMaxLocation using the supports' minimum and the smallest load position. With
	/// supports from 0.0 and a distributed load from 0.5 to 3.0, the result is 0.0. An empty model
	/// also gives 0.
	/// </summary>
	public double GetMinLocation()
	{
		List<double> locations = new();
		if (this.Supports.Any()) locations.Add(this.Supports.GetMinLocation());
		foreach (var lc in this.LoadCases)
		{
			locations.AddRange(lc.PointLoads.Select(item => item.Location));
			locations.AddRange(lc.DistributedLoads.Select(item => item.Location.Start));
			locations.AddRange(lc.DistributedLoads.Select(item => item.Location.End));
		}
		return locations.Any() ? locations.Min() : 0d;
	}

	/// <summary>
	/// Flattens the point loads in load case order into a new read-only list.
	/// </summary>
	public IReadOnlyList<PointLoad> GetPointLoads()
	{
		List<PointLoad> loads = new();
		foreach (var lc in LoadCases)
		{
			loads.AddRange(lc.PointLoads);
		}
		return loads.AsReadOnly();
	}

	/// <summary>
	/// Flattens the distributed loads in load case order, the same way as GetPointLoads.
	/// </summary>
	public IReadOnlyList<DistributedLoad> GetDistributedLoads()
	{
		List<DistributedLoad> loads = new();
		foreach (var lc in LoadCases)
		{
			loads.AddRange(lc.DistributedLoads);
		}
		return loads.AsReadOnly();
	}
	#endregion

	#region 
	/// <summary>
	/// The settings objects are taken by reference, so this model and the template share them
	/// afterwards, and changes made through either show up in both. Load cases, combinations and
	/// factor entries are merged by name: entries missing here are added, existing ones are
	/// updated, and entries the template lacks are kept. The loads themselves are never copied.
	/// </summary>
	public void LoadTemplate(DaldaVoModel Model)
	{
		this.DesignSettings = Model.DesignSettings;
		this.FireSettings = Model.FireSettings;
		foreach (var lc in Model.LoadCases)
		{
			// A load case name is matched without regard to case. When no match exists, a new,
			// empty load case is added.
			var lcItem = LoadCases.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
			if (lcItem is null)
			{
				lcItem = new Loads.LoadCase();
				LoadCases.Add(lcItem);
			}
			lcItem.IncludeSelfWeight = lc.IncludeSelfWeight;
			// The name is written back so that this model adopts the template's spelling and
			// casing.
			lcItem.Name = lc.Name;
		}
		foreach (var lc in Model.ULSLoadCombinations)
		{
			var lcItem = ULSLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
			if (lcItem is null)
			{
				lcItem = new Models.LoadCombinations.LoadCombination();
				ULSLoadCombinations.Add(lcItem);
			}
			lcItem.Name = lc.Name;
			foreach (var lcf in lc.LoadCasesAndFactors)
			{
				// First throws InvalidOperationException if no load case here has the factor's
				// load case name. The earlier loop guarantees a match whenever that load case is
				// one of the template's own LoadCases.
				var loadCase = LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
				// A factor entry is found by reference to this model's load case. Applying the
				// same template twice therefore updates the factor instead of adding a duplicate
				// entry.
				var lcfItem = lcItem.LoadCasesAndFactors.FirstOrDefault(item => ReferenceEquals(item.LoadCase, loadCase));
				if (lcfItem is null)
				{
					lcfItem = new Models.LoadCombinations.LoadCaseAndFactor();
					lcItem.LoadCasesAndFactors.Add(lcfItem);
				}

				// The entry points at this model's load case, never at the template's instance.
				lcfItem.LoadCase = loadCase;
				lcfItem.Factor = lcf.Factor;
			}
		}
		foreach (var lc in Model.SLSLoadCombinations)
		{
			var lcItem = SLSLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
			if (lcItem is null)
			{
				lcItem = new SLSLoadCombination();
				SLSLoadCombinations.Add(lcItem);
			}
			lcItem.Name = lc.Name;
			// SLS combinations also take the deflection check and limit from the template.
			lcItem.DeflectionCheck = lc.DeflectionCheck;
			lcItem.DeflectionLimit = lc.DeflectionLimit;
			foreach (var lcf in lc.LoadCasesAndFactors)
			{
				var loadCase = LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
				var lcfItem = lcItem.LoadCasesAndFactors.FirstOrDefault(item => ReferenceEquals(item.LoadCase, loadCase));
				if (lcfItem is null)
				{
					lcfItem = new Models.LoadCombinations.LoadCaseAndFactor();
					lcItem.LoadCasesAndFactors.Add(lcfItem);
				}

				lcfItem.LoadCase = loadCase;
				lcfItem.Factor = lcf.Factor;
			}
		}
		foreach (var lc in Model.FireLoadCombinations)
		{
			// Fire combinations are merged the same way as the ULS ones.
			var lcItem = FireLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
			if (lcItem is null)
			{
				lcItem = new Models.LoadCombinations.LoadCombination();
				FireLoadCombinations.Add(lcItem);
			}

			lcItem.Name = lc.Name;
			foreach (var lcf in lc.LoadCasesAndFactors)
			{
				var loadCase = LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
				var lcfItem = lcItem.LoadCasesAndFactors.FirstOrDefault(item => ReferenceEquals(item.LoadCase, loadCase));
				if (lcfItem is null)
				{
					lcfItem = new Models.LoadCombinations.LoadCaseAndFactor();
					lcItem.LoadCasesAndFactors.Add(lcfItem);
				}

				lcfItem.LoadCase = loadCase;
				lcfItem.Factor = lcf.Factor;
			}
		}
	}
	#endregion
	#region Event Handlers

	/// <summary>
	/// Shared by every child except LoadCases. It forwards the sender and arguments unchanged.
	/// </summary>
	private void _PropertiesChangedEvent(object? sender, EventArgs e)
	{
		this.PropertiesChangedEvent?.Invoke(sender, e);
	}

	/// <summary>
	/// Load case changes raise both events. LoadCasesChangedEvent carries this model as sender,
	/// while the forwarded PropertiesChangedEvent keeps the original sender.
	/// </summary>
	private void LoadCase_PropertiesChangedEvent(object? sender, EventArgs e)
	{
		this.PropertiesChangedEvent?.Invoke(sender, e);
		this.LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
	}

	#endregion

}

/*
 * Holds the model saved as file format 6: load cases, supports, ULS, SLS and fire load
 * combinations, column properties and four settings objects. Every part is assigned through a
 * property setter that throws on null, unhooks the old part's PropertiesChangedEvent and hooks the
 * new one, so a change inside any part bubbles up as this model's PropertiesChangedEvent, and load
 * case changes also raise LoadCasesChangedEvent. Query methods flatten loads across all load cases
 * or find the extreme location values, and LoadTemplate merges another model's settings, load
 * cases and combinations into this one by case-insensitive name.
 */
using DaldaVo.Library.Interfaces;
using DaldaVo.Library.V6.Enums;
using DaldaVo.Library.V6.Models.ColumnProperties;
using DaldaVo.Library.V6.Models.LoadCombinations;
using DaldaVo.Library.V6.Models.Loads;
using DaldaVo.Library.V6.Models.Settings;
using DaldaVo.Library.V6.Models.Supports;
using System.Text.Json.Serialization;

namespace DaldaVo.Library.V6.Models
{
  public class DaldaVoModel : ISaveableDaldaVoModel
  {
    ///<summary> The version of the file format </summary>
    /// <remarks>The only version of the file that can be saved in is the current version</remarks>
    public int Version { get; } = 6;

    /// <summary>
    /// Backing fields are read through the property getters, which throw while a field is still
    /// null, and are assigned only by the setters so each part's event wiring stays matched to the
    /// field.
    /// </summary>
    private LoadCaseCollection _loadCases;
    private SupportCollection _supports;
    private PropertyChangedCollection<LoadCombination> _ulsLoadCombinations;
    private PropertyChangedCollection<SLSLoadCombination> _slsLoadCombinations;
    private PropertyChangedCollection<LoadCombination> _fireLoadCombinations;

    /// <summary>
    /// Backs ColumnProperties; the constructor starts it as a SteelColumnProperties instance.
    /// </summary>
    private ColumnProperties.ColumnProperties _beamProperties;

    private DesignSettings _designSettings;
    private BucklingSettings _bucklingSettings;
    private DocumentationSettings _documentationSettings;
    private FireSettings _fireSettings;

    /// <summary>
    /// Assigns every part through its setter so each new part gets its change handler hooked;
    /// nothing has subscribed yet, so the change events those setters raise reach no one.
    /// </summary>
    public DaldaVoModel(DesignCode designCode)
    {
      LoadCases = new();

      Supports = new();
      ULSLoadCombinations = new();
      SLSLoadCombinations = new();
      FireLoadCombinations = new();

      // Only DesignSettings receives designCode; every other part starts from its parameterless
      // default.
      DesignSettings = new(designCode);

      FireSettings = new();

      ColumnProperties = new SteelColumnProperties();

      BucklingSettings = new BucklingSettings();
      DocumentationSettings = new DocumentationSettings();
    }

    /// <summary>
    /// System.Text.Json builds models through this constructor, so a loaded file starts from
    /// Eurocode defaults and then has each stored part replaced through the setters, which moves
    /// the change handlers onto the loaded parts.
    /// </summary>
    [JsonConstructor]
    public DaldaVoModel() : this(DesignCode.Eurocode) { }

    /// <summary>
    /// PropertiesChangedEvent fires for any change in the model or its parts and keeps the original
    /// sender when forwarding; LoadCasesChangedEvent fires only for load case changes and always
    /// has this model as sender.
    /// </summary>
    public event EventHandler<EventArgs> PropertiesChangedEvent;
    public event EventHandler<EventArgs> LoadCasesChangedEvent;

    public LoadCaseCollection LoadCases
    {
      get
      {
        if (_loadCases is null)
          throw new NullReferenceException("LoadCases is not instantiated");
        return _loadCases;
      }
      set
      {
        if (value is null)
          throw new ArgumentNullException("LoadCases");
        // Reassigning the same instance does nothing: no rewiring and no events.
        if (value == _loadCases)
          return;

        // Unhooking the old collection stops it from raising this model's events after it has been
        // replaced.
        if (_loadCases is not null)
          LoadCases!.PropertiesChangedEvent -= LoadCase_PropertiesChangedEvent;
        _loadCases = value;
        LoadCases!.PropertiesChangedEvent += LoadCase_PropertiesChangedEvent;

        // Replacing the load case collection raises both events, LoadCasesChangedEvent first.
        LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
      }
    }
    public PropertyChangedCollection<LoadCombination> ULSLoadCombinations
    {
      get
      {
        if (_ulsLoadCombinations is null)
          throw new NullReferenceException("ULSLoadCombinations is not instantiated");
        return _ulsLoadCombinations;
      }
      set
      {
        if (value is null)
          throw new ArgumentNullException("ULSLoadCombinations");
        if (value == _ulsLoadCombinations)
          return;

        // Same rewiring as LoadCases, but a combination collection's changes raise only
        // PropertiesChangedEvent.
        if (_ulsLoadCombinations is not null)
          ULSLoadCombinations!.PropertiesChangedEvent -= _PropertiesChangedEvent;
        _ulsLoadCombinations = value;
        ULSLoadCombinations!.PropertiesChangedEvent += _PropertiesChangedEvent;

        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
      }
    }
    public PropertyChangedCollection<SLSLoadCombination> SLSLoadCombinations
    {
      get
      {
        if (_slsLoadCombinations is null)
          throw new NullReferenceException("SLSLoadCombinations is not instantiated");
        return _slsLoadCombinations;
      }
      set
      {
        if (value is null)
          throw new ArgumentNullException("SLSLoadCombinations");
        if (value == _slsLoadCombinations)
          return;

        if (_slsLoadCombinations is not null)
          SLSLoadCombinations!.PropertiesChangedEvent -= _PropertiesChangedEvent;
        _slsLoadCombinations = value;
        SLSLoadCombinations!.PropertiesChangedEvent += _PropertiesChangedEvent;

        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
      }
    }
    public PropertyChangedCollection<LoadCombination> FireLoadCombinations
    {
      get
      {
        if (_fireLoadCombinations is null)
          throw new NullReferenceException("FireLoadCombinations is not instantiated");
        return _fireLoadCombinations;
      }
      set
      {
        if (value is null)
          throw new ArgumentNullException("FireLoadCombinations");
        if (value == _fireLoadCombinations)
          return;

        if (_fireLoadCombinations is not null)
          FireLoadCombinations!.PropertiesChangedEvent -= _PropertiesChangedEvent;
        _fireLoadCombinations = value;
        FireLoadCombinations!.PropertiesChangedEvent += _PropertiesChangedEvent;

        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
      }
    }
    public SupportCollection Supports
    {
      get
      {
        if (_supports is null)
          throw new NullReferenceException("Supports is not instantiated");
        return _supports;
      }
      set
      {
        if (value is null)
          throw new ArgumentNullException("Supports");
        if (value == _supports)
          return;

        if (_supports is not null)
          Supports!.PropertiesChangedEvent -= _PropertiesChangedEvent;
        _supports = value;
        Supports!.PropertiesChangedEvent += _PropertiesChangedEvent;

        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
      }
    }
    public ColumnProperties.ColumnProperties ColumnProperties
    {
      get
      {
        if (_beamProperties is null)
          throw new NullReferenceException("ColumnProperties is not instantiated");

        return _beamProperties;
      }
      set
      {
        if (value == _beamProperties)
          return;

        if (_beamProperties is not null)
          ColumnProperties.PropertiesChangedEvent -= _PropertiesChangedEvent;

        // Removing the handler from the incoming object first means the += below leaves it
        // subscribed exactly once, even if it was already hooked to this model.
        if (value is not null)
          value.PropertiesChangedEvent -= _PropertiesChangedEvent;

        _beamProperties = value ?? throw new ArgumentNullException("ColumnProperties");

        ColumnProperties.PropertiesChangedEvent += _PropertiesChangedEvent;

        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
      }
    }
    public DesignSettings DesignSettings
    {
      get
      {
        if (_designSettings is null)
          throw new NullReferenceException("DesignSettings is not instantiated");
        return _designSettings;
      }
      set
      {
        if (value == _designSettings)
          return;

        if (_designSettings is not null)
          DesignSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;
        _designSettings = value ?? throw new ArgumentNullException("DesignSettings");
        DesignSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
      }
    }
    public BucklingSettings BucklingSettings
    {
      get
      {
        if (_bucklingSettings is null)
          throw new NullReferenceException("BucklingSettings is not instantiated");
        return _bucklingSettings;
      }
      set
      {
        if (value == _bucklingSettings)
          return;

        if (_bucklingSettings is not null)
          BucklingSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;
        _bucklingSettings = value ?? throw new ArgumentNullException("BucklingSettings");
        BucklingSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
      }
    }
    public DocumentationSettings DocumentationSettings
    {
      get
      {
        if (_documentationSettings is null)
          throw new NullReferenceException("DocumentationSettings is not instantiated");
        return _documentationSettings;
      }
      set
      {
        if (value == _documentationSettings)
          return;

        if (_documentationSettings is not null)
          DocumentationSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;
        _documentationSettings = value ?? throw new ArgumentNullException("DocumentationSettings");
        DocumentationSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
      }
    }
    public FireSettings FireSettings
    {
      get
      {
        if (_fireSettings is null)
          throw new NullReferenceException("FireSettings is not instantiated");
        return _fireSettings;
      }
      set
      {
        if (value == _fireSettings)
          return;

        if (_fireSettings is not null)
          FireSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;
        _fireSettings = value ?? throw new ArgumentNullException("FireSettings");
        FireSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

        PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Concatenates ULS, then SLS, then fire combinations into a new list, with SLS entries typed
    /// as LoadCombination; the result is a snapshot, so later changes to the collections do not
    /// appear in it.
    /// </summary>
    public IReadOnlyList<LoadCombination> GetAllLoadCombinations()
    {
      var _loadCombinations = new List<LoadCombination>();
      _loadCombinations.AddRange(ULSLoadCombinations);
      _loadCombinations.AddRange(SLSLoadCombinations);
      _loadCombinations.AddRange(FireLoadCombinations);

      return _loadCombinations.AsReadOnly();
    }
    /// <summary>
    /// Collects the largest support location plus every point load location and both ends of every
    /// distributed load across all load cases, then takes the maximum; normal point loads are not
    /// part of it. Example: supports at 0 and 10, a point load at 12 and a distributed load from 2
    /// to 8 give 12.
    /// </summary>
    public double GetMaxLocation()
    {
      List<double> locations = [];

      ///<summary> Get supports </summary>
      if (Supports.Any()) locations.Add(Supports.GetMaxLocation());

      ///<summary> Get point loads and distributed loads </summary>
      foreach (var lc in LoadCases)
      {
        locations.AddRange(lc.PointLoads.Select(item => item.Location));
        locations.AddRange(lc.DistributedLoads.Select(item2 => item2.Location.Start));
        locations.AddRange(lc.DistributedLoads.Select(item2 => item2.Location.End));
      }

      // With no supports and no loads the result is 0.
      return locations.Any() ? locations.Max() : 0;
    }
    /// <summary>
    /// Mirror of GetMaxLocation using the minimum; the same example gives 0 from the support. An
    /// empty model also returns 0, which looks the same as a real minimum of 0.
    /// </summary>
    public double GetMinLocation()
    {
      List<double> locations = [];

      ///<summary> Get supports </summary>
      if (Supports.Any()) locations.Add(Supports.GetMinLocation());

      ///<summary> Get point loads and distributed loads </summary>
      foreach (var lc in LoadCases)
      {
        locations.AddRange(lc.PointLoads.Select(item => item.Location));
        locations.AddRange(lc.DistributedLoads.Select(item2 => item2.Location.Start));
        locations.AddRange(lc.DistributedLoads.Select(item2 => item2.Location.End));
      }

      return locations.Any() ? locations.Min() : 0;
    }
    /// <summary>
    /// Flattens the point loads of each load case, in load case order, into a new read-only list;
    /// the next two methods do the same for normal point loads and distributed loads.
    /// </summary>
    public IReadOnlyList<PointLoad> GetPointLoads()
    {
      ///<summary> Get point loads </summary>
      List<PointLoad> pointLoads = new List<PointLoad>();
      foreach (var lc in LoadCases)
      {
        pointLoads.AddRange(lc.PointLoads);
      }

      return pointLoads.AsReadOnly();
    }
    public IReadOnlyList<NormalPointLoad> GetNormalPointLoads()
    {
      ///<summary> Get normalPointLoads loads </summary>
      List<NormalPointLoad> normalPointLoads = new List<NormalPointLoad>();
      foreach (var lc in LoadCases)
      {
        normalPointLoads.AddRange(lc.NormalPointLoads);
      }

      return normalPointLoads.AsReadOnly();
    }
    public IReadOnlyList<DistributedLoad> GetDistributedLoads()
    {
      ///<summary> Get distributed loads </summary>
      List<DistributedLoad> distributedLoads = new List<DistributedLoad>();
      foreach (var lc in LoadCases)
      {
        distributedLoads.AddRange(lc.DistributedLoads);
      }

      return distributedLoads.AsReadOnly();
    }

    /// <summary>
    /// Merges a template into this model without removing anything: settings objects are taken
    /// over, load cases and combinations are matched by name ignoring case, updated if found and
    /// added if not, and loads already on this model's load cases are kept.
    /// </summary>
    public void LoadTemplate(DaldaVoModel Model)
    {
      // The template's settings objects are assigned through the setters, so this model hooks
      // their change events and raises PropertiesChangedEvent for each.
      DesignSettings = Model.DesignSettings;
      FireSettings = Model.FireSettings;

      // Load cases must be merged before the combinations, because the combination loops below
      // look up each referenced load case by name with First, which throws when nothing matches.
      foreach (var lc in Model.LoadCases)
      {
        var thisLoadCase = LoadCases.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
        if (thisLoadCase == null)
        {
          thisLoadCase = new LoadCase();
          LoadCases.Add(thisLoadCase);
        }
        thisLoadCase.IncludeSelfWeight = lc.IncludeSelfWeight;
        // Name is copied even on a match, so a case named dead here becomes Dead if the template
        // spells it that way.
        thisLoadCase.Name = lc.Name;
        thisLoadCase.Duration = lc.Duration;
        thisLoadCase.Psi2 = lc.Psi2;
      }

      foreach (var lc in Model.ULSLoadCombinations)
      {
        var thisLoadCombination = ULSLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
        if (thisLoadCombination == null)
        {
          thisLoadCombination = new LoadCombination();
          ULSLoadCombinations.Add(thisLoadCombination);
        }

        thisLoadCombination.Name = lc.Name;

        foreach (var lcf in lc.LoadCasesAndFactors)
        {
          // Each factor is resolved to this model's own LoadCase object and then matched by
          // reference; an existing factor for that case is overwritten and others in the
          // combination stay. Example: template ULS A with Dead at 1.35 against this model's a
          // with Dead at 1.2 and Live at 1.5 ends as A with Dead at 1.35 and Live at 1.5.
          var loadCase = LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
          var existingLcf = thisLoadCombination.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == loadCase);
          if (existingLcf == null)
          {
            existingLcf = new LoadCaseAndFactor();
            thisLoadCombination.LoadCasesAndFactors.Add(existingLcf);
          }
          existingLcf.LoadCase = loadCase;
          existingLcf.Factor = lcf.Factor;
        }
      }
      // SLS combinations also copy their check flags, limits and Psi2 before merging factors the
      // same way.
      foreach (var lc in Model.SLSLoadCombinations)
      {
        var thisLoadCombination = SLSLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
        if (thisLoadCombination == null)
        {
          thisLoadCombination = new SLSLoadCombination();
          SLSLoadCombinations.Add(thisLoadCombination);
        }

        thisLoadCombination.Name = lc.Name;
        thisLoadCombination.DeflectionCheck = lc.DeflectionCheck;
        thisLoadCombination.DeflectionLimit = lc.DeflectionLimit;
        thisLoadCombination.Psi2 = lc.Psi2;
        thisLoadCombination.CrackWidthCheck = lc.CrackWidthCheck;
        thisLoadCombination.CrackWidthLimit = lc.CrackWidthLimit;
        thisLoadCombination.RelativeStressLimit = lc.RelativeStressLimit;
        thisLoadCombination.RelativeStressCheck = lc.RelativeStressCheck;
        thisLoadCombination.FinalDeflectionCheck = lc.FinalDeflectionCheck;

        foreach (var lcf in lc.LoadCasesAndFactors)
        {
          var loadCase = LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
          var existingLcf = thisLoadCombination.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == loadCase);
          if (existingLcf == null)
          {
            existingLcf = new LoadCaseAndFactor();
            thisLoadCombination.LoadCasesAndFactors.Add(existingLcf);
          }
          existingLcf.LoadCase = loadCase;
          existingLcf.Factor = lcf.Factor;
        }
      }
      // Fire combinations merge exactly like ULS combinations.
      foreach (var lc in Model.FireLoadCombinations)
      {
        var thisLoadCombination = FireLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
        if (thisLoadCombination == null)
        {
          thisLoadCombination = new LoadCombination();
          FireLoadCombinations.Add(thisLoadCombination);
        }

        thisLoadCombination.Name = lc.Name;

        foreach (var lcf in lc.LoadCasesAndFactors)
        {
          var loadCase = LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
          var existingLcf = thisLoadCombination.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == loadCase);
          if (existingLcf == null)
          {
            existingLcf = new LoadCaseAndFactor();
            thisLoadCombination.LoadCasesAndFactors.Add(existingLcf);
          }
          existingLcf.LoadCase = loadCase;
          existingLcf.Factor = lcf.Factor;
        }
      }
    }

    /// <summary>
    /// Forwards a part's change with the part as sender, not this model.
    /// </summary>
    private void _PropertiesChangedEvent(object? sender, EventArgs e)
    {
      PropertiesChangedEvent?.Invoke(sender, e);
    }
    /// <summary>
    /// Forwards a load case change with its original sender, then reports it again as
    /// LoadCasesChangedEvent from this model.
    /// </summary>
    private void LoadCase_PropertiesChangedEvent(object? sender, EventArgs e)
    {
      PropertiesChangedEvent?.Invoke(sender, e);
      LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }
}

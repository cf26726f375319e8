/*
 * Holds one structural model: its load cases, supports, three groups of load combinations, member
 * properties and four settings objects, and relays their change notifications to its own
 * listeners. Every child is assigned through a property setter that unsubscribes from the old
 * child, subscribes to the new one and then raises PropertiesChangedEvent, so whoever listens to
 * the model hears about edits anywhere below it. Query methods flatten loads across all load cases
 * or find the smallest and largest positions used. LoadTemplate merges settings, load cases and
 * combinations from another model by case-insensitive name, and it must merge load cases before
 * combinations because each combination looks up its load cases by name in this model.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DaldaVo.Library.V4.Models;

/// <summary>
/// Every child property is backed by a nullable field but never stays null after construction: the
/// constructor fills each one, setters reject null, and getters throw NullReferenceException if a
/// field were still empty.
/// </summary>
public class DaldaVoModel : ISaveableDaldaVoModel
{
    private DaldaVo.Library.V4.Models.Loads.LoadCaseCollection? _loadCases;
    private DaldaVo.Library.V4.Models.Supports.SupportCollection? _supports;
    private PropertyChangedCollection<DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination>? _ulsLoadCombinations;
    private PropertyChangedCollection<DaldaVo.Library.V4.Models.LoadCombinations.SLSLoadCombination>? _slsLoadCombinations;
    private PropertyChangedCollection<DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination>? _fireLoadCombinations;
    /// <summary>
    /// Backs the ColumnProperties property despite its field name.
    /// </summary>
    private DaldaVo.Library.V4.Models.ColumnProperties.ColumnProperties? _beamProperties;
    private DaldaVo.Library.V4.Models.Settings.DesignSettings? _designSettings;
    private DaldaVo.Library.V4.Models.Settings.BucklingSettings? _bucklingSettings;
    private DaldaVo.Library.V4.Models.Settings.DocumentationSettings? _documentationSettings;
    private DaldaVo.Library.V4.Models.Settings.FireSettings? _fireSettings;

    /// <summary>
    /// Get-only and fixed at 4 for every instance of this class, whatever a serialized document
    /// contains.
    /// </summary>
    public int Version { get; } = 4;

    /// <summary>
    /// Assigns through the setters rather than the fields, so each new child is subscribed to at
    /// once. The change events raised here reach no one, because nothing can have subscribed before
    /// the constructor returns. ColumnProperties starts as SteelColumnProperties, and only
    /// DesignSettings depends on the design code passed in.
    /// </summary>
    public DaldaVoModel(DaldaVo.Library.V4.Enums.DesignCode designCode)
    {
        this.LoadCases = new DaldaVo.Library.V4.Models.Loads.LoadCaseCollection();
        this.Supports = new DaldaVo.Library.V4.Models.Supports.SupportCollection();
        this.ULSLoadCombinations = new PropertyChangedCollection<DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination>();
        this.SLSLoadCombinations = new PropertyChangedCollection<DaldaVo.Library.V4.Models.LoadCombinations.SLSLoadCombination>();
        this.FireLoadCombinations = new PropertyChangedCollection<DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination>();
        this.DesignSettings = new DaldaVo.Library.V4.Models.Settings.DesignSettings(designCode);
        this.FireSettings = new DaldaVo.Library.V4.Models.Settings.FireSettings();
        this.ColumnProperties = new DaldaVo.Library.V4.Models.ColumnProperties.SteelColumnProperties();
        this.BucklingSettings = new DaldaVo.Library.V4.Models.Settings.BucklingSettings();
        this.DocumentationSettings = new DaldaVo.Library.V4.Models.Settings.DocumentationSettings();
    }

    /// <summary>
    /// The deserializer uses this constructor, so it starts from a complete Eurocode default model
    /// and then replaces children through the setters, which moves the event subscriptions over to
    /// the loaded objects.
    /// </summary>
    [JsonConstructor]
    public DaldaVoModel()
        : this(DaldaVo.Library.V4.Enums.DesignCode.Eurocode)
    {
    }

    /// <summary>
    /// Unlike the other child properties, load case changes go through
    /// LoadCase_PropertiesChangedEvent, which also raises LoadCasesChangedEvent.
    /// </summary>
    public DaldaVo.Library.V4.Models.Loads.LoadCaseCollection LoadCases
    {
        // Throws only if the field was never set, which the constructor prevents.
        get => this._loadCases ?? throw new System.NullReferenceException("LoadCases is not instantiated");
        set
        {
            // Null is rejected before anything is unsubscribed, so a failed assignment leaves the
            // current collection and its subscription untouched.
            if (value == null)
                throw new System.ArgumentNullException("LoadCases");
            // Reassigning the current collection returns early, which avoids a second subscription
            // to it and a spurious change event.
            if (value == this._loadCases)
                return;
            // Unsubscribing first stops the replaced collection from still raising events through
            // this model.
            if (this._loadCases != null)
                this.LoadCases.PropertiesChangedEvent -= new System.EventHandler<System.EventArgs>(this.LoadCase_PropertiesChangedEvent);
            this._loadCases = value;
            this.LoadCases.PropertiesChangedEvent += new System.EventHandler<System.EventArgs>(this.LoadCase_PropertiesChangedEvent);
            // Listeners to LoadCasesChangedEvent hear first, then PropertiesChangedEvent; both
            // receive this model as sender.
            EventHandler<EventArgs>? loadCasesChangedEvent = this.LoadCasesChangedEvent;
            if (loadCasesChangedEvent != null)
                loadCasesChangedEvent((object)this, System.EventArgs.Empty);
            EventHandler<EventArgs>? changedEvent = this.PropertiesChangedEvent;
            if (changedEvent == null)
                return;
            changedEvent((object)this, System.EventArgs.Empty);
        }
    }

    /// <summary>
    /// ULS combinations; their changes reach listeners through _PropertiesChangedEvent with the
    /// combination collection's own sender.
    /// </summary>
    public PropertyChangedCollection<DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination> ULSLoadCombinations
    {
        get => this._ulsLoadCombinations ?? throw new System.NullReferenceException("ULSLoadCombinations is not instantiated");
        set
        {
            if (value == null)
                throw new System.ArgumentNullException("ULSLoadCombinations");
            // An equal value returns early, so no duplicate handler is added and no event is
            // raised.
            if (value == this._ulsLoadCombinations)
                return;
            // The old collection is unsubscribed only when one exists, which is not the case
            // during construction.
            if (this._ulsLoadCombinations != null)
                this.ULSLoadCombinations.PropertiesChangedEvent -= new System.EventHandler<System.EventArgs>(this._PropertiesChangedEvent);
            this._ulsLoadCombinations = value;
            this.ULSLoadCombinations.PropertiesChangedEvent += new System.EventHandler<System.EventArgs>(this._PropertiesChangedEvent);
            EventHandler<EventArgs>? changedEvent = this.PropertiesChangedEvent;
            if (changedEvent == null)
                return;
            changedEvent((object)this, System.EventArgs.Empty);
        }
    }

    /// <summary>
    /// SLS combinations, handled exactly like the ULS ones; GetAllLoadCombinations exposes them as
    /// LoadCombination items.
    /// </summary>
    public PropertyChangedCollection<DaldaVo.Library.V4.Models.LoadCombinations.SLSLoadCombination> SLSLoadCombinations
    {
        get => this._slsLoadCombinations ?? throw new System.NullReferenceException("SLSLoadCombinations is not instantiated");
        set
        {
            if (value == null)
                throw new System.ArgumentNullException("SLSLoadCombinations");
            if (value == this._slsLoadCombinations)
                return;
            if (this._slsLoadCombinations != null)
                this.SLSLoadCombinations.PropertiesChangedEvent -= new System.EventHandler<System.EventArgs>(this._PropertiesChangedEvent);
            this._slsLoadCombinations = value;
            this.SLSLoadCombinations.PropertiesChangedEvent += new System.EventHandler<System.EventArgs>(this._PropertiesChangedEvent);
            EventHandler<EventArgs>? changedEvent = this.PropertiesChangedEvent;
            if (changedEvent == null)
                return;
            changedEvent((object)this, System.EventArgs.Empty);
        }
    }

    /// <summary>
    /// Fire combinations, handled exactly like the ULS ones.
    /// </summary>
    public PropertyChangedCollection<DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination> FireLoadCombinations
    {
        get => this._fireLoadCombinations ?? throw new System.NullReferenceException("FireLoadCombinations is not instantiated");
        set
        {
            if (value == null)
                throw new System.ArgumentNullException("FireLoadCombinations");
            if (value == this._fireLoadCombinations)
                return;
            if (this._fireLoadCombinations != null)
                this.FireLoadCombinations.PropertiesChangedEvent -= new System.EventHandler<System.EventArgs>(this._PropertiesChangedEvent);
            this._fireLoadCombinations = value;
            this.FireLoadCombinations.PropertiesChangedEvent += new System.EventHandler<System.EventArgs>(this._PropertiesChangedEvent);
            EventHandler<EventArgs>? changedEvent = this.PropertiesChangedEvent;
            if (changedEvent == null)
                return;
            changedEvent((object)this, System.EventArgs.Empty);
        }
    }

    /// <summary>
    /// Supports forward their changes through _PropertiesChangedEvent; GetMaxLocation and
    /// GetMinLocation read their extent.
    /// </summary>
    public DaldaVo.Library.V4.Models.Supports.SupportCollection Supports
    {
        get => this._supports ?? throw new System.NullReferenceException("Supports is not instantiated");
        set
        {
            if (value == null)
                throw new System.ArgumentNullException("Supports");
            if (value == this._supports)
                return;
            if (this._supports != null)
                this.Supports.PropertiesChangedEvent -= new System.EventHandler<System.EventArgs>(this._PropertiesChangedEvent);
            this._supports = value;
            this.Supports.PropertiesChangedEvent += new System.EventHandler<System.EventArgs>(this._PropertiesChangedEvent);
            EventHandler<EventArgs>? changedEvent = this.PropertiesChangedEvent;
            if (changedEvent == null)
                return;
            changedEvent((object)this, System.EventArgs.Empty);
        }
    }

    /// <summary>
    /// From here on, setters check for null in the assignment line itself instead of before
    /// unsubscribing.
    /// </summary>
    public DaldaVo.Library.V4.Models.ColumnProperties.ColumnProperties ColumnProperties
    {
        get => this._beamProperties ?? throw new System.NullReferenceException("ColumnProperties is not instantiated");
        set
        {
            if (value == this._beamProperties)
                return;
            if (this._beamProperties != null)
                ColumnProperties.PropertiesChangedEvent -= new System.EventHandler<System.EventArgs>(this._PropertiesChangedEvent);
            // A null value throws ArgumentNullException here instead of being stored.
            this._beamProperties = value ?? throw new System.ArgumentNullException("ColumnProperties");
            ColumnProperties.PropertiesChangedEvent += new System.EventHandler<System.EventArgs>(this._PropertiesChangedEvent);
            EventHandler<EventArgs>? changedEvent = this.PropertiesChangedEvent;
            if (changedEvent == null)
                return;
            changedEvent((object)this, System.EventArgs.Empty);
        }
    }

    /// <summary>
    /// The constructor seeds this from the design code; LoadTemplate can replace it with another
    /// model's instance.
    /// </summary>
    public DaldaVo.Library.V4.Models.Settings.DesignSettings DesignSettings
    {
        get => this._designSettings ?? throw new System.NullReferenceException("DesignSettings is not instantiated");
        set
        {
            if (value == this._designSettings)
                return;
            if (this._designSettings != null)
                DesignSettings.PropertiesChangedEvent -= new System.EventHandler<System.EventArgs>(this._PropertiesChangedEvent);
            // The setter stores the object it is given, so an instance assigned from another model
            // stays shared with that model.
            this._designSettings = value ?? throw new System.ArgumentNullException("DesignSettings");
            DesignSettings.PropertiesChangedEvent += new System.EventHandler<System.EventArgs>(this._PropertiesChangedEvent);
            EventHandler<EventArgs>? changedEvent = this.PropertiesChangedEvent;
            if (changedEvent == null)
                return;
            changedEvent((object)this, System.EventArgs.Empty);
        }
    }

    /// <summary>
    /// Buckling settings; changes are relayed through _PropertiesChangedEvent like the other
    /// settings.
    /// </summary>
    public DaldaVo.Library.V4.Models.Settings.BucklingSettings BucklingSettings
    {
        get => this._bucklingSettings ?? throw new System.NullReferenceException("BucklingSettings is not instantiated");
        set
        {
            if (value == this._bucklingSettings)
                return;
            if (this._bucklingSettings != null)
                BucklingSettings.PropertiesChangedEvent -= new System.EventHandler<System.EventArgs>(this._PropertiesChangedEvent);
            this._bucklingSettings = value ?? throw new System.ArgumentNullException("BucklingSettings");
            BucklingSettings.PropertiesChangedEvent += new System.EventHandler<System.EventArgs>(this._PropertiesChangedEvent);
            EventHandler<EventArgs>? changedEvent = this.PropertiesChangedEvent;
            if (changedEvent == null)
                return;
            changedEvent((object)this, System.EventArgs.Empty);
        }
    }

    /// <summary>
    /// Documentation settings; changes are relayed through _PropertiesChangedEvent like the other
    /// settings.
    /// </summary>
    public DaldaVo.Library.V4.Models.Settings.DocumentationSettings DocumentationSettings
    {
        get => this._documentationSettings ?? throw new System.NullReferenceException("DocumentationSettings is not instantiated");
        set
        {
            if (value == this._documentationSettings)
                return;
            if (this._documentationSettings != null)
                DocumentationSettings.PropertiesChangedEvent -= new System.EventHandler<System.EventArgs>(this._PropertiesChangedEvent);
            this._documentationSettings = value ?? throw new System.ArgumentNullException("DocumentationSettings");
            DocumentationSettings.PropertiesChangedEvent += new System.EventHandler<System.EventArgs>(this._PropertiesChangedEvent);
            EventHandler<EventArgs>? changedEvent = this.PropertiesChangedEvent;
            if (changedEvent == null)
                return;
            changedEvent((object)this, System.EventArgs.Empty);
        }
    }

    /// <summary>
    /// Fire settings; LoadTemplate replaces this with the template model's instance.
    /// </summary>
    public DaldaVo.Library.V4.Models.Settings.FireSettings FireSettings
    {
        get => this._fireSettings ?? throw new System.NullReferenceException("FireSettings is not instantiated");
        set
        {
            if (value == this._fireSettings)
                return;
            if (this._fireSettings != null)
                FireSettings.PropertiesChangedEvent -= new System.EventHandler<System.EventArgs>(this._PropertiesChangedEvent);
            this._fireSettings = value ?? throw new System.ArgumentNullException("FireSettings");
            FireSettings.PropertiesChangedEvent += new System.EventHandler<System.EventArgs>(this._PropertiesChangedEvent);
            EventHandler<EventArgs>? changedEvent = this.PropertiesChangedEvent;
            if (changedEvent == null)
                return;
            changedEvent((object)this, System.EventArgs.Empty);
        }
    }

    /// <summary>
    /// Raised when a child is replaced, with this model as sender, and when any child reports a
    /// change, with that child's sender and arguments passed through.
    /// </summary>
    public event System.EventHandler<System.EventArgs>? PropertiesChangedEvent;

    /// <summary>
    /// Raised with this model as sender when the LoadCases collection is replaced or reports a
    /// change of its own.
    /// </summary>
    public event System.EventHandler<System.EventArgs>? LoadCasesChangedEvent;

    /// <summary>
    /// Builds a new list on every call in the order ULS, SLS, fire, so with two ULS, one SLS and no
    /// fire combinations the SLS one is at index 2. The result is a snapshot: later additions to
    /// the model do not appear in it.
    /// </summary>
    public System.Collections.Generic.IReadOnlyList<DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination> GetAllLoadCombinations()
    {
        System.Collections.Generic.List<DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination> loadCombinationList = new System.Collections.Generic.List<DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination>();
        loadCombinationList.AddRange((System.Collections.Generic.IEnumerable<DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination>)this.ULSLoadCombinations);
        loadCombinationList.AddRange((System.Collections.Generic.IEnumerable<DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination>)this.SLSLoadCombinations);
        loadCombinationList.AddRange((System.Collections.Generic.IEnumerable<DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination>)this.FireLoadCombinations);
        return loadCombinationList.AsReadOnly();
    }

    /// <summary>
    /// Collects every position the model uses and returns the largest, or 0.0 when there is nothing
    /// at all. Example: supports spanning 0 to 6, a point load at 3 and a distributed load from 2
    /// to 8 give 8. Normal point loads are not considered.
    /// </summary>
    public double GetMaxLocation()
    {
        List<double> source = new List<double>();
        // The supports' own maximum is asked for only when at least one support exists.
        if (System.Linq.Enumerable.Any<DaldaVo.Library.V4.Models.Supports.Support>((System.Collections.Generic.IEnumerable<DaldaVo.Library.V4.Models.Supports.Support>)this.Supports))
            source.Add(this.Supports.GetMaxLocation());
        foreach (DaldaVo.Library.V4.Models.Loads.LoadCase loadCasesCase in this.LoadCases)
        {
            source.AddRange(System.Linq.Enumerable.Select<DaldaVo.Library.V4.Models.Loads.PointLoad, double>((System.Collections.Generic.IEnumerable<DaldaVo.Library.V4.Models.Loads.PointLoad>)loadCasesCase.PointLoads, (System.Func<DaldaVo.Library.V4.Models.Loads.PointLoad, double>)(item => item.Location)));
            // Both ends of each distributed load are added, so a load reaching past the last
            // support still widens the range.
            System.Collections.Generic.IEnumerable<DaldaVo.Library.V4.Models.Loads.DistributedLoad> distributedLoads = (System.Collections.Generic.IEnumerable<DaldaVo.Library.V4.Models.Loads.DistributedLoad>)loadCasesCase.DistributedLoads;
            source.AddRange(System.Linq.Enumerable.Select<DaldaVo.Library.V4.Models.Loads.DistributedLoad, double>(distributedLoads, (System.Func<DaldaVo.Library.V4.Models.Loads.DistributedLoad, double>)(item => item.Location.Start)));
            source.AddRange(System.Linq.Enumerable.Select<DaldaVo.Library.V4.Models.Loads.DistributedLoad, double>(distributedLoads, (System.Func<DaldaVo.Library.V4.Models.Loads.DistributedLoad, double>)(item => item.Location.End)));
        }
        // With no supports and no loads the list is empty, and 0.0 is returned instead of letting
        // Max throw on an empty sequence.
        return System.Linq.Enumerable.Any<double>((System.Collections.Generic.IEnumerable<double>)source) ? System.Linq.Enumerable.Max((System.Collections.Generic.IEnumerable<double>)source) : 0.0;
    }

    /// <summary>
    /// Mirrors GetMaxLocation with the smallest value; for the same example (supports 0 to 6, point
    /// load at 3, distributed load 2 to 8) it returns 0. An empty model therefore reports the range
    /// 0.0 to 0.0.
    /// </summary>
    public double GetMinLocation()
    {
        List<double> source = new List<double>();
        if (System.Linq.Enumerable.Any<DaldaVo.Library.V4.Models.Supports.Support>((System.Collections.Generic.IEnumerable<DaldaVo.Library.V4.Models.Supports.Support>)this.Supports))
            source.Add(this.Supports.GetMinLocation());
        foreach (DaldaVo.Library.V4.Models.Loads.LoadCase loadCasesCase in this.LoadCases)
        {
            source.AddRange(System.Linq.Enumerable.Select<DaldaVo.Library.V4.Models.Loads.PointLoad, double>((System.Collections.Generic.IEnumerable<DaldaVo.Library.V4.Models.Loads.PointLoad>)loadCasesCase.PointLoads, (System.Func<DaldaVo.Library.V4.Models.Loads.PointLoad, double>)(item => item.Location)));
            System.Collections.Generic.IEnumerable<DaldaVo.Library.V4.Models.Loads.DistributedLoad> distributedLoads = (System.Collections.Generic.IEnumerable<DaldaVo.Library.V4.Models.Loads.DistributedLoad>)loadCasesCase.DistributedLoads;
            source.AddRange(System.Linq.Enumerable.Select<DaldaVo.Library.V4.Models.Loads.DistributedLoad, double>(distributedLoads, (System.Func<DaldaVo.Library.V4.Models.Loads.DistributedLoad, double>)(item => item.Location.Start)));
            source.AddRange(System.Linq.Enumerable.Select<DaldaVo.Library.V4.Models.Loads.DistributedLoad, double>(distributedLoads, (System.Func<DaldaVo.Library.V4.Models.Loads.DistributedLoad, double>)(item => item.Location.End)));
        }
        // Returns 0.0 rather than letting Min throw when the list is empty.
        return System.Linq.Enumerable.Any<double>((System.Collections.Generic.IEnumerable<double>)source) ? System.Linq.Enumerable.Min((System.Collections.Generic.IEnumerable<double>)source) : 0.0;
    }

    /// <summary>
    /// Flattens the point loads of all load cases into one new read-only list, in load case order
    /// and then in each case's own order.
    /// </summary>
    public System.Collections.Generic.IReadOnlyList<DaldaVo.Library.V4.Models.Loads.PointLoad> GetPointLoads()
    {
        List<DaldaVo.Library.V4.Models.Loads.PointLoad> pointLoadList = new List<DaldaVo.Library.V4.Models.Loads.PointLoad>();
        using (IEnumerator<DaldaVo.Library.V4.Models.Loads.LoadCase> enumerator = this.LoadCases.GetEnumerator())
        {
            while (enumerator.MoveNext())
                pointLoadList.AddRange((System.Collections.Generic.IEnumerable<DaldaVo.Library.V4.Models.Loads.PointLoad>)enumerator.Current.PointLoads);
        }
        return pointLoadList.AsReadOnly();
    }

    /// <summary>
    /// Same flattening for normal point loads, which are kept apart from PointLoads and so are not
    /// in GetPointLoads.
    /// </summary>
    public System.Collections.Generic.IReadOnlyList<DaldaVo.Library.V4.Models.Loads.NormalPointLoad> GetNormalPointLoads()
    {
        List<DaldaVo.Library.V4.Models.Loads.NormalPointLoad> normalPointLoadList = new List<DaldaVo.Library.V4.Models.Loads.NormalPointLoad>();
        using (IEnumerator<DaldaVo.Library.V4.Models.Loads.LoadCase> enumerator = this.LoadCases.GetEnumerator())
        {
            while (enumerator.MoveNext())
                normalPointLoadList.AddRange((System.Collections.Generic.IEnumerable<DaldaVo.Library.V4.Models.Loads.NormalPointLoad>)enumerator.Current.NormalPointLoads);
        }
        return normalPointLoadList.AsReadOnly();
    }

    /// <summary>
    /// Same flattening for distributed loads; the list is built afresh on each call.
    /// </summary>
    public System.Collections.Generic.IReadOnlyList<DaldaVo.Library.V4.Models.Loads.DistributedLoad> GetDistributedLoads()
    {
        List<DaldaVo.Library.V4.Models.Loads.DistributedLoad> distributedLoadList = new List<DaldaVo.Library.V4.Models.Loads.DistributedLoad>();
        using (IEnumerator<DaldaVo.Library.V4.Models.Loads.LoadCase> enumerator = this.LoadCases.GetEnumerator())
        {
            while (enumerator.MoveNext())
                distributedLoadList.AddRange((System.Collections.Generic.IEnumerable<DaldaVo.Library.V4.Models.Loads.DistributedLoad>)enumerator.Current.DistributedLoads);
        }
        return distributedLoadList.AsReadOnly();
    }

    /// <summary>
    /// Merges the template into this model without deleting anything: items are matched by name,
    /// ignoring case, updated when found and added when missing, and items only this model has are
    /// kept. Design and fire settings are taken over as the template's own instances, not copies.
    /// Load cases are merged before the combinations so that every case a combination names can be
    /// found here.
    /// </summary>
    public void LoadTemplate(DaldaVoModel Model)
    {
        this.DesignSettings = Model.DesignSettings;
        this.FireSettings = Model.FireSettings;
        foreach (DaldaVo.Library.V4.Models.Loads.LoadCase loadCasesCase in Model.LoadCases)
        {
            // The loop variable is put into a local for the lambda to capture.
            DaldaVo.Library.V4.Models.Loads.LoadCase lcCopy = loadCasesCase;
            DaldaVo.Library.V4.Models.Loads.LoadCase loadCase1 = System.Linq.Enumerable.FirstOrDefault<DaldaVo.Library.V4.Models.Loads.LoadCase>((System.Collections.Generic.IEnumerable<DaldaVo.Library.V4.Models.Loads.LoadCase>)this.LoadCases, (System.Func<DaldaVo.Library.V4.Models.Loads.LoadCase, bool>)(item => string.Equals(item.Name, lcCopy.Name, System.StringComparison.OrdinalIgnoreCase)));
            // A load case with no name match is created empty and added before its fields are set.
            if (loadCase1 == null)
            {
                loadCase1 = new DaldaVo.Library.V4.Models.Loads.LoadCase();
                this.LoadCases.Add(loadCase1);
            }
            loadCase1.IncludeSelfWeight = lcCopy.IncludeSelfWeight;
            // The name is overwritten too, so a match found as "dead" takes the template's
            // spelling "Dead". Only these four fields are copied; the template's loads themselves
            // are not brought over.
            loadCase1.Name = lcCopy.Name;
            loadCase1.Duration = lcCopy.Duration;
            loadCase1.Psi2 = lcCopy.Psi2;
        }
        foreach (DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination ulsLoadCombinations in Model.ULSLoadCombinations)
        {
            DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination lcCopy = ulsLoadCombinations;
            // Combinations are matched by name ignoring case, the same way as load cases.
            DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination loadCombination = System.Linq.Enumerable.FirstOrDefault<DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination>((System.Collections.Generic.IEnumerable<DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination>)this.ULSLoadCombinations, (System.Func<DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination, bool>)(item => string.Equals(item.Name, lcCopy.Name, System.StringComparison.OrdinalIgnoreCase)));
            if (loadCombination == null)
            {
                loadCombination = new DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination();
                this.ULSLoadCombinations.Add(loadCombination);
            }
            loadCombination.Name = lcCopy.Name;
            // For each factor in the template combination, the load case is located in this model,
            // so the entry refers to this model's load case, not the template's.
            foreach (DaldaVo.Library.V4.Models.LoadCombinations.LoadCaseAndFactor loadCasesAndFactor1 in lcCopy.LoadCasesAndFactors)
            {
                // First throws InvalidOperationException if no load case here has that name, which
                // the earlier load case merge normally prevents as long as the template's
                // combinations refer to the template's own load cases.
                DaldaVo.Library.V4.Models.Loads.LoadCase loadCase2 = System.Linq.Enumerable.First<DaldaVo.Library.V4.Models.Loads.LoadCase>((System.Collections.Generic.IEnumerable<DaldaVo.Library.V4.Models.Loads.LoadCase>)this.LoadCases, (System.Func<DaldaVo.Library.V4.Models.Loads.LoadCase, bool>)(item => string.Equals(item.Name, loadCasesAndFactor1.LoadCase.Name, System.StringComparison.OrdinalIgnoreCase)));
                // An existing entry is found by comparing load case objects, so each load case
                // appears at most once per combination through this merge.
                DaldaVo.Library.V4.Models.LoadCombinations.LoadCaseAndFactor loadCasesAndFactor2 = System.Linq.Enumerable.FirstOrDefault<DaldaVo.Library.V4.Models.LoadCombinations.LoadCaseAndFactor>((System.Collections.Generic.IEnumerable<DaldaVo.Library.V4.Models.LoadCombinations.LoadCaseAndFactor>)loadCombination.LoadCasesAndFactors, (System.Func<DaldaVo.Library.V4.Models.LoadCombinations.LoadCaseAndFactor, bool>)(item => item.LoadCase == loadCase2));
                if (loadCasesAndFactor2 == null)
                {
                    loadCasesAndFactor2 = new DaldaVo.Library.V4.Models.LoadCombinations.LoadCaseAndFactor();
                    loadCombination.LoadCasesAndFactors.Add(loadCasesAndFactor2);
                }
                loadCasesAndFactor2.LoadCase = loadCase2;
                // The template factor wins. Example: a template "ULS1" with Dead at 1.35 merged
                // into a local "uls1" with "dead" at 1.2 renames the combination to "ULS1" and
                // sets the factor to 1.35. Entries for load cases not in the template keep their
                // factors.
                loadCasesAndFactor2.Factor = loadCasesAndFactor1.Factor;
            }
        }
        foreach (DaldaVo.Library.V4.Models.LoadCombinations.SLSLoadCombination slsLoadCombination1 in Model.SLSLoadCombinations)
        {
            DaldaVo.Library.V4.Models.LoadCombinations.SLSLoadCombination lcCopy = slsLoadCombination1;
            DaldaVo.Library.V4.Models.LoadCombinations.SLSLoadCombination slsLoadCombination2 = System.Linq.Enumerable.FirstOrDefault<DaldaVo.Library.V4.Models.LoadCombinations.SLSLoadCombination>((System.Collections.Generic.IEnumerable<DaldaVo.Library.V4.Models.LoadCombinations.SLSLoadCombination>)this.SLSLoadCombinations, (System.Func<DaldaVo.Library.V4.Models.LoadCombinations.SLSLoadCombination, bool>)(item => string.Equals(item.Name, lcCopy.Name, System.StringComparison.OrdinalIgnoreCase)));
            if (slsLoadCombination2 == null)
            {
                slsLoadCombination2 = new DaldaVo.Library.V4.Models.LoadCombinations.SLSLoadCombination();
                this.SLSLoadCombinations.Add(slsLoadCombination2);
            }
            // SLS combinations also take over every check flag and limit from the template, in
            // addition to the name and factors.
            slsLoadCombination2.Name = lcCopy.Name;
            slsLoadCombination2.DeflectionCheck = lcCopy.DeflectionCheck;
            slsLoadCombination2.DeflectionLimit = lcCopy.DeflectionLimit;
            slsLoadCombination2.Psi2 = lcCopy.Psi2;
            slsLoadCombination2.CrackWidthCheck = lcCopy.CrackWidthCheck;
            slsLoadCombination2.CrackWidthLimit = lcCopy.CrackWidthLimit;
            slsLoadCombination2.RelativeStressLimit = lcCopy.RelativeStressLimit;
            slsLoadCombination2.RelativeStressCheck = lcCopy.RelativeStressCheck;
            slsLoadCombination2.FinalDeflectionCheck = lcCopy.FinalDeflectionCheck;
            // Factors are merged exactly as for ULS combinations, including the exception when a
            // load case name cannot be found.
            foreach (DaldaVo.Library.V4.Models.LoadCombinations.LoadCaseAndFactor loadCasesAndFactor1 in lcCopy.LoadCasesAndFactors)
            {
                DaldaVo.Library.V4.Models.Loads.LoadCase loadCase = System.Linq.Enumerable.First<DaldaVo.Library.V4.Models.Loads.LoadCase>((System.Collections.Generic.IEnumerable<DaldaVo.Library.V4.Models.Loads.LoadCase>)this.LoadCases, (System.Func<DaldaVo.Library.V4.Models.Loads.LoadCase, bool>)(item => string.Equals(item.Name, loadCasesAndFactor1.LoadCase.Name, System.StringComparison.OrdinalIgnoreCase)));
                DaldaVo.Library.V4.Models.LoadCombinations.LoadCaseAndFactor loadCasesAndFactor2 = System.Linq.Enumerable.FirstOrDefault<DaldaVo.Library.V4.Models.LoadCombinations.LoadCaseAndFactor>((System.Collections.Generic.IEnumerable<DaldaVo.Library.V4.Models.LoadCombinations.LoadCaseAndFactor>)slsLoadCombination2.LoadCasesAndFactors, (System.Func<DaldaVo.Library.V4.Models.LoadCombinations.LoadCaseAndFactor, bool>)(item => item.LoadCase == loadCase));
                if (loadCasesAndFactor2 == null)
                {
                    loadCasesAndFactor2 = new DaldaVo.Library.V4.Models.LoadCombinations.LoadCaseAndFactor();
                    slsLoadCombination2.LoadCasesAndFactors.Add(loadCasesAndFactor2);
                }
                loadCasesAndFactor2.LoadCase = loadCase;
                loadCasesAndFactor2.Factor = loadCasesAndFactor1.Factor;
            }
        }
        // Fire combinations are merged exactly like ULS combinations: name and factors only.
        foreach (DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination loadCombination1 in Model.FireLoadCombinations)
        {
            DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination lcCopy = loadCombination1;
            DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination loadCombination2 = System.Linq.Enumerable.FirstOrDefault<DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination>((System.Collections.Generic.IEnumerable<DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination>)this.FireLoadCombinations, (System.Func<DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination, bool>)(item => string.Equals(item.Name, lcCopy.Name, System.StringComparison.OrdinalIgnoreCase)));
            if (loadCombination2 == null)
            {
                loadCombination2 = new DaldaVo.Library.V4.Models.LoadCombinations.LoadCombination();
                this.FireLoadCombinations.Add(loadCombination2);
            }
            loadCombination2.Name = lcCopy.Name;
            foreach (DaldaVo.Library.V4.Models.LoadCombinations.LoadCaseAndFactor loadCasesAndFactor1 in lcCopy.LoadCasesAndFactors)
            {
                // As in the ULS loop, First throws InvalidOperationException when this model has
                // no load case of that name.
                DaldaVo.Library.V4.Models.Loads.LoadCase loadCase = System.Linq.Enumerable.First<DaldaVo.Library.V4.Models.Loads.LoadCase>((System.Collections.Generic.IEnumerable<DaldaVo.Library.V4.Models.Loads.LoadCase>)this.LoadCases, (System.Func<DaldaVo.Library.V4.Models.Loads.LoadCase, bool>)(item => string.Equals(item.Name, loadCasesAndFactor1.LoadCase.Name, System.StringComparison.OrdinalIgnoreCase)));
                DaldaVo.Library.V4.Models.LoadCombinations.LoadCaseAndFactor loadCasesAndFactor2 = System.Linq.Enumerable.FirstOrDefault<DaldaVo.Library.V4.Models.LoadCombinations.LoadCaseAndFactor>((System.Collections.Generic.IEnumerable<DaldaVo.Library.V4.Models.LoadCombinations.LoadCaseAndFactor>)loadCombination2.LoadCasesAndFactors, (System.Func<DaldaVo.Library.V4.Models.LoadCombinations.LoadCaseAndFactor, bool>)(item => item.LoadCase == loadCase));
                if (loadCasesAndFactor2 == null)
                {
                    loadCasesAndFactor2 = new DaldaVo.Library.V4.Models.LoadCombinations.LoadCaseAndFactor();
                    loadCombination2.LoadCasesAndFactors.Add(loadCasesAndFactor2);
                }
                loadCasesAndFactor2.LoadCase = loadCase;
                loadCasesAndFactor2.Factor = loadCasesAndFactor1.Factor;
            }
        }
    }

    /// <summary>
    /// Relays a child's change unchanged, so listeners see the child as sender, not this model. The
    /// delegate is copied to a local before the null check so an unsubscribe in between cannot
    /// cause a null call.
    /// </summary>
    private void _PropertiesChangedEvent(object? sender, System.EventArgs e)
    {
        EventHandler<EventArgs>? changedEvent = this.PropertiesChangedEvent;
        if (changedEvent == null)
            return;
        changedEvent(sender, e);
    }

    /// <summary>
    /// Handles changes inside the load case collection: PropertiesChangedEvent gets the original
    /// sender and arguments, then LoadCasesChangedEvent is raised with this model as sender and
    /// empty arguments, the same pair and order as when the collection is replaced.
    /// </summary>
    private void LoadCase_PropertiesChangedEvent(object? sender, System.EventArgs e)
    {
        EventHandler<EventArgs>? changedEvent = this.PropertiesChangedEvent;
        if (changedEvent != null)
            changedEvent(sender, e);
        EventHandler<EventArgs>? loadCasesChangedEvent = this.LoadCasesChangedEvent;
        if (loadCasesChangedEvent == null)
            return;
        loadCasesChangedEvent((object)this, System.EventArgs.Empty);
    }
}

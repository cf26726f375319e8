/*
 * Keeps load cases whose names are unique ignoring case, looks cases up by name and creates
 * missing ones on demand. GetLoadGroupOptions builds a choice of load groups from those the cases
 * already use plus new ones, and GetByName and GetLoadGroupByType pick from that list. Add and the
 * item change handler both enforce the name rule, the handler by throwing after any change that
 * leaves two equal names.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models.LoadCases;

internal class LoadCaseCollection : PropertyChangedCollection<LoadCase>
{
    #region Public constructors
    public LoadCaseCollection() { }
    public LoadCaseCollection(IEnumerable<LoadCase> loadCases) : base(loadCases) { }
    #endregion Public constructors

    #region Public methods
    public LoadCase GetByName(string? loadCaseName)
    {
        LoadCase? loadCase;

        // With no name the first case is returned; on an empty collection a default case named
        // "Load case 1" is created and added.
        if (string.IsNullOrEmpty(loadCaseName))
        {
            loadCase = this.FirstOrDefault();
        }
        else
        {
            loadCase = this.FirstOrDefault(item => string.Equals(item.Name, loadCaseName, StringComparison.OrdinalIgnoreCase));
        }

        if (loadCase == null)
        {
            if (string.IsNullOrEmpty(loadCaseName))
            {
                loadCase = new();
            }
            else
            {
                // The new case gets the first PermanentLoad group in the options: an existing
                // group shared with other cases if one is in use, otherwise a fresh one.
                loadCase = new()
                {
                    Name = loadCaseName,
                    LoadGroup = this.GetLoadGroupOptions().First(item => item.Type == LoadGroupType.PermanentLoad)
                };
            }


            this.Add(loadCase);
        }

        return loadCase;
    }

    public LoadGroup GetLoadGroupByType(LoadGroupType loadGrouptype)
    {
        IEnumerable<LoadGroup> loadGroups = this.GetLoadGroupOptions();
        // Last matters: for SnowLoad and VariableLoad the options end with a freshly created
        // group, so those types get a new unshared group, while other types get the last existing
        // group.
        return loadGroups.Last(item => item.Type == loadGrouptype);
    }

    public IEnumerable<LoadGroup> GetLoadGroupOptions()
    {
        List<LoadGroup> loadGroups = new List<LoadGroup>();
        // LoadGroup has no equality override, so Distinct removes only repeated references to the
        // same instance.
        List<LoadGroup> myLoadGroups = new List<LoadGroup>(this.Select(item => item.LoadGroup).Distinct());

        // Results follow enum value order, with existing groups of each type before any new one.
        foreach (LoadGroupType type in Enum.GetValues(typeof(LoadGroupType)))
        {
            foreach (var loadGroup in myLoadGroups.Where(item => item.Type == type))
            {
                loadGroups.Add(loadGroup);
            }

            // SnowLoad and VariableLoad always get an extra new group; other types get one only
            // when no case uses that type yet. Example: cases sharing one PermanentLoad group
            // yield just that group for the permanent type.
            if (!(type == LoadGroupType.SnowLoad ||
                type == LoadGroupType.SnowLoad ||
                type == LoadGroupType.VariableLoad) &&
                loadGroups.Any(item => item.Type == type)) continue;


            LoadGroup newLoadGroup = new()
            {
                Type = type
            };

            loadGroups.Add(newLoadGroup);
        }


        return loadGroups.AsReadOnly();
    }

    public override void Add(LoadCase loadCase)
    {
        if (loadCase == null) throw new ArgumentNullException(nameof(loadCase));

        // Check if LoadCase name is already in return
        if (this.Any(loadcase => string.Equals(loadCase.Name, loadcase.Name, StringComparison.OrdinalIgnoreCase))) throw new Exception("Another load case with the same name already exists");

        base.Add(loadCase);

    }
    #endregion Public methods

    #region Protected methods

    /// <summary>
    /// Find and remove items with same name to ensure that there are no loadcases with same name.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void Item_PropertiesChangedEvent(object? sender, EventArgs e)
    {
        // Checks every pair and throws before forwarding, so a change producing a duplicate name
        // is not passed on; if this runs during LoadCase.Name, that setter restores the old name.
        for (int i = 0; i < this.Count; i++)
        {
            for (int j = i + 1; j < this.Count; j++)
            {
                if (string.Equals(this[i].Name, this[j].Name, StringComparison.OrdinalIgnoreCase)) throw new Exception("Two are more loadcases has the same name");
            }
        }

        base.Item_PropertiesChangedEvent(sender, e);
    }
    #endregion Protected methods
}

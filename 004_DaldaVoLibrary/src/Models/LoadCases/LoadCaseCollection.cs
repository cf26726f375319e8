using DaldaVo.Library.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.Library.Models.LoadCases
{
    /// <summary>
    /// A load case collection that keeps names unique, ignoring case, on Add, AddRange and on every
    /// property change of an item.
    /// </summary>
    public class LoadCaseCollection : PropertyChangedCollection<LoadCase>
    {
        public LoadCaseCollection()
        {
        }
        public LoadCaseCollection(IEnumerable<LoadCase> loadCases) : base(loadCases)
        {
        }
        /// <summary>
        /// Gets a load case by its name.
        /// If the load case is not stored, a new load case is initiated and stored in the collection.
        /// The new load case is set to as permanent if no name is given.
        /// </summary>
        /// <param name="loadCaseName">The name of the load case</param>
        /// <returns></returns>
        public LoadCase GetByName(string loadCaseName)
        {
            // Checks whether the load case is already within the collection
            LoadCase loadCase;
            // With no name, the first case is returned whatever its name, and a new default case
            // is created only when the collection is empty.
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
                    // A new default case is named "Load case 1" and Add throws if that name is
                    // already taken in another casing; this can only happen on an empty
                    // collection, so it never throws here.
                    loadCase = new LoadCase();
                }
                else
                {
                    // Else a new load case is initiated using the permanent LoadGroup
                    loadCase = new LoadCase()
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
            var loadGroups = this.GetLoadGroupOptions();
            // Last prefers the newly created group of that type when one was appended, otherwise
            // the last existing group of that type; it throws only if the enum value has no
            // options.
            var item = loadGroups.Last(item => item.Type == loadGrouptype);
            return item;
        }
        /// <summary>
        /// Lists existing distinct groups in enum order, each type followed by one new empty group;
        /// Snow, Wind, Variable and Accidental get a new group only when none exists.
        /// </summary>
        public IEnumerable<LoadGroup> GetLoadGroupOptions()
        {
            List<LoadGroup> list = new();

            // Gets all unique loadgroups
            var uniqueLoadGroups = new List<LoadGroup>(this.Select(item => item.LoadGroup).Distinct());

            // Then for each loadgroup type
            foreach (LoadGroupType type in Enum.GetValues(typeof(LoadGroupType)))
            {
                // Gets load groups with the current type
                foreach (var item in uniqueLoadGroups.Where(item => item.Type == type))
                {
                    list.Add(item);
                }
                // If type is SnowLoad, WindLoad, VariableLoad, or AccidentalLoad and a load group of that type already exists, no new load group is added
                if (type is LoadGroupType.SnowLoad or LoadGroupType.WindLoad or LoadGroupType.VariableLoad or LoadGroupType.AccidentalLoad && list.Any(item => item.Type == type))
                    continue;

                // Example: two existing PermanentLoad groups give three PermanentLoad options, the
                // last one being new.
                list.Add(new LoadGroup() { Type = type });
            }
            // Makes collection read-only
            return list.AsReadOnly();
        }
        public override void Add(LoadCase loadCase)
        {
            if (loadCase == null)
                throw new ArgumentNullException(nameof(loadCase));
            if (this.Any(loadcase => string.Equals(loadCase.Name, loadcase.Name, StringComparison.OrdinalIgnoreCase)))
                throw new Exception("Another load case with the same name already exists");
            base.Add(loadCase);
        }

        public override void AddRange(IEnumerable<LoadCase> loadCases)
        {
            // Materialised once so the input is enumerated a single time for both checks and the
            // insert.
            var loadCasesList = new List<LoadCase>(loadCases);

            // Check loadCases
            for (int i = 0; i < loadCasesList.Count; i++)
            {
                for (int j = i + 1; j < loadCasesList.Count; j++)
                {
                    // Duplicates inside the batch are checked pairwise first, then against the
                    // collection, so nothing is added unless the whole batch passes.
                    if (string.Equals(loadCasesList[i].Name, loadCasesList[j].Name, StringComparison.OrdinalIgnoreCase))
                        throw new Exception("Another load case with the same name already exists");
                }
            }

            // Now check against already created loadCases
            if (this.Any(existing => loadCasesList.Any(loadCase => string.Equals(existing.Name, loadCase.Name, StringComparison.OrdinalIgnoreCase))))
                throw new Exception("Another load case with the same name already exists");

            base.AddRange(loadCasesList);
        }

        /// <summary>
        /// A rename that collides throws here, after the item already holds the new name; the
        /// load case then puts its old name back.
        /// </summary>
        protected override void Item_PropertiesChangedEvent(object sender, EventArgs e)
        {
            for (int i = 0; i < this.Count; i++)
            {
                for (int j = i + 1; j < this.Count; j++)
                {
                    if (string.Equals(this[i].Name, this[j].Name, StringComparison.OrdinalIgnoreCase))
                        throw new Exception("Two are more loadcases has the same name");
                }
            }

            // Forwarded only when every pair of names differs.
            base.Item_PropertiesChangedEvent(sender, e);
        }
    }
}

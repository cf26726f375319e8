/*
 * Swedish variant, where wind load has two possible durations depending on whether it leads the
 * combination. The overrides from the base ignore leading status: the string lists both durations
 * for wind, and the single lookup takes the highest listed one. Extra overloads take an optional
 * leading load case type and mark an item as leading when its type equals it, then ask the table
 * for the matching row; the list form takes the highest of those. A duration preset on the input
 * always wins.
 */
using MeltaZo.Library.Enums;
using MeltaZo.Library.Extensions;
using MeltaZo.Library.Models;
using MeltaZo.Library.NationalAnnex.Sweden;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeltaZo.Library.Services.RecommendedLoadDuration
{
    public class RecommendedLoadDurationGenerator_SSNA : RecommendedLoadDurationGenerator
    {
        private Table2_2SSNA_LoadDurationAssignment _table2_2SSNA_LoadDurationAssignment { get; } = new();

        public override string GetLoadDurationString(ILoadCaseTypeDuration loadCaseType)
        {
            if (loadCaseType.LoadDuration != null)
            {
                return loadCaseType.LoadDuration.Value.DescriptionString();
            }

            var list = _table2_2SSNA_LoadDurationAssignment.GetLoadDurations(loadCaseType.LoadCaseType);
            if (list.Count == 1)
            {
                return list.First().DescriptionString();
            }
            else if (list.Count == 2)
            {
                // Sorting by descending numeric value puts the two wind durations in a fixed order
                // before they are joined as "A / B".
                list = list.OrderByDescending(item => ((int)item)).ToList();
                return $"{list[0].DescriptionString()} / {list[1].DescriptionString()}";
            }
            else
            {
                throw new Exception();
            }
        }

        public override LoadDuration GetLoadDuration(ILoadCaseTypeDuration loadCaseType)
        {
            if (loadCaseType.LoadDuration != null)
            {
                return loadCaseType.LoadDuration.Value;
            }

            // Without leading information, a type with two rows (wind) resolves to whichever of
            // its two durations has the greater enum value.
            var heighestLoadDuration = _table2_2SSNA_LoadDurationAssignment.GetLoadDurations(loadCaseType.LoadCaseType).OrderBy(item => item).Last();
            return heighestLoadDuration;
        }

        /// <summary>
        /// When only one argument is given, a call still binds to the base or overriding
        /// single-argument method, because C# prefers the candidate that needs no omitted optional
        /// parameter; the leading-aware path runs only when the second argument is passed.
        /// </summary>
        public LoadDuration GetLoadDuration(IEnumerable<LoadCaseType> loadCaseTypes, LoadCaseType? leadingLoadCaseType = null)
        {
            return GetLoadDuration(loadCaseTypes.Select(x => new LoadCaseTypeDuration(x, null)), leadingLoadCaseType);
        }

        public LoadDuration GetLoadDuration(LoadCaseType loadCaseType, LoadCaseType? leadingLoadCaseType = null)
        {
            return GetLoadDuration(new LoadCaseTypeDuration(loadCaseType, null), leadingLoadCaseType);
        }

        public LoadDuration GetLoadDuration(IEnumerable<ILoadCaseTypeDuration> loadCaseTypes, LoadCaseType? leadingLoadCaseType = null)
        {
            if (!loadCaseTypes.Any())
            {
                return LoadDuration.Permanent;
            }

            List<LoadDuration> list = new List<LoadDuration>();
            foreach (ILoadCaseTypeDuration item in loadCaseTypes)
            {
                // Passing the leading type explicitly routes each item to the leading-aware lookup
                // below rather than to the override.
                var ld = GetLoadDuration(item, leadingLoadCaseType);
                list.Add(ld);
            }

            var heighestLoadDuration = list.OrderBy(item => item).Last();
            return heighestLoadDuration;
        }

        public LoadDuration GetLoadDuration(ILoadCaseTypeDuration loadCaseType, LoadCaseType? leadingLoadCaseType = null)
        {
            if (loadCaseType.LoadDuration != null)
            {
                return loadCaseType.LoadDuration.Value;
            }

            bool leadingVariableLoad = false;
            // With no leading type every item counts as non-leading, so wind gives ShortTerm here,
            // unlike the override, which takes the greater-valued of wind's two rows.
            if (leadingLoadCaseType != null)
            {
                // Example: with leading type WindLoad, a WindLoad item gives true and the
                // Instantaneous row; a SnowLoad item gives false, which the table ignores because
                // snow has one row.
                leadingVariableLoad = loadCaseType.LoadCaseType == leadingLoadCaseType;
            }

            return _table2_2SSNA_LoadDurationAssignment.GetLoadDuration(loadCaseType.LoadCaseType, leadingVariableLoad);
        }
    }
}

/*
 * Base class for picking recommended load durations for one annex variant; static factories return
 * the Danish, Swedish or general EN subclass. Convenience overloads wrap bare load case types in
 * LoadCaseTypeDuration with no preset duration and funnel into the abstract single-item lookup.
 * The list overload combines the results by taking the highest duration.
 */
using MeltaZo.Library.Enums;
using MeltaZo.Library.Models;
using System.Collections.Generic;
using System.Linq;

namespace MeltaZo.Library.Services.RecommendedLoadDuration
{
    public abstract class RecommendedLoadDurationGenerator
    {
        public static RecommendedLoadDurationGenerator CreateDKNA()
        {
            return new RecommendedLoadDurationGenerator_DKNA();
        }

        public static RecommendedLoadDurationGenerator CreateSSNA()
        {
            return new RecommendedLoadDurationGenerator_SSNA();
        }

        public static RecommendedLoadDurationGenerator CreateEN()
        {
            return new RecommendedLoadDurationGenerator_EN();
        }

        public string GetLoadDurationString(LoadCaseType loadCaseType)
        {
            return GetLoadDurationString(new LoadCaseTypeDuration(loadCaseType, null));
        }

        public LoadDuration GetLoadDuration(LoadCaseType loadCaseType)
        {
            return GetLoadDuration(new LoadCaseTypeDuration(loadCaseType, null));
        }

        public LoadDuration GetLoadDuration(IEnumerable<LoadCaseType> loadCaseTypes)
        {
            return GetLoadDuration(loadCaseTypes.Select(x => new LoadCaseTypeDuration(x, null)));
        }

        public LoadDuration GetLoadDuration(IEnumerable<ILoadCaseTypeDuration> loadCaseTypes)
        {
            // An empty set yields Permanent rather than throwing.
            if (!loadCaseTypes.Any())
            {
                return LoadDuration.Permanent;
            }

            // Ordering follows the enum's underlying values, so the last element has the greatest
            // value; which duration that is depends on how LoadDuration is numbered.
            var heighestLoadDuration = loadCaseTypes.Select(x => GetLoadDuration(x)).ToList().OrderBy(item => item).Last();
            return heighestLoadDuration;
        }

        public abstract string GetLoadDurationString(ILoadCaseTypeDuration loadCaseType);
        public abstract LoadDuration GetLoadDuration(ILoadCaseTypeDuration loadCaseType);
    }
}

/*
 * General EN variant of the load duration lookup, using the table from the Eurocode1995 namespace
 * instead of an annex table; a duration preset on the input is returned unchanged.
 */
using MeltaZo.Library.Enums;
using MeltaZo.Library.Eurocode1995;
using MeltaZo.Library.Extensions;
using MeltaZo.Library.Models;

namespace MeltaZo.Library.Services.RecommendedLoadDuration
{
    public class RecommendedLoadDurationGenerator_EN : RecommendedLoadDurationGenerator
    {
        private Table2_2_LoadDurationAssignment _table2_2_LoadDurationAssignment { get; } = new();

        public override string GetLoadDurationString(ILoadCaseTypeDuration loadCaseType)
        {
            return GetLoadDuration(loadCaseType).DescriptionString();
        }

        public override LoadDuration GetLoadDuration(ILoadCaseTypeDuration loadCaseType)
        {
            // The table is consulted only when no duration is set, and the description string is
            // built from whichever value results.
            if (loadCaseType.LoadDuration != null)
            {
                return loadCaseType.LoadDuration.Value;
            }

            return _table2_2_LoadDurationAssignment.GetLoadDuration(loadCaseType.LoadCaseType);
        }
    }
}

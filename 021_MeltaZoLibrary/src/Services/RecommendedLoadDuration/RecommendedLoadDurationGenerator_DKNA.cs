/*
 * Danish variant: a duration already set on the input wins; otherwise the Danish table supplies
 * one, and the string form is that duration's description.
 */
using MeltaZo.Library.Enums;
using MeltaZo.Library.Extensions;
using MeltaZo.Library.Models;
using MeltaZo.Library.NationalAnnex.Denmark;

namespace MeltaZo.Library.Services.RecommendedLoadDuration
{
    public class RecommendedLoadDurationGenerator_DKNA : RecommendedLoadDurationGenerator
    {
        private Table2_2DKNA_LoadDurationAssignment _table2_2DKNA_LoadDurationAssignment { get; } = new();

        public override string GetLoadDurationString(ILoadCaseTypeDuration loadCaseType)
        {
            return GetLoadDuration(loadCaseType).DescriptionString();
        }

        public override LoadDuration GetLoadDuration(ILoadCaseTypeDuration loadCaseType)
        {
            // An explicit LoadDuration overrides the table, so a caller can pin the value for a
            // single load case.
            if (loadCaseType.LoadDuration != null)
            {
                return loadCaseType.LoadDuration.Value;
            }

            return _table2_2DKNA_LoadDurationAssignment.GetLoadDuration(loadCaseType.LoadCaseType);
        }
    }
}

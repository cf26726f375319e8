/*
 * Pairs a load case type with an optional load duration through the shared interface. Both values
 * are fixed at construction, and the duration defaults to null when omitted.
 */
using MeltaZo.Library.Enums;

namespace MeltaZo.Library.Models
{
    public class LoadCaseTypeDuration : ILoadCaseTypeDuration
    {
        public LoadCaseTypeDuration(LoadCaseType loadCaseType, LoadDuration? loadDuration = null)
        {
            LoadCaseType = loadCaseType;
            LoadDuration = loadDuration;
        }

        public LoadCaseType LoadCaseType { get; }
        public LoadDuration? LoadDuration { get; }
    }
}

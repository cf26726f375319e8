/*
 * Exposes a load case type together with a nullable load duration.
 */
using MeltaZo.Library.Enums;

namespace MeltaZo.Library.Models
{
    public interface ILoadCaseTypeDuration
    {
        LoadCaseType LoadCaseType { get; }
        LoadDuration? LoadDuration { get; }
    }

}

/*
 * Compares load case types by their ShortDescription text, so grouped members such as two live
 * categories, or both dead loads, count as the same kind.
 */
using MeltaZo.Library.Extensions;

namespace MeltaZo.Library.Enums
{
    internal static class LoadCaseTypeExtensions
    {
        internal static bool EqualShortDescription(this LoadCaseType loadCaseType, LoadCaseType loadCaseType1)
        {
            return loadCaseType.ShortDescriptionString() == loadCaseType1.ShortDescriptionString();
        }
        internal static bool IsLiveShortDescription(this LoadCaseType loadCaseType)
        {
            return loadCaseType.ShortDescriptionString() == "Live";
        }
    }
}

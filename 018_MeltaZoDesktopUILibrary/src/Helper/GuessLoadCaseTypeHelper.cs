/*
 * Forwards an object name unchanged to the core library's helper that guesses its load case type.
 */
using MeltaZo.Library.Enums;

namespace MeltaZo.DesktopUI.Library.Helper {
    public static class GuessLoadCaseTypeHelper {
        public static LoadCaseType GetLoadCaseTypeFromName(string objectName) {
            return MeltaZo.Library.Helper.GuessLoadCaseTypeHelper.GetLoadCaseTypeFromName(objectName);
        }
    }
}

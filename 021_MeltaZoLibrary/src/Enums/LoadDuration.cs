/*
 * Load duration classes whose ShortDescription holds a one-letter code;
 * Table2_2_LoadDurationAssignment maps each LoadCaseType except Unknown to one of them.
 */
using System.ComponentModel;

namespace MeltaZo.Library.Enums
{
    public enum LoadDuration
    {
        [Description("Permanent")][ShortDescription("P")] Permanent,
        [Description("Long terms")][ShortDescription("L")] LongTerms,
        [Description("Medium term")][ShortDescription("M")] MediumTerm,
        [Description("Short term")][ShortDescription("S")] ShortTerm,
        [Description("Instantaneous")][ShortDescription("I")] Instantaneous
    }
}

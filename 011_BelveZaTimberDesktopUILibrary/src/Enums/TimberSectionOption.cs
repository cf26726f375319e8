/*
 * Timber section kinds with fixed explicit values; Unknown is zero, the enum's default.
 */
namespace BelveZa.Timber.DesktopUI.Library.Enums
{
    internal enum TimberSectionOption
    {
        Unknown = 0,
        All = 1,
        Glulam = 2,
        Solid = 3,
        SawCut = 4,
        Planed = 5,
        Circular = 6,
        LVL = 7
    }
}

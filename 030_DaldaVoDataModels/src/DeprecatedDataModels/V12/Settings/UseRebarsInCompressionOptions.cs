/*
 * Compression rebar option with explicit values; Auto, at 0, is the default.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Settings
{
    internal enum UseRebarsInCompressionOptions
    {
        Auto = 0,
        Yes = 1,
        No = 2,
    }
}

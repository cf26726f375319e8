/*
 * Compression rebar option; Auto is 0 by position and so is the default.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Settings
{
    internal enum UseRebarsInCompressionOptions
    {
        Auto,
        Yes,
        No
    }
}

/*
 * Chooses whether compression rebars count; Auto is 0 and so is the default.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Settings
{
    internal enum UseRebarsInCompressionOptions
    {
        Auto,
        Yes,
        No
    }
}

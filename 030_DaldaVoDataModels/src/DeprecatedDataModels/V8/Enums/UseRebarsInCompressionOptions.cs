/*
 * Three-way V8 setting for rebars in compression: Auto, Yes or No, valued 0 to 2.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;
internal enum UseRebarsInCompressionOptions
{
    Auto,
    Yes,
    No
}

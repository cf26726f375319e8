/*
 * Three-way setting for rebars in compression: Auto, Yes or No, valued 0 to 2.
 */
namespace DaldaVo.DataModels.Settings;
public enum UseRebarsInCompressionOptions
{
    Auto,
    Yes,
    No,
}

/*
 * Snow load range options numbered 0 to 2 in declaration order.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Settings
{
    internal enum CharacteristicSnowLoadOptions
    {
        Between1_2,
        Between2_3,
        Above3,
    }
}

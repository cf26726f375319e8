/*
 * Snow load range options, implicitly numbered 0 to 2 in declaration order.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Settings
{
    internal enum CharacteristicSnowLoadOptions
    {
        Between1_2,
        Between2_3,
        Above3,
    }
}

/*
 * Concrete aggregate kinds for V7 data, valued 0 and 1 in declaration order.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Enums;
internal enum ConcreteAggregate
{
    Siliceous,
    Calcareous,
}

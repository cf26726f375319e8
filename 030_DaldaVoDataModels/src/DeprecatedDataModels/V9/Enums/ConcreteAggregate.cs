/*
 * Concrete aggregate kinds for V9 data, valued 0 and 1 in declaration order.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;
internal enum ConcreteAggregate
{
    Siliceous,
    Calcareous,
}

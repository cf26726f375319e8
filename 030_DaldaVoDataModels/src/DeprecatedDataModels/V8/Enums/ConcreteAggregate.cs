/*
 * Concrete aggregate kinds for V8 data, valued 0 and 1 in declaration order.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;
internal enum ConcreteAggregate
{
    Siliceous,
    Calcareous,
}

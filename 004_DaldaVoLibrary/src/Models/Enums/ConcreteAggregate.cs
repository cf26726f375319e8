/*
 * Names the two kinds of concrete aggregate, siliceous and calcareous.
 */
namespace DaldaVo.Library.Models.Enums;

public enum ConcreteAggregate
{
    Siliceous,
    Calcareous
}

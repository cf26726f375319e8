/*
 * Concrete aggregate type, siliceous or calcareous; Unknown is the default.
 */
namespace BelveZa.Concrete.Library.Enums
{
    public enum ConcreteAggregates
    {
        Unknown,
        Siliceous,
        Calcareous,
    }
}

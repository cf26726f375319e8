/*
 * Plain exception subclass with a parameterless constructor and one that passes a message to the
 * base.
 */
namespace BelveZa.Concrete.BendingMomentCapacity.Library.Exceptions;

public class EquilibriumException : Exception
{
    public EquilibriumException()
    {
    }

    public EquilibriumException(string message)
        : base(message)
    {
    }
}

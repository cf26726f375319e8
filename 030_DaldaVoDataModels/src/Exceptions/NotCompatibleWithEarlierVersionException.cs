/*
 * An exception that carries only a message supplied by the caller and adds no fields.
 */
namespace DaldaVo.DataModels.Exceptions
{
    internal class NotCompatibleWithEarlierVersionException : Exception
    {
        public NotCompatibleWithEarlierVersionException(string message) : base(message) { }
    }
}

/*
 * Exception that carries only a message, with no inner exception.
 */
using System;

namespace MelsaBex.Library.Models.Exceptions
{
    public class CalculationException : Exception
    {
        public CalculationException(string message) : base(message)
        {
        }
    }
}

/*
 * Defines three restraint kinds with fixed numbers 0 to 2, plus an extension that turns each kind
 * into a one-letter code.
 */
using System;

namespace DaldaVo.Graphics.Library.Enums
{
    public enum RestraintType
    {
        Free = 0,
        Fixed = 1,
        Spring = 2
    }

    internal static class RestraintTypeExtensions
    {
        internal static string GetShortDescription(this RestraintType restraintType)
        {
            // Free maps to "F", Fixed to "X" and Spring to "S"; any other value, such as an
            // integer cast to the enum, throws.
            return restraintType switch
            {
                RestraintType.Free => "F",
                RestraintType.Fixed => "X",
                RestraintType.Spring => "S",
                _ => throw new Exception($"Unknown RestraintType - {restraintType}")
            };
        }
    }
}

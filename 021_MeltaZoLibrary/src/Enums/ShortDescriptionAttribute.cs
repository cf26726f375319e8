/*
 * Attaches a short label to an enum field; EnumExtensions.ShortDescriptionString reads Text,
 * falling back to the member name.
 */
using System;

namespace MeltaZo.Library.Enums
{
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    internal sealed class ShortDescriptionAttribute : Attribute
    {
        public string Text { get; }

        public ShortDescriptionAttribute(string text)
        {
            Text = text;
        }
    }
}

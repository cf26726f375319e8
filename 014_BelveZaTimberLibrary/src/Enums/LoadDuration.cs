/*
 * Load duration classes with Unknown as the zero default; Description attributes give spaced
 * display names to the two-word members.
 */
using System.ComponentModel;

namespace BelveZa.Timber.Library.Enums
{
    
    public enum LoadDuration
    {
        Unknown,
        Permanent,
        [Description("Long Term")]
        LongTerm,
        [Description("Medium Term")]
        MediumTerm,
        [Description("Short Term")]
        ShortTerm,
        Instantaneous
    }

}

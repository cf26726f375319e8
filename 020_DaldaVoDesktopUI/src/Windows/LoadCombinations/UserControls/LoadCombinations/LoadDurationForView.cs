/*
 * Load durations offered in a view, each carrying a Description attribute with its display text,
 * including an Auto choice.
 */
using DaldaVo.Library.GeneticOptimization.Enums;
using System.ComponentModel;

namespace DaldaVo.DesktopUI.Windows.LoadCombinations.UserControls.LoadCombinations
{
    public enum LoadDurationForView
    {
        [Description("Instantaneous")]
        Instantaneous,
        [Description("Short term")]
        ShortTerm,
        [Description("Medium term")]
        MediumTerm,
        [Description("Long term")]
        LongTerm,
        [Description("Permanent")]
        Permanent,
        [Description("Auto")]
        Auto,
    }
}

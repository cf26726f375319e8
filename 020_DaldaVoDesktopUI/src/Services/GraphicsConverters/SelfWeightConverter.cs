/*
 * Decides whether self-weight is shown for the current selection. A load case answers for itself,
 * and a combination shows it if any of its cases includes it. Any other selection, null included,
 * falls back to checking every case in the collection.
 */
using DaldaVo.Library.Models.LoadCases;
using DaldaVo.Library.Models.LoadCombinations;

namespace DaldaVo.DesktopUI.Services.GraphicsConverters
{
    internal static class SelfWeightConverter
    {
        internal static bool ShowSelfWeight(object SelectedLoadCasesAndCombination, LoadCaseCollection LoadCases)
        {
            if (SelectedLoadCasesAndCombination is LoadCase selectedLoadCase)
            {
                return selectedLoadCase.IncludeSelfWeight;
            }

            if (SelectedLoadCasesAndCombination is LoadCombination selectedLoadCombination)
            {
                return selectedLoadCombination.LoadCasesAndFactors.Any(item => item.LoadCase.IncludeSelfWeight);
            }

            return LoadCases.Any(item => item.IncludeSelfWeight);
        }
    }
}

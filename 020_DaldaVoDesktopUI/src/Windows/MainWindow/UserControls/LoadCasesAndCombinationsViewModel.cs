using DaldaVo.Library.Models.LoadCases;
using DaldaVo.Library.Models.LoadCombinations;

namespace DaldaVo.DesktopUI.Windows.MainWindow.UserControls
{
    /// <summary>
    /// One choice in the list of what the results are shown for: all loads (Base null), one load
    /// case or one load combination.
    /// </summary>
    internal class LoadCasesAndCombinationsViewModel
    {
        internal LoadCasesAndCombinationsViewModel(object? loadCaseOrCombination)
        {
            Base = loadCaseOrCombination;
        }

        internal object? Base { get; }

        public string Name => Base switch
        {
            LoadCase loadCase => loadCase.Name,
            LoadCombination loadCombination => loadCombination.Name,
            _ => "All loads",
        };

        public override string ToString() => Name;
    }
}

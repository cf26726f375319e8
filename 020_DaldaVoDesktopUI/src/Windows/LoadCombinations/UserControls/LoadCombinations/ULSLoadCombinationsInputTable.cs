/*
 * Connects the shared ALS table logic to the model's ULS load combinations. Its overrides give the
 * UltimateLimitState type and the ULSLoadCombinations collection that the ALS base class declares.
 * Its three internal methods only forward to the base's set, refit and append steps, so the call
 * order is the same as in the other combination tables.
 */
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.LoadCombinations;

namespace DaldaVo.DesktopUI.Windows.LoadCombinations.UserControls.LoadCombinations
{
    /// <summary>
    /// The ALS table's grid and handlers, on the model's ULS load combinations.
    /// </summary>
    public class ULSLoadCombinationsInputTable : ALSLoadCombinationsInputTable
    {
        private protected override Enums.LoadCombinationType CombinationType => Enums.LoadCombinationType.UltimateLimitState;

        /// <summary>
        /// Draws its rows from ULSLoadCombinations, separate from the SLS and Fire collections.
        /// </summary>
        private protected override IEnumerable<LoadCombination> GetModelLoadCombinations(DaldaVoModel model) => model.ULSLoadCombinations;

        internal void SetULSLoadCombinations(DaldaVoModel model, List<LoadCaseRowViewModel> loadCases) => SetALSLoadCombinations(model, loadCases);

        internal void UpdateULSLoadCombinationsForLoadCases(List<LoadCaseRowViewModel> loadCases) => UpdateALSLoadCombinationsForLoadCases(loadCases);

        internal void AddNewULSLoadCombinations(IEnumerable<LoadCombination> newLoadCombinations) => AddNewALSLoadCombinations(newLoadCombinations);
    }
}

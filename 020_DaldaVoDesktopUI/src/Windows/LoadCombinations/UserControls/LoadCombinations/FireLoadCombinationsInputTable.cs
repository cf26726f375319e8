/*
 * Connects the shared ALS table logic to the model's Fire load combinations. Its two overrides
 * give the combination type and the model collection that the ALS base class declares. Its three
 * internal methods pass straight to the base's set, refit and append steps under Fire names, so
 * callers go through the same sequence as the other combination tables.
 */
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.LoadCombinations;

namespace DaldaVo.DesktopUI.Windows.LoadCombinations.UserControls.LoadCombinations
{
    /// <summary>
    /// The ALS table's grid and handlers, on the model's Fire load combinations.
    /// </summary>
    public class FireLoadCombinationsInputTable : ALSLoadCombinationsInputTable
    {
        private protected override Enums.LoadCombinationType CombinationType => Enums.LoadCombinationType.Fire;

        /// <summary>
        /// Reads the model's FireLoadCombinations collection, so this table never shows the ULS or
        /// SLS sets.
        /// </summary>
        private protected override IEnumerable<LoadCombination> GetModelLoadCombinations(DaldaVoModel model) => model.FireLoadCombinations;

        internal void SetFireLoadCombinations(DaldaVoModel model, List<LoadCaseRowViewModel> loadCases) => SetALSLoadCombinations(model, loadCases);

        internal void UpdateFireLoadCombinationsForLoadCases(List<LoadCaseRowViewModel> loadCases) => UpdateALSLoadCombinationsForLoadCases(loadCases);

        internal void AddNewFireLoadCombinations(IEnumerable<LoadCombination> newLoadCombinations) => AddNewALSLoadCombinations(newLoadCombinations);
    }
}

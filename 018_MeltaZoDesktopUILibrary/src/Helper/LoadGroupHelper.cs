/*
 * Builds and extends the list of load group view models for the desktop UI. The defaults pair each
 * load case type with a name and a load duration. Copying a selected group inserts a renamed
 * duplicate right after it. Every psi value is created through the shared unit converter.
 */
using MeltaZo.DesktopUI.Library.ViewModel;
using MeltaZo.Library.Enums;
using GarveZa.Library;
using GarveZa.Library.Units;
using System.Text.RegularExpressions;

namespace MeltaZo.DesktopUI.Library.Helper {
    public class LoadGroupHelper {
        private UnitConverter<Number> _converter;

        public LoadGroupHelper(UnitConverter<Number> converter) {
            _converter = converter;
        }

        /// <summary>
        /// Returns fifteen new groups in a fixed order, each with its own load duration; Live Load
        /// Category E is the only long-term one.
        /// </summary>
        public List<LoadGroupViewModel> GetDefaultLoadGroupViewModels() {
            return new List<LoadGroupViewModel>() {
                GetLoadGroupViewModel("Dead Load Permanent", LoadCaseType.DeadLoadPermanent, LoadDuration.Permanent),
                GetLoadGroupViewModel("Dead Load Variable", LoadCaseType.DeadLoadVariable, LoadDuration.Permanent),
                GetLoadGroupViewModel("Snow Load", LoadCaseType.SnowLoad, LoadDuration.ShortTerm),
                GetLoadGroupViewModel("Wind Load", LoadCaseType.WindLoad, LoadDuration.Instantaneous),
                GetLoadGroupViewModel("Live Load Category A", LoadCaseType.LiveLoadCategoryA, LoadDuration.MediumTerm),
                GetLoadGroupViewModel("Live Load Category B", LoadCaseType.LiveLoadCategoryB, LoadDuration.MediumTerm),
                GetLoadGroupViewModel("Live Load Category C", LoadCaseType.LiveLoadCategoryC, LoadDuration.MediumTerm),
                GetLoadGroupViewModel("Live Load Category D", LoadCaseType.LiveLoadCategoryD, LoadDuration.MediumTerm),
                GetLoadGroupViewModel("Live Load Category E", LoadCaseType.LiveLoadCategoryE, LoadDuration.LongTerms),
                GetLoadGroupViewModel("Live Load Category F", LoadCaseType.LiveLoadCategoryF, LoadDuration.MediumTerm),
                GetLoadGroupViewModel("Live Load Category G", LoadCaseType.LiveLoadCategoryG, LoadDuration.MediumTerm),
                GetLoadGroupViewModel("Live Load Category H", LoadCaseType.LiveLoadCategoryH, LoadDuration.MediumTerm),
                GetLoadGroupViewModel("Accidental Load", LoadCaseType.AccidentalLoad, LoadDuration.Instantaneous),
                GetLoadGroupViewModel("Seismic Load", LoadCaseType.SeismicLoad, LoadDuration.Instantaneous),
                GetLoadGroupViewModel("Variable Load", LoadCaseType.VariableLoad, LoadDuration.MediumTerm),
            };
        }

        /// <summary>
        /// Modifies input in place and returns the same list. Selected must be an element of it,
        /// otherwise a KeyNotFoundException is thrown.
        /// </summary>
        public List<LoadGroupViewModel> GetUpdatedList(List<LoadGroupViewModel> input, LoadGroupViewModel selected) {
            var index = input.IndexOf(selected);

            if (index == -1) {
                throw new KeyNotFoundException($"LoadGroupViewModel not found: {selected.Name}");
            }

            // Places the copy directly after the selected item; for example, selected at index 2
            // puts the copy at index 3.
            index++;

            var toInsert = Clone(input, selected);

            // A null copy means the next name is already taken, so the list comes back unchanged.
            if (toInsert != null) {
                input.Insert(index, toInsert);
            }

            return input;
        }

        /// <summary>
        /// Derives the next numbered name by stripping trailing digits and adding one, so "Wind
        /// Load" becomes "Wind Load 1" and "Wind Load 1" becomes "Wind Load 2".
        /// </summary>
        private LoadGroupViewModel? Clone(List<LoadGroupViewModel> list, LoadGroupViewModel selected) {
            var baseName = Regex.Replace(selected.Name, @"\d+$", "");
            var number = selected.Name.Substring(baseName.Length);

            int value = 0;

            // A name without trailing digits, or with digits too large for an int, leaves value at
            // 0, so numbering starts again at 1.
            int.TryParse(number, out value);

            value = value + 1;

            // TrimEnd drops any space before the old number and one space is put back, so "Load7"
            // yields "Load 8".
            var newName = value == 0 ? baseName : $"{baseName.TrimEnd()} {value}";

            // Only the exact next name is checked, so copying "Wind Load" while "Wind Load 1"
            // exists yields nothing even if "Wind Load 2" is free.
            if (list.Any(obj => obj.Name == newName)) {
                return null;
            }

            // The copy keeps the load case type and duration. Its psi values are created again
            // through the converter from the selected group's SI values.
            return new LoadGroupViewModel(
                newName,
                selected.LoadCaseType,
                _converter.CreateNullableValueWithUnit(selected.Psi0.GetSIValue()),
                _converter.CreateNullableValueWithUnit(selected.Psi1.GetSIValue()),
                _converter.CreateNullableValueWithUnit(selected.Psi2.GetSIValue()),
                selected.LoadDuration);
        }

        private LoadGroupViewModel GetLoadGroupViewModel(string name, LoadCaseType type, LoadDuration duration) {
            // Variable Load starts with all three psi factors at 1; every other type gets null psi
            // values to be filled in later.
            if (type == LoadCaseType.VariableLoad) {
                return new LoadGroupViewModel(name, type,
                    _converter.CreateNullableValueWithUnit(1),
                    _converter.CreateNullableValueWithUnit(1),
                    _converter.CreateNullableValueWithUnit(1),
                    duration);
            }

            return new LoadGroupViewModel(
                name,
                type,
                _converter.CreateNullableValueWithUnit(null),
                _converter.CreateNullableValueWithUnit(null),
                _converter.CreateNullableValueWithUnit(null),
                duration);
        }
    }
}

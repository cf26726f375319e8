/*
 * Builds one editable row per load group for the load-combination screen, each holding three psi
 * factors with units and a load duration. GetLoadGroupViewModels creates the rows, numbering
 * repeated types, then lets UpdatePSIValues fill factors from the design settings. Only
 * variable-load rows subscribe to factor edits, and they write each edit back into the shared
 * LoadGroup's custom psi values. UpdateLoadGroupViewModels adds a copy of the selected row with
 * the next numbered name, directly after it.
 */
using DaldaVo.DesktopUI.Extensions;
using DaldaVo.DesktopUI.Services;
using DaldaVo.Library.Extensions;
using DaldaVo.Library.Models.LoadCases;
using DaldaVo.Library.Models.Settings;
using GarveZa.Library;
using GarveZa.Library.Units;
using System.Text.RegularExpressions;

namespace DaldaVo.DesktopUI.Windows.LoadCombinations.UserControls
{
    public class LoadGroupViewModel
    {
        public LoadGroupViewModel(string name, LoadGroup loadGroup, NullableValueWithUnit<Number> psi0, NullableValueWithUnit<Number> psi1, NullableValueWithUnit<Number> psi2, Library.Models.Enums.LoadDuration loadDuration)
        {
            Name = name;
            LoadGroup = loadGroup;
            Psi0 = psi0;
            Psi1 = psi1;
            Psi2 = psi2;

            // Only variable loads listen for edits, because their factors are stored on the
            // LoadGroup as custom values, while other types get theirs from settings or stay
            // empty.
            if (loadGroup.Type == Library.Models.Enums.LoadGroupType.VariableLoad)
            {
                Psi0.PropertiesChangedEvent += _PropertiesChangedEvent;
                Psi1.PropertiesChangedEvent += _PropertiesChangedEvent;
                Psi2.PropertiesChangedEvent += _PropertiesChangedEvent;
            }

            LoadDuration = loadDuration;
        }

        public string Name { get; }
        public LoadGroup LoadGroup { get; }
        public Library.Models.Enums.LoadGroupType LoadGroupType => LoadGroup.Type;
        public NullableValueWithUnit<Number> Psi0 { get; init; }
        public NullableValueWithUnit<Number> Psi1 { get; init; }
        public NullableValueWithUnit<Number> Psi2 { get; init; }

        public string Psi0ToolTip { get; set; }
        public string Psi1ToolTip { get; set; }
        public string Psi2ToolTip { get; set; }

        public Library.Models.Enums.LoadDuration LoadDuration { get; set; }

        /// <summary>
        /// Permanent and variable dead loads keep empty factors and variable loads keep the user's values. Only the remaining
        /// types are refilled from the design settings.
        /// </summary>
        public void UpdatePSIValues(DesignSettings designSettings)
        {
            if (LoadGroupType == Library.Models.Enums.LoadGroupType.PermanentLoad
                || LoadGroupType == Library.Models.Enums.LoadGroupType.DeadLoadVariable
                || LoadGroupType == Library.Models.Enums.LoadGroupType.VariableLoad)
                return;

            Psi0.SetSIValue(LoadGroup.GetPsi0(designSettings));
            Psi1.SetSIValue(LoadGroup.GetPsi1(designSettings));
            Psi2.SetSIValue(LoadGroup.GetPsi2(designSettings));
        }

        /// <summary>
        /// Maps the application's duration to the one MeltaZo uses, one case per value; any value
        /// not listed throws.
        /// </summary>
        public MeltaZo.Library.Enums.LoadDuration GetLoadDuration()
        {
            return LoadDuration switch
            {
                Library.Models.Enums.LoadDuration.Permanent => MeltaZo.Library.Enums.LoadDuration.Permanent,
                Library.Models.Enums.LoadDuration.MediumTerm => MeltaZo.Library.Enums.LoadDuration.MediumTerm,
                Library.Models.Enums.LoadDuration.ShortTerm => MeltaZo.Library.Enums.LoadDuration.ShortTerm,
                Library.Models.Enums.LoadDuration.LongTerm => MeltaZo.Library.Enums.LoadDuration.LongTerms,
                Library.Models.Enums.LoadDuration.Instantaneous => MeltaZo.Library.Enums.LoadDuration.Instantaneous,
                _ => throw new NotImplementedException($"{LoadDuration.GetType()} is not implementet"),
            };
        }

        /// <summary>
        /// The three values are written in order, so a throw on Psi1 leaves CustomPsi0 already
        /// updated. The restore then shows the new Psi0 and the stored Psi1 and Psi2.
        /// </summary>
        private void _PropertiesChangedEvent(object sender, EventArgs e)
        {
            try
            {
                LoadGroup.CustomPsi0 = Psi0.GetSIValue().Value;
                LoadGroup.CustomPsi1 = Psi1.GetSIValue().Value;
                LoadGroup.CustomPsi2 = Psi2.GetSIValue().Value;
            }
            catch (Exception)
            {
                //Set back to old values if no valid input is provided.
                Psi0.PropertiesChangedEvent -= _PropertiesChangedEvent;
                Psi0.SetSIValue(LoadGroup.CustomPsi0);
                Psi0.PropertiesChangedEvent += _PropertiesChangedEvent;

                Psi1.PropertiesChangedEvent -= _PropertiesChangedEvent;
                Psi1.SetSIValue(LoadGroup.CustomPsi1);
                Psi1.PropertiesChangedEvent += _PropertiesChangedEvent;

                Psi2.PropertiesChangedEvent -= _PropertiesChangedEvent;
                Psi2.SetSIValue(LoadGroup.CustomPsi2);
                Psi2.PropertiesChangedEvent += _PropertiesChangedEvent;

            }
            return;
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Psi values start from the stored custom factors only for variable loads and start empty
        /// for every other type. The settings-based fill runs after all rows exist, and it
        /// overwrites only types not excluded in UpdatePSIValues.
        /// </summary>
        public static List<LoadGroupViewModel> GetLoadGroupViewModels(DesignSettings designSettings, LoadCaseCollection loadCases)
        {
            var stressConverter = UnitService.RelativeStressConverter;

            List<LoadGroupViewModel> loadGroupViewModels = new();
            foreach (var item in loadCases.GetLoadGroupOptions())
            {
                if(item.Type == Library.Models.Enums.LoadGroupType.VariableLoad)
                {
                    // The list being built is passed in, so the name counts rows of the same type
                    // that were created before this one.
                    loadGroupViewModels.Add(new(GetLoadGroupViewModelName(item, loadGroupViewModels), item, 
                        stressConverter.CreateNullableValueWithUnit(item.CustomPsi0), 
                        stressConverter.CreateNullableValueWithUnit(item.CustomPsi1),
                        stressConverter.CreateNullableValueWithUnit(item.CustomPsi2),
                        item.GetLoadDuration(designSettings)));
                }
                else
                {
                    loadGroupViewModels.Add(new(GetLoadGroupViewModelName(item, loadGroupViewModels), item,
                        stressConverter.CreateNullableValueWithUnit(null),
                        stressConverter.CreateNullableValueWithUnit(null),
                        stressConverter.CreateNullableValueWithUnit(null),
                        item.GetLoadDuration(designSettings)));
                }
            }

            foreach (var item in loadGroupViewModels)
                item.UpdatePSIValues(designSettings);
            return loadGroupViewModels;
        }

        /// <summary>
        /// Changes the passed list in place and returns that same list. IndexOf finds the row by
        /// reference, because no Equals override appears here. If a row with the next name already
        /// exists, the list comes back unchanged.
        /// </summary>
        public static List<LoadGroupViewModel> UpdateLoadGroupViewModels(List<LoadGroupViewModel> oldLoadGroups, LoadGroupViewModel selected)
        {
            int index = oldLoadGroups.IndexOf(selected);

            if(index == -1)
                throw new KeyNotFoundException("LoadGroupViewModel not found: " + selected.Name);
                
            // The copy goes directly after the selected row, not at the end of the list.
            index++;

            var replaceWith = CloneIfLast(oldLoadGroups, selected);
            if (replaceWith != null)
                oldLoadGroups.Insert(index, replaceWith);

            return oldLoadGroups;
        }

        /// <summary>
        /// Works out the selected name's successor by its trailing number. For "Variable load 1",
        /// the regex leaves "Variable load " and the suffix "1", giving "Variable load 2". For
        /// "Variable load", the suffix is empty, so TryParse fails and number becomes 0, then 1,
        /// giving "Variable load 1".
        /// </summary>
        private static LoadGroupViewModel? CloneIfLast(List<LoadGroupViewModel> list, LoadGroupViewModel selected)
        {
            var newName = Regex.Replace(selected.Name, @"\d+$", "");
            var suffix = selected.Name.Substring(newName.Length);

            var number = 0;
            int.TryParse(suffix, out number);
            number++;

            var newNameWithSuffix = number == 0 ? newName : $"{newName.TrimEnd()} {number}";

            // Returns null when the successor name is already in the list, so copying the same row
            // twice adds only one copy.
            if (list.Any(obj => obj.Name == newNameWithSuffix))
            {
                return null; //There is already this item.
            }

            var stressConverter = UnitService.RelativeStressConverter;
            // The copy gets a new LoadGroup with only the type carried over, so edits to it never
            // reach the selected row's LoadGroup. Its factors and duration start as copies of the
            // selected row's current values.
            var item = new LoadGroupViewModel(newNameWithSuffix,
                new LoadGroup() { Type = selected.LoadGroup.Type },
                stressConverter.CreateNullableValueWithUnit(selected.Psi0.GetSIValue()),
                stressConverter.CreateNullableValueWithUnit(selected.Psi1.GetSIValue()),
                stressConverter.CreateNullableValueWithUnit(selected.Psi2.GetSIValue()),
                selected.LoadDuration);

            return item;
        }

        /// <summary>
        /// Appends the count of earlier rows of the same type. The first row gets the bare
        /// description, the second gets " 1" and the third gets " 2".
        /// </summary>
        private static string GetLoadGroupViewModelName(LoadGroup loadGroup, List<LoadGroupViewModel> oldLoadGroups)
        {
            var name = loadGroup.Type.DescriptionString();
            var count = oldLoadGroups.Where(item => item.LoadGroup.Type == loadGroup.Type).Count();

            if (count > 0)
            {
                name += $" {count}";
            }

            return name;
        }
    }
}

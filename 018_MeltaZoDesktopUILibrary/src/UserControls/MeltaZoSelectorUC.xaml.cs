/*
 * Hosts a WPF panel where a user picks a design code and its code-specific classes, edits a grid
 * of load cases, and turns them into load combinations. SetModels loads and sorts the rows, and
 * SetAsDeveloper then reveals the editing controls, fills the combo boxes and refreshes Psi values
 * through a LoadGroupHelper. The helper is assigned there, so any Psi refresh depends on
 * SetAsDeveloper having run. GetLoadCombination groups the rows into library LoadGroups, picks a
 * generator factory by design code and lets the embedded MultiLoadCombinationsBox build the
 * result. Changes from setters, check boxes, the inner box and committed grid edits are forwarded
 * as SelectedChangedEvent. A small view-model class lists the fixed combination types with their
 * display labels.
 */
using MeltaZo.DesktopUI.Library.Helper;
using MeltaZo.DesktopUI.Library.ViewModel;
using MeltaZo.Library.Enums;
using MeltaZo.Library.Models;
using MeltaZo.Library.NationalAnnex.Sweden;
using MeltaZo.Library.Services;
using MeltaZo.Library.Services.RecommendedPsiValue;
using ZenraTor.WPF.Library.UserControls.DataGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace MeltaZo.DesktopUI.Library.UserControls {
    /// <summary>
    /// Interaction logic for MeltaZoSelectorUC.xaml
    /// </summary>
    public partial class MeltaZoSelectorUC : UserControl, INotifyPropertyChanged {
        /// <summary>
        /// Stays null until SetAsDeveloper; UpdateViewModelsOnStartUp throws without it, and the
        /// group-column edit path dereferences it directly.
        /// </summary>
        private LoadGroupHelper? _loadGroupHelper;
        /// <summary>
        /// Chooses the generator factory in GetLoadCombination and
        /// DesignCodeComboBox_SelectionChanged; a value other than the three handled codes makes
        /// both throw ArgumentException.
        /// </summary>
        private DesignCode _designCode;
        /// <summary>
        /// CC2 and Class2 are the starting classes until SetProperties or a selection changes them.
        /// </summary>
        private ConsequencesClass _consequencesClass = ConsequencesClass.CC2;
        /// <summary>
        /// Read only for the EuroCode generators, both for combinations and for recommended Psi
        /// values.
        /// </summary>
        private SiteLocation _siteLocation;
        /// <summary>
        /// Read only by the SSNA combination generator.
        /// </summary>
        private SafetyClassType _safetyClassType = SafetyClassType.Class2;

        /// <summary>
        /// Read only for EuroCodeSSNA, both by the combination generator and by the recommended Psi
        /// generator.
        /// </summary>
        private CharacteristicSnowLoadOption _characteristicSnowLoadOption;
        /// <summary>
        /// Fixed set of five durations, built once per control instance.
        /// </summary>
        public List<LoadDuration> DurationOptions { get; } = new() { LoadDuration.Instantaneous, LoadDuration.ShortTerm, LoadDuration.MediumTerm, LoadDuration.LongTerms, LoadDuration.Permanent };
        /// <summary>
        /// Empty until SetAsDeveloper replaces it with the supplied groups sorted by name;
        /// DesignCodeComboBox_SelectionChanged rewrites Psi values on these items in place.
        /// </summary>
        public List<LoadGroupViewModel> LoadGroupOptions { get; set; } = new();

        /// <summary>
        /// ViewModels starts as an empty list, so GetLoadCombination before SetModels passes the
        /// generator no load groups. Changes inside MultiLoadCombinationsBox are re-raised as this
        /// control's SelectedChangedEvent.
        /// </summary>
        public MeltaZoSelectorUC() {
            InitializeComponent();
            ViewModels = new List<LoadCaseViewModel>();
            MultiLoadCombinationsBox.SelectedChangedEvent += MultiLoadCombinationsBox_SelectedChangedEvent;
        }

        /// <summary>
        /// The setter raises only SelectedChangedEvent; PropertyChanged for DesignCode is raised by
        /// DesignCodeComboBox_SelectionChanged after the Psi values are refreshed.
        /// </summary>
        public DesignCode DesignCode {
            get => _designCode;
            set {
                _designCode = value;
                ReportChange();
            }
        }

        /// <summary>
        /// Unlike the other settable properties, this one raises PropertyChanged as well as
        /// SelectedChangedEvent.
        /// </summary>
        public ConsequencesClass ConsequencesClass {
            get => _consequencesClass;
            set {
                _consequencesClass = value;
                OnPropertyChanged(nameof(ConsequencesClass));
                ReportChange();
            }
        }

        public SiteLocation SiteLocation {
            get => _siteLocation;
            set {
                _siteLocation = value;
                ReportChange();
            }
        }

        public SafetyClassType SafetyClassType {
            get => _safetyClassType;
            set {
                _safetyClassType = value;
                ReportChange();
            }
        }

        public CharacteristicSnowLoadOption CharacteristicSnowLoadOption {
            get => _characteristicSnowLoadOption;
            set {
                _characteristicSnowLoadOption = value;
                ReportChange();
            }
        }

        /// <summary>
        /// Computed from the check box on every read, with no backing field, so
        /// IncludeCheckbox_Checked must raise PropertyChanged for it by hand.
        /// </summary>
        public Visibility ShowDuration => MultiLoadCombinationsBox.IncludeLoadDurationCheckboxIsChecked ? Visibility.Visible : Visibility.Collapsed;

        public List<LoadCaseViewModel> ViewModels { get; set; }

        /// <summary>
        /// Sorts by duration enum order, then group name, then case name; two ShortTerm rows in
        /// group "Snow" named "S2" and "S1" end up as S1, S2. ToList makes a new list, so the
        /// caller's sequence is not reordered. ResetBinding then pushes the new list into the grid.
        /// </summary>
        public void SetModels(IEnumerable<LoadCaseViewModel> viewModels) {
            ViewModels = viewModels
                .OrderBy(x => x.LoadDuration)
                .ThenBy(x => x.LoadGroup.Name)
                .ThenBy(x => x.Name)
                .ToList();
            ResetBinding();
        }

        /// <summary>
        /// A null argument leaves that setting untouched, so SetProperties(null, CC3, null, null,
        /// null) changes only the consequences class. The fields are written directly, so neither
        /// PropertyChanged nor SelectedChangedEvent is raised.
        /// </summary>
        public void SetProperties(DesignCode? designCode, ConsequencesClass? consequencesClass, SiteLocation? siteLocation, SafetyClassType? safetyClassType, CharacteristicSnowLoadOption? characteristicSnowLoadOption) {
            if (designCode is not null) {
                _designCode = designCode.GetValueOrDefault();
            }

            if (consequencesClass is not null) {
                _consequencesClass = consequencesClass.GetValueOrDefault();
            }

            if (siteLocation is not null) {
                _siteLocation = siteLocation.GetValueOrDefault();
            }

            if (safetyClassType is not null) {
                _safetyClassType = safetyClassType.GetValueOrDefault();
            }

            if (characteristicSnowLoadOption is not null) {
                _characteristicSnowLoadOption = characteristicSnowLoadOption.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Rows are refreshed from the current ViewModels, so SetModels has to come first for the
        /// startup Psi update to reach them.
        /// </summary>
        public void SetAsDeveloper(IEnumerable<LoadGroupViewModel> loadGroupOptions, LoadGroupHelper loadGroupHelper) {
            _loadGroupHelper = loadGroupHelper;
            LoadGroupOptions = loadGroupOptions.OrderBy(x => x.Name).ToList();

            DesignCodeStack.Visibility = Visibility.Visible;
            CombinationDataGrid.Visibility = Visibility.Visible;
            // These three design codes are exactly the ones that GetLoadCombination and the
            // design-code handler accept.
            DesignCodeComboBox.ItemsSource = new List<DesignCode> { DesignCode.EuroCode, DesignCode.EuroCodeDKNA, DesignCode.EuroCodeSSNA };
            ConsequencesClassComboBoxEU.ItemsSource = new List<ConsequencesClass> { ConsequencesClass.CC1, ConsequencesClass.CC2, ConsequencesClass.CC3 };
            ConsequencesClassComboBoxDK.ItemsSource = new List<ConsequencesClass> { ConsequencesClass.CC1, ConsequencesClass.CC2, ConsequencesClass.CC3 };
            SiteLocationComboBox.ItemsSource = new List<SiteLocation> { SiteLocation.CENMemberStateBelow1000m, SiteLocation.FinlandIcelandNorwaySweden, SiteLocation.CENMemberStateAbove1000m };
            SafetyClassTypeComboBox.ItemsSource = new List<SafetyClassType>() { SafetyClassType.Class1, SafetyClassType.Class2, SafetyClassType.Class3 };
            CharacteristicSnowLoadOptionComboBox.ItemsSource = new List<CharacteristicSnowLoadOption>() { CharacteristicSnowLoadOption.Between1_2, CharacteristicSnowLoadOption.Between2_3, CharacteristicSnowLoadOption.Above3 };
            // The helper assigned above must already be set here, because
            // UpdateViewModelsOnStartUp throws InvalidOperationException without it.
            UpdateViewModelsOnStartUp();
            ResetBinding();
        }

        /// <summary>
        /// Rows are grouped by their LoadGroup object, and each group becomes one LoadGroup holding
        /// a LoadCase per row name. For example, two "Wind" rows of VariableLoad and one "Self" row
        /// of DeadLoadPermanent give two groups: Wind passes its own Psi0-2, while Self passes
        /// default values with the flag false.
        /// </summary>
        public List<LoadCombination> GetLoadCombination() {
            List<LoadGroup> loadGroups = new();
            var groups = ViewModels.GroupBy(x => x.LoadGroup);
            foreach (var group in groups) {
                List<LoadCase> loadCases = new();
                foreach (var loadCase in group) {
                    loadCases.Add(new LoadCase(loadCase.Name));
                }
                // Only AccidentalLoad and VariableLoad groups pass their own Psi values (the
                // library has no recommended values for VariableLoad); every other group passes
                // default so the generator supplies code-specific values. The build-process flag
                // is true only for DeadLoadVariable groups.
                bool ownPsi = group.Key.LoadCaseType == LoadCaseType.AccidentalLoad || group.Key.LoadCaseType == LoadCaseType.VariableLoad;
                loadGroups.Add(new(group.Key.Name, loadCases, ownPsi ? group.Key.Psi0.GetSIValue() : default,
                    ownPsi ? group.Key.Psi1.GetSIValue() : default,
                    ownPsi ? group.Key.Psi2.GetSIValue() : default,
                    group.Key.LoadCaseType == LoadCaseType.DeadLoadVariable, group.Key.LoadCaseType, group.Key.LoadDuration));
            }

            // Both check-box states are handed unchanged to whichever factory is chosen below.
            var includeLoadDurations = MultiLoadCombinationsBox.IncludeLoadDurationCheckboxIsChecked;
            var includeFavorableDeadLoad = MultiLoadCombinationsBox.IncludeFavorableDeadLoadCheckboxIsChecked;
            LoadCombinationGenerator generator;
            // EuroCode needs ConsequencesClass and SiteLocation, DKNA needs only
            // ConsequencesClass, and SSNA uses SafetyClassType and the snow-load option instead.
            if (DesignCode == DesignCode.EuroCode) {
                generator = LoadCombinationGenerator.CreateEN(ConsequencesClass, SiteLocation, loadGroups, includeLoadDurations, includeFavorableDeadLoad);
            } else if (DesignCode == DesignCode.EuroCodeDKNA) {
                generator = LoadCombinationGenerator.CreateDKNA(ConsequencesClass, loadGroups, includeLoadDurations, includeFavorableDeadLoad);
            } else if (DesignCode == DesignCode.EuroCodeSSNA) {
                generator = LoadCombinationGenerator.CreateSSNA(SafetyClassType, CharacteristicSnowLoadOption, loadGroups, includeLoadDurations, includeFavorableDeadLoad);
            } else {
                throw new ArgumentException("Unknown DesignCode:" + DesignCode.ToString());
            }

            return MultiLoadCombinationsBox.GetLoadCombination(generator);
        }

        /// <summary>
        /// ViewModels is a plain List with no change notifications. Clearing ItemsSource before
        /// assigning the same list again forces the grid to rebuild its rows, because setting a
        /// dependency property to an unchanged reference triggers no refresh. Row order is not
        /// changed here.
        /// </summary>
        private void ResetBinding() {
            LoadDurationDataColumn.Visibility = ShowDuration;
            CombinationDataGrid.ItemsSource = null;
            CombinationDataGrid.ItemsSource = ViewModels;
        }

        /// <summary>
        /// Calls the helper once per matching row, so a group shared by several rows is passed
        /// several times.
        /// </summary>
        private void UpdateViewModelsOnStartUp() {
            if (_loadGroupHelper is null)
                throw new InvalidOperationException("Not in developer");
            foreach (var item in ViewModels) {
                if (item.LoadGroup.LoadCaseType == LoadCaseType.VariableLoad || item.LoadGroup.LoadCaseType == LoadCaseType.DeadLoadVariable || item.LoadGroup.LoadCaseType == LoadCaseType.AccidentalLoad || item.LoadGroup.LoadCaseType == LoadCaseType.SeismicLoad) {
                    _loadGroupHelper.GetUpdatedList(LoadGroupOptions, item.LoadGroup);
                }
            }
        }

        private void CombinationsCheckBox_Checked(object sender, RoutedEventArgs e) {
            ReportChange();
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Carries no details, so listeners must re-read the properties or call GetLoadCombination
        /// to see what changed.
        /// </summary>
        public event EventHandler<EventArgs>? SelectedChangedEvent;

        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Marking the event handled keeps it from bubbling to parent handlers. Resetting
        /// SelectedIndex to -1 raises SelectionChanged again; that second pass sees -1 and skips
        /// the reset, so it stops after one level. The drop-down is then reopened.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            ComboBox comboBox = (ComboBox)sender;
            e.Handled = true;

            if (comboBox.SelectedIndex != -1) {
                comboBox.SelectedIndex = -1;
            }

            comboBox.IsDropDownOpen = true;
        }

        /// <summary>
        /// The generator is chosen from the current DesignCode property value. EN recommendations
        /// depend on SiteLocation and SSNA recommendations on CharacteristicSnowLoadOption, so
        /// those should be set before the code switch for matching values.
        /// </summary>
        private void DesignCodeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Update PsiValues.
            RecommendedPsiValueGenerator generator;
            if (DesignCode == DesignCode.EuroCode) {
                generator = RecommendedPsiValueGenerator.CreateEN(SiteLocation);
            } else if (DesignCode == DesignCode.EuroCodeDKNA) {
                generator = RecommendedPsiValueGenerator.CreateDKNA();
            } else if (DesignCode == DesignCode.EuroCodeSSNA) {
                generator = RecommendedPsiValueGenerator.CreateSSNA(CharacteristicSnowLoadOption);
            } else {
                throw new ArgumentException("Unknown DesignCode:" + DesignCode.ToString());
            }
            foreach (var item in LoadGroupOptions) {
                // Recommended Psi values are overwritten only for load case types not listed here.
                // Permanent, seismic, accidental and variable-load types keep their current values
                // (the library has no recommended values for VariableLoad), so user-entered ALS
                // values survive a design code change.
                if (item.LoadCaseType != LoadCaseType.DeadLoadPermanent && item.LoadCaseType != LoadCaseType.SeismicLoad && item.LoadCaseType != LoadCaseType.AccidentalLoad && item.LoadCaseType != LoadCaseType.VariableLoad) {
                    item.Psi0.SetSIValue(generator.GetPsiValue(item.LoadCaseType, PsiValueType.Psi0));
                    item.Psi1.SetSIValue(generator.GetPsiValue(item.LoadCaseType, PsiValueType.Psi1));
                    item.Psi2.SetSIValue(generator.GetPsiValue(item.LoadCaseType, PsiValueType.Psi2));
                    item.Psi0ToolTip = generator.GetPsiToolTip(item.LoadCaseType, PsiValueType.Psi0);
                    item.Psi1ToolTip = generator.GetPsiToolTip(item.LoadCaseType, PsiValueType.Psi1);
                    item.Psi2ToolTip = generator.GetPsiToolTip(item.LoadCaseType, PsiValueType.Psi2);
                }
            }
            // Raised only after the Psi values and tooltips have been rewritten, so bound views
            // read the refreshed values.
            OnPropertyChanged(nameof(DesignCode));
            ResetBinding();
        }

        private void ReportChange() {
            SelectedChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void MultiLoadCombinationsBox_SelectedChangedEvent(object? sender, EventArgs e) {
            ReportChange();
        }

        /// <summary>
        /// Only AccidentalLoad rows allow editing of Psi0-2 and load duration; for every other
        /// load case type these values come from the recommended-value generator and editing is
        /// cancelled.
        /// </summary>
        private void CombinationDataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e) {
            if (e.Row.DataContext is LoadCaseViewModel item) {
                if (item.LoadGroup.LoadCaseType != LoadCaseType.AccidentalLoad) {
                    // Columns are matched by reference against the named grid columns.
                    if (e.Column is PolyNumberColumn numColumn) {
                        if (numColumn == Psi0DataColumn || numColumn == Psi1DataColumn || numColumn == Psi2DataColumn) {
                            e.Cancel = true; // Prevent editing
                        }
                    }
                    if (e.Column is ComboBoxColumn comboBox) {
                        if (comboBox == LoadDurationDataColumn) {
                            e.Cancel = true; // Prevent editing
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A cancelled edit raises nothing; only a commit reports a change.
        /// </summary>
        private void CombinationDataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e) {
            // Handle variable change
            if (sender is DataGrid && e.EditAction == DataGridEditAction.Commit) {
                ReportChange();
            }
        }

        /// <summary>
        /// CommitEdit on the grid commits the row and raises RowEditEnding again. The handler is
        /// detached around that call so it does not re-enter itself, then reattached so later edits
        /// are still seen.
        /// </summary>
        private void CombinationDataGrid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e) {
            if (e.EditAction == DataGridEditAction.Commit) {
                if (sender is DataGrid dataGrid) {
                    dataGrid.RowEditEnding -= CombinationDataGrid_RowEditEnding;
                    dataGrid.CommitEdit();
                    dataGrid.RowEditEnding += CombinationDataGrid_RowEditEnding;

                    // Update Psi-Values of type VariableLoad, DeadLoadVariable or AccidentalLoad
                    if (dataGrid.CurrentColumn == GroupDataColumn) {
                        if (e.Row.DataContext is LoadCaseViewModel item) {
                            if (item.LoadGroup.LoadCaseType == LoadCaseType.VariableLoad || item.LoadGroup.LoadCaseType == LoadCaseType.DeadLoadVariable || item.LoadGroup.LoadCaseType == LoadCaseType.AccidentalLoad) {
                                _loadGroupHelper!.GetUpdatedList(LoadGroupOptions, item.LoadGroup);
                            }
                        }
                    }

                    // Update binding when changing LoadDuration or Variable-type
                    if (dataGrid.CurrentColumn == LoadDurationDataColumn || dataGrid.CurrentColumn == GroupDataColumn || dataGrid.CurrentColumn == Psi0DataColumn || dataGrid.CurrentColumn == Psi1DataColumn || dataGrid.CurrentColumn == Psi2DataColumn) {
                        ResetBinding();
                    }

                    // Event for when LoadCases are edited
                    ReportChange();
                }
            }
        }

        /// <summary>
        /// The column is also set directly, alongside the PropertyChanged notification.
        /// </summary>
        private void IncludeCheckbox_Checked(object sender, RoutedEventArgs e) {
            // Update LoadDurationColumn to visibility
            OnPropertyChanged(nameof(ShowDuration));
            LoadDurationDataColumn.Visibility = ShowDuration;

            ReportChange();
        }
    }

    /// <summary>
    /// Pairs each LoadCombinationType with a full label, a short label and a category label (ULS,
    /// SLS or ALS).
    /// </summary>
    public class LoadCombinationTypeViewModel {
        /// <summary>
        /// Builds a new list on every call, so IsSelected starts false on each of the eight entries
        /// and selections are not shared between callers.
        /// </summary>
        public static IEnumerable<LoadCombinationTypeViewModel> GetLoadCombinationTypeViewModels() {
            List<LoadCombinationTypeViewModel> options = new() {
                new(LoadCombinationType.ULS610a, "STR/GEO 6.10a", "6.10a", "ULS"),
                new(LoadCombinationType.ULS610b, "STR/GEO 6.10b", "6.10b", "ULS"),
                new(LoadCombinationType.SLSCharacteristic, "Characteristic", "Characteristic", "SLS"),
                new(LoadCombinationType.SLSFrequent, "Frequent", "Frequent", "SLS"),
                new(LoadCombinationType.SLSQuasiPermanent, "Quasi-Permanent", "Quasi-Permanent", "SLS"),
                new(LoadCombinationType.ALS, "ALS 6.11a/b", "ALS", "ALS"),
                new(LoadCombinationType.ALSFire, "Fire 6.11a/b", "Fire", "ALS"),
                new(LoadCombinationType.ALSSeismic, "Seismic 6.12a/b", "Seismic", "ALS"),
            };

            return options;
        }

        /// <summary>
        /// The name argument comes second, after the enum, so ("STR/GEO 6.10a", "6.10a", "ULS")
        /// sets Name, SimpleDisplayName and NameOfLoadCombinationType in that order.
        /// </summary>
        public LoadCombinationTypeViewModel(LoadCombinationType loadCombinationType, string name, string simpleDisplayName, string nameOfLoadCombinationType) {
            Name = name;
            LoadCombinationType = loadCombinationType;
            SimpleDisplayName = simpleDisplayName;
            NameOfLoadCombinationType = nameOfLoadCombinationType;
        }

        public LoadCombinationType LoadCombinationType {
            get;
        }

        public string NameOfLoadCombinationType {
            get;
        }

        public string SimpleDisplayName {
            get;
        }

        public string Name {
            get;
        }

        /// <summary>
        /// The only mutable member, holding the selection state while the other properties stay
        /// fixed after construction.
        /// </summary>
        public bool IsSelected {
            get; set;
        }
    }
}

/*
 * A WPF user control where the user ticks which load-combination families to produce: ULS 6.10a
 * and 6.10b, three SLS kinds, ALS and fire. It turns those ticks into a list of load combinations.
 * GetLoadCombination picks a generator factory by design code, then the generator overload appends
 * the output of each ticked family in a fixed order. The tick and include handlers raise
 * SelectedChangedEvent, and the tick handler also refreshes the summary text through
 * PropertyChanged. The Generate button sets a flag and raises GenerateButtonClickedEvent, and the
 * next GetLoadCombination call clears every tick after building its list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

using MeltaZo.Library.Models;
using MeltaZo.Library.Services;
using MeltaZo.Library.NationalAnnex.Sweden;
using MeltaZo.Library.Enums;
using ZenraTor.WPF.Library.UserControls.ToolTip;


namespace MeltaZo.DesktopUI.Library.UserControls
{
    /// <summary>
    /// Interaction logic for MeltaZoSelectorComboBox.xaml
    /// </summary>
    public partial class MeltaZoSelectorComboBox : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<EventArgs> SelectedChangedEvent;
        public event EventHandler<EventArgs> GenerateButtonClickedEvent;

        /// <summary>
        /// Summary of ticked groups, where either ULS box gives one "ULS" and any SLS box gives one
        /// "SLS". For example, ULS610b and SLSFrequent ticked builds "ULS, SLS, ", and trimming the
        /// last two characters gives "ULS, SLS". With nothing ticked the result is an empty string.
        /// </summary>
        public string MultiLoadCombinationsText
        {
            get
            {
                string text = "";

                if (ULS610aCheck.IsChecked == true || ULS610bCheck.IsChecked == true)
                {
                    text += "ULS, ";
                }
                if (SLSCharacteristicCheck.IsChecked == true || SLSFrequentCheck.IsChecked == true || SLSQuasiPermanentCheck.IsChecked == true)
                {
                    text += "SLS, ";
                }

                if (ALSCheck.IsChecked == true)
                {
                    text += "ALS, ";
                }
                if (ALSFireCheck.IsChecked == true)
                {
                    text += "Fire, ";
                }

                // With nothing ticked the text is empty, and Remove would get a negative start
                // index, so the trim runs only when a separator exists.
                if (text.Length > 2)
                {
                    text = text.Remove(text.Length - 2, 2);
                }

                return text;
            }
        }
        public bool IncludeLoadDurationCheckboxIsChecked
        {
            get
            {
                // IsChecked is a nullable bool, so comparing with true maps both false and null to
                // false.
                return IncludeLoadDurationCheckbox.IsChecked == true;
            }
        }
        public bool IncludeFavorableDeadLoadCheckboxIsChecked
        {
            get
            {
                return IncludeFavorableDeadLoadCheckbox.IsChecked == true;
            }
        }
        /// <summary>
        /// The setter raises PropertyChanged named "GenerateButtonVisibility" through
        /// CallerMemberName, so bindings to this property refresh.
        /// </summary>
        private Visibility _generateButtonVisibility;
        public Visibility GenerateButtonVisibility
        {
            get
            {
                return _generateButtonVisibility;
            }
            set
            {
                _generateButtonVisibility = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Set by Button_Click and read and reset by GetLoadCombination(generator), so the ticks
        /// are cleared only after a generation that the button started.
        /// </summary>
        private bool _generateButtonCalled = false;

        public MeltaZoSelectorComboBox()
        {
            InitializeComponent();

            SetToolTip();
        }

        /// <summary>
        /// Each design code uses a different subset of the arguments. EN uses the consequences
        /// class and site location, the Danish annex uses only the consequences class, and the
        /// Swedish annex uses the safety class and the snow load option. Any other code throws
        /// ArgumentException.
        /// </summary>
        public List<LoadCombination> GetLoadCombination(List<LoadGroup> loadGroups,
                                                        DesignCode designCode,
                                                        ConsequencesClass consequencesClass,
                                                        SiteLocation siteLocation,
                                                        SafetyClassType safetyClassType,
                                                        CharacteristicSnowLoadOption characteristicSnowLoadOption)
        {
            // Value on a nullable bool throws InvalidOperationException when it is null, so both
            // include boxes must hold true or false here.
            bool includeLoadDuration = IncludeLoadDurationCheckbox.IsChecked.Value;
            bool includeFavorableDeadLoad = IncludeFavorableDeadLoadCheckbox.IsChecked.Value;

            LoadCombinationGenerator generator;
            if (designCode == DesignCode.EuroCode)
            {
                generator = LoadCombinationGenerator.CreateEN(consequencesClass, siteLocation, loadGroups, includeLoadDuration, includeFavorableDeadLoad);
            }
            else if (designCode == DesignCode.EuroCodeDKNA)
            {
                generator = LoadCombinationGenerator.CreateDKNA(consequencesClass, loadGroups, includeLoadDuration, includeFavorableDeadLoad);
            }
            else if (designCode == DesignCode.EuroCodeSSNA)
            {
                generator = LoadCombinationGenerator.CreateSSNA(safetyClassType, characteristicSnowLoadOption, loadGroups, includeLoadDuration, includeFavorableDeadLoad);
            }
            else
            {
                throw new ArgumentException("Unknown " + nameof(DesignCode) + ":" + designCode.ToString());
            }

            return GetLoadCombination(generator);
        }

        public List<LoadCombination> GetLoadCombination(LoadCombinationGenerator generator)
        {
            // The appends follow a fixed order: ULS a, ULS b, SLS characteristic, frequent,
            // quasi-permanent, fire, then ALS. If no box is ticked, the list is empty.
            List<LoadCombination> loadCombinations = [];

            if (ULS610aCheck.IsChecked == true)
            {
                loadCombinations.AddRange(generator.GenerateULS610aLoadCombinations());
            }

            if (ULS610bCheck.IsChecked == true)
            {
                loadCombinations.AddRange(generator.GenerateULS610bLoadCombinations());
            }

            if (SLSCharacteristicCheck.IsChecked == true)
            {
                loadCombinations.AddRange(generator.GenerateSLSCharacteristicLoadCombinations());
            }

            if (SLSFrequentCheck.IsChecked == true)
            {
                loadCombinations.AddRange(generator.GenerateSLSFrequentLoadCombinations());
            }

            if (SLSQuasiPermanentCheck.IsChecked == true)
            {
                loadCombinations.AddRange(generator.GenerateSLSQuasiPermanentLoadCombinations());
            }

            if (ALSFireCheck.IsChecked == true)
            {
                loadCombinations.AddRange(generator.GenerateALSFireLoadCombinations());
            }

            if (ALSCheck.IsChecked == true)
            {
                loadCombinations.AddRange(generator.GenerateALSLoadCombinations());
            }

            // Clearing happens after every generate call has read the ticks, so the returned list
            // still reflects the user's choice.
            if (_generateButtonCalled)
            {
                ClearIsCheckes();
                _generateButtonCalled = false;
            }

            return loadCombinations;
        }

        private void SetToolTip()
        {
            // The tooltip has a heading and a body text; the body's line break uses \r\n.
            IncludeLoadDurationCheckbox.ToolTip = new SimpleToolTip("EN 1995-1-1 + AC:2007",
                                                                    "In timber structures, strength depends on the shortest load duration. Shorter durations give greater strength.\r\nAs a result, load combinations excluding load cases with shorter durations may govern.");
        }
        private void ClearIsCheckes()
        {
            ULS610aCheck.IsChecked = false;
            ULS610bCheck.IsChecked = false;

            SLSCharacteristicCheck.IsChecked = false;
            SLSFrequentCheck.IsChecked = false;
            SLSQuasiPermanentCheck.IsChecked = false;

            ALSFireCheck.IsChecked = false;
            ALSCheck.IsChecked = false;
        }
        private void ReportChange()
        {
            // The null-conditional call makes raising the event harmless when nothing is
            // subscribed.
            SelectedChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void MultiLoadCombinationsCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // The summary text is computed on each read, so raising the notification is what makes
            // a binding on it re-read the ticks.
            OnPropertyChanged(nameof(MultiLoadCombinationsText));

            ReportChange();
        }
        private void IncludeCheckbox_Checked(object sender, RoutedEventArgs e)
        {
            ReportChange();
        }

        /// <summary>
        /// This handler stops the combo box from keeping any selection, so it acts only as a
        /// drop-down holding the check boxes.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            e.Handled = true;

            // Setting SelectedIndex to -1 raises SelectionChanged again, and on that pass the
            // guard skips the reset, which ends the recursion.
            if (comboBox.SelectedIndex != -1)
            {
                comboBox.SelectedIndex = -1;
            }

            // Reopening the drop-down lets the user keep ticking boxes without it closing after
            // each click.
            comboBox.IsDropDownOpen = true;

        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The flag is set before the event is raised, so a GetLoadCombination call made inside
            // a subscriber already sees it and clears the ticks.
            _generateButtonCalled = true;
            GenerateButtonClickedEvent?.Invoke(sender, e);
            MultiLoadCombinationsBox.IsDropDownOpen = false;
        }

        /// <summary>
        /// When no name is passed, CallerMemberName fills propertyName with the calling member's
        /// name.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

/*
 * Rebuilds its options from the state service's model on every properties-changed event. It raises
 * PropertyChanged for the selected option on each selection change, so bindings follow both user
 * choices and rebuilds.
 */
using System.ComponentModel;
using System.Windows.Controls;
using DaldaVo.DesktopUI.Services;
using DaldaVo.Library.Models;

namespace DaldaVo.DesktopUI.Windows.MainWindow.UserControls
{
    /// <summary>
    /// Picks what the results are shown for: all loads, a load case or a load combination of the
    /// current model. The list follows the model, and a choice that still exists stays selected.
    /// </summary>
    public class LoadCasesAndCombinationsComboBox : ComboBox, INotifyPropertyChanged
    {
        private readonly StateService _stateService = StateService.GetInstance();

        public LoadCasesAndCombinationsComboBox()
        {
            DisplayMemberPath = nameof(LoadCasesAndCombinationsViewModel.Name);
            // Setting ItemsSource and SelectedItem in UpdateOptions can also fire this, not only a
            // user's choice.
            SelectionChanged += (s, e) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedLoadCaseOrCombination)));
            _stateService.PropertiesChangedEvent += (s, e) => UpdateOptions();
            UpdateOptions();
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        internal LoadCasesAndCombinationsViewModel? SelectedLoadCaseOrCombination => SelectedItem as LoadCasesAndCombinationsViewModel;

        private void UpdateOptions()
        {
            DaldaVoModel model = _stateService.Model;
            // Taken before the list is replaced, because every option object is built anew.
            object? selected = SelectedLoadCaseOrCombination?.Base;

            // The null entry, shown as All loads, comes first and is the fallback, so the list is
            // never empty.
            List<LoadCasesAndCombinationsViewModel> options = [new(null)];
            options.AddRange(model.LoadCases.Select(item => new LoadCasesAndCombinationsViewModel(item)));
            options.AddRange(model.ULSLoadCombinations.Select(item => new LoadCasesAndCombinationsViewModel(item)));
            options.AddRange(model.SLSLoadCombinations.Select(item => new LoadCasesAndCombinationsViewModel(item)));
            options.AddRange(model.ALSLoadCombinations.Select(item => new LoadCasesAndCombinationsViewModel(item)));
            options.AddRange(model.FireLoadCombinations.Select(item => new LoadCasesAndCombinationsViewModel(item)));

            ItemsSource = options;
            // Base is compared by reference. A load case edited in place stays selected, but one
            // replaced by a new instance falls back to All loads.
            SelectedItem = options.FirstOrDefault(item => item.Base == selected) ?? options[0];
        }
    }
}

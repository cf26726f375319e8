/*
 * Settings panel for the reactions canvas: it exposes the chosen load case or combination, a
 * canvas display option and whether first- or second-order results are shown, raising
 * PropertyChanged for bindings. After each calculation and each change of load selection,
 * UpdateOrderResult compares the selection's default FEA result with its second-order result. When
 * they differ, it disables the toggler and forces first order. The result-type row is visible only
 * for concrete column properties and is rechecked on every properties-changed event.
 * SelectedLoadChanged is a second event, raised only when the load selection changes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using DaldaVo.DesktopUI.Enums;
using DaldaVo.DesktopUI.Services;
using DaldaVo.DesktopUI.UserControls;
using DaldaVo.Library.Models.ColumnProperties;

namespace DaldaVo.DesktopUI.Windows.MainWindow.UserControls
{
    public partial class DisplayReactionSettingsMenu : UserControl, INotifyPropertyChanged
    {
        private CanvasDisplayOptions _SelectedOption = CanvasDisplayOptions.Reactions;

        private readonly StateService _stateService = StateService.GetInstance();
        /// <summary>
        /// Starts at second order and stays there until UpdateOrderResult or the user changes it.
        /// </summary>
        private ResultType _selectedResultType = ResultType.SecondOrderResult;

        public DisplayReactionSettingsMenu()
        {
            InitializeComponent();
            LoadCaseAndCombinationUserControl.PropertyChanged += LoadCaseAndCombinationUserControl_PropertyChanged;
            _stateService.ModelCalculatedEvent += _stateService_ModelCalculatedEvent;
            _stateService.PropertiesChangedEvent += _stateService_PropertiesChangedEvent;
            // UpdateOrderResult is not called here, so the toggler's enabled state is whatever the
            // XAML sets until the first calculation or load change.
            UpdateSelectedResultTypeToggler();
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        public event PropertyChangedEventHandler? SelectedLoadChanged;

        public ResultType SelectedResultType
        {
            get
            {
                return _selectedResultType;
            }
            set
            {
                if (_selectedResultType != value)
                {
                    _selectedResultType = value;
                    OnPropertyChanged();
                    // IsSelectedResultTypeFirstOrder is derived from this value, so it is
                    // announced too, or a toggle bound to it would show a stale state.
                    OnPropertyChanged(nameof(IsSelectedResultTypeFirstOrder));
                }
            }
        }

        /// <summary>
        /// Bool view for a toggle: true maps to FirstOrderResult, false to SecondOrderResult, and
        /// any ResultType other than FirstOrderResult reads as false.
        /// </summary>
        public bool IsSelectedResultTypeFirstOrder
        {
            get => SelectedResultType == ResultType.FirstOrderResult;
            set
            {
                // For example, setting false while the type is already not first order returns
                // here and leaves the current type untouched.
                if (value == IsSelectedResultTypeFirstOrder)
                    return;

                if (value)
                    SelectedResultType = ResultType.FirstOrderResult;
                else
                    SelectedResultType = ResultType.SecondOrderResult;
            }
        }

        internal LoadCasesAndCombinationsViewModel? SelectedLoadCaseOrCombination
        {
            get
            {
                return LoadCaseAndCombinationUserControl.SelectedLoadCaseOrCombination;
            }
        }

        public CanvasDisplayOptions SelectedCanvasDisplayOption
        {
            get
            {
                return _SelectedOption;
            }
            set
            {
                // Unlike SelectedResultType, this raises PropertyChanged even when the value is
                // unchanged.
                _SelectedOption = value;
                OnPropertyChanged();
            }
        }

        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void LoadCaseAndCombinationUserControl_PropertyChanged(object? sender, EventArgs e)
        {
            // The result type is updated before listeners hear of the new selection, so they read
            // a type that matches it.
            UpdateOrderResult();
            OnPropertyChanged(nameof(SelectedLoadCaseOrCombination));
            // Handlers of SelectedLoadChanged get an empty property name; the event only says that
            // the load selection moved.
            SelectedLoadChanged?.Invoke(this, new PropertyChangedEventArgs(""));
        }

        private void OrderEffectsCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The value is not changed here; the notification only makes listeners read
            // SelectedResultType again.
            OnPropertyChanged(nameof(SelectedResultType));
        }

        private void _stateService_ModelCalculatedEvent(object? sender, EventArgs e)
        {
            UpdateOrderResult();
        }

        private void _stateService_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            UpdateSelectedResultTypeToggler();
        }

        private void UpdateOrderResult()
        {
            // Every ?. step gives null when there is no Result, no selection or no result for it.
            // In that case both sides of the comparison below are null, so the toggler is enabled
            // and second order is chosen.
            var selectedResult = _stateService.Result?.GetResult(SelectedLoadCaseOrCombination?.Base)?.GetDefaultFEAResult();
            // When the default FEA result is the second-order one, the user may choose either
            // order. When it is not, only first order is offered.
            if (selectedResult == _stateService.Result?.GetResult(SelectedLoadCaseOrCombination?.Base)?.SecondOrderResult)
            {
                SelectedResultTypeToggler.IsEnabled = true;
                SelectedResultType = ResultType.SecondOrderResult;
            }
            else
            {
                SelectedResultTypeToggler.IsEnabled = false;
                SelectedResultType = ResultType.FirstOrderResult;
            }
        }

        private void UpdateSelectedResultTypeToggler()
        {
            // Steel and timber hide the result-type row; concrete shows it.
            if (_stateService.Model.ColumnProperties is SteelColumnProperties || _stateService.Model.ColumnProperties is TimberColumnProperties)
            {
                DockPanelResultType.Visibility = Visibility.Collapsed;
            }
            else if (_stateService.Model.ColumnProperties is ConcreteColumnProperties)
            {
                DockPanelResultType.Visibility = Visibility.Visible;
            }
            else
            {
                // Any other type, including a null ColumnProperties, throws. This can also happen
                // from the constructor.
                throw new NotImplementedException("Column properties type not implemented.");
            }
        }

        private void OrderResult_Unchecked(object sender, RoutedEventArgs e)
        {
            // As with the combo box, this only re-raises SelectedResultType so bindings read it
            // again.
            OnPropertyChanged(nameof(SelectedResultType));
        }
    }
}

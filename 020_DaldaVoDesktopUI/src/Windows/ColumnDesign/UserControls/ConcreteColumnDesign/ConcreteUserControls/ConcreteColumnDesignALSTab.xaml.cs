/*
 * Shows the concrete column design equations for one limit state (ULS, SLS, fire, or ALS by
 * default) and lets the user choose which load combination they come from. SetModel refreshes the
 * combination dropdown from the model, and SetResult stores the result and redraws. Both lead to
 * SetEquations, which gathers either the governing equations or those of the chosen combination,
 * sorts them by equation number and passes them to the result view picked for the limit state.
 * Every limit-state switch here sends any value other than ULS, SLS or fire to the ALS members.
 * Load combinations are edited on a clone of the model in a dialog, and an accepted edit is passed
 * out through LoadCombinationsEvent rather than applied here.
 */
using DaldaVo.DesktopUI.Enums;
using DaldaVo.DesktopUI.Extensions;
using DaldaVo.DesktopUI.Windows.LoadCombinations;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Results;
using BelveZa.Concrete.Library.Models;
using BelveZa.Library.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using LoadCombination = BelveZa.Concrete.Library.Models.LoadCombination;

namespace DaldaVo.DesktopUI.Windows.ColumnDesign.UserControls.ConcreteColumnDesign.ConcreteUserControls
{
    /// <summary>
    /// Interaction logic for ConcreteColumnDesignALSTab.xaml
    /// </summary>
    public partial class ConcreteColumnDesignALSTab : UserControl
    {
        /// <summary>
        /// This form leaves _combinationType at its ALS default and changes no view visibility.
        /// </summary>
        public ConcreteColumnDesignALSTab()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised only after the load-combinations dialog is accepted; the sender is the dialog's
        /// edited model clone, not this tab's model, so the listener decides whether to adopt it.
        /// </summary>
        public event EventHandler<EventArgs>? LoadCombinationsEvent;

        /// <summary>
        /// Readonly, so the limit state is fixed for the tab's lifetime; every switch below reads
        /// it.
        /// </summary>
        private readonly LoadCombinationType _combinationType = LoadCombinationType.ALS;

        /// <summary>
        /// This tab on the ULS, SLS or fire load combinations, their results and 008's result tab
        /// of that limit state.
        /// </summary>
        internal ConcreteColumnDesignALSTab(LoadCombinationType combinationType) : this()
        {
            _combinationType = combinationType;
            (UIElement resultView, string name) = combinationType switch
            {
                LoadCombinationType.UltimateLimitState => ((UIElement)ULSResultView, "ULS"),
                LoadCombinationType.ServiceabilityLimitState => (SLSResultView, "SLS"),
                LoadCombinationType.Fire => (FireResultView, "fire"),
                _ => (CalsculationStack, "ALS"),
            };
            // Collapsing CalsculationStack before showing the chosen view matters for ALS: there
            // resultView is CalsculationStack itself, so the next line makes it visible again,
            // while for the other limit states it stays hidden.
            CalsculationStack.Visibility = Visibility.Collapsed;
            resultView.Visibility = Visibility.Visible;
            LoadCombinationsError.Text = $"The {name} load combinations are missing or incomplete.";
        }

        /// <summary>
        /// The model's load combinations of this tab's limit state, and whether they are wanting.
        /// </summary>
        private (IEnumerable<DaldaVo.Library.Models.LoadCombinations.LoadCombination> LoadCombinations, bool ShowWarning) GetModelLoadCombinations(DaldaVoModel model) => _combinationType switch
        {
            LoadCombinationType.UltimateLimitState => (model.ULSLoadCombinations, model.ShowULSLoadCombinationsWarning()),
            LoadCombinationType.ServiceabilityLimitState => (model.SLSLoadCombinations, model.ShowSLSLoadCombinationsWarning()),
            LoadCombinationType.Fire => (model.FireLoadCombinations, model.ShowFireLoadCombinationsWarning()),
            _ => (model.ALSLoadCombinations, model.ShowALSLoadCombinationsWarning()),
        };

        /// <summary>
        /// Governing equations across every combination of this limit state, each paired with the
        /// combination it came from; used when no specific combination is selected.
        /// </summary>
        private IEnumerable<(IConcreteCalculation, LoadCombination)> GetGoverningEquations(DaldaVoConcreteResult result) => _combinationType switch
        {
            LoadCombinationType.UltimateLimitState => result.GetULSDesignEquations(),
            LoadCombinationType.ServiceabilityLimitState => result.GetSLSDesignEquations(),
            LoadCombinationType.Fire => result.GetFireDesignEquations(),
            _ => result.GetALSDesignEquations(),
        };

        /// <summary>
        /// Null when the result has no combination of this name.
        /// </summary>
        private IEnumerable<IConcreteCalculation>? GetLoadCombinationEquations(DaldaVoConcreteResult result, string name) => _combinationType switch
        {
            LoadCombinationType.UltimateLimitState => result.ULSLoadCombinationResults.FirstOrDefault(item => item.LoadCombination.Name == name)?.GetDesignEquations(),
            LoadCombinationType.ServiceabilityLimitState => result.SLSLoadCombinationResults.FirstOrDefault(item => item.LoadCombination.Name == name)?.GetDesignEquations(),
            LoadCombinationType.Fire => result.FireLoadCombinationResults.FirstOrDefault(item => item.LoadCombination.Name == name)?.GetDesignEquations(),
            _ => result.ALSLoadCombinationResults.FirstOrDefault(item => item.LoadCombination.Name == name)?.GetDesignEquations(),
        };

        /// <summary>
        /// Only the SLS and fire views receive extra data, and those arguments become null when
        /// _result or _model is not set, or when the column properties are not concrete.
        /// </summary>
        private void ShowEquations(IEnumerable<(IConcreteCalculation, BelveZa.Library.Models.LoadCombination)> designEquations)
        {
            switch (_combinationType)
            {
                case LoadCombinationType.UltimateLimitState:
                    ULSResultView.SetModel(designEquations);
                    break;
                case LoadCombinationType.ServiceabilityLimitState:
                    SLSResultView.SetModel(designEquations, _result?.GetFinalCreepCoefficient(), _result?.GetShrinkageStrain());
                    break;
                case LoadCombinationType.Fire:
                    // The heat map is drawn on the column's own section.
                    FireResultView.SetModel(designEquations, _result?.GetReducedConcreteSectionHelpers(), (_model?.ColumnProperties as ConcreteColumnProperties)?.GetConcreteViewModel());
                    break;
                default:
                    CalsculationStack.SetModel(designEquations);
                    // UpdateLayout makes the stack measure and arrange its new content at once
                    // instead of on the next layout pass.
                    CalsculationStack.UpdateLayout();
                    break;
            }
        }

        #region Dropdown properties

        /// <summary>
        /// With combinations A and B the list is "Governing Load Combinations", A, B; with only A
        /// it is just A, so index 0 is then a real combination; with no model the list is empty.
        /// </summary>
        public List<string> LoadCombinationOptions
        {
            get
            {
                List<string> upwardLoadCombinations = new();

                if (_model != null)
                {
                    var loadcombinations = GetModelLoadCombinations(_model).LoadCombinations.ToList();
                    if (loadcombinations.Count() > 1)
                    {
                        upwardLoadCombinations.Add("Governing Load Combinations");
                    }

                    foreach (var loadcombination in loadcombinations)
                    {
                        upwardLoadCombinations.Add(loadcombination.Name);
                    }
                }

                return upwardLoadCombinations;
            }
        }

        /// <summary>
        /// Backing object for the dropdown; null stands for the governing view.
        /// </summary>
        private DaldaVo.Library.Models.LoadCombinations.LoadCombination? _SelectedLoadCombination;
        public string? SelectedLoadCombination
        {
            get => _SelectedLoadCombination?.Name;
            set
            {
                // Index 0 is treated as the governing entry, so any value picked there clears the
                // selection. With a single combination, index 0 is that combination, and the tab
                // shows the governing equations of the limit state.
                if (LoadCombinationBox.SelectedIndex != 0 && value != null)
                {
                    // First() throws if no combination of this tab has this name, so the name must
                    // come from the current model. When _model is null the selection is cleared
                    // instead.
                    _SelectedLoadCombination = _model == null ? null : GetModelLoadCombinations(_model).LoadCombinations.Where(item => item.Name == value).First();
                }
                else
                {
                    _SelectedLoadCombination = null;
                }

                // Every assignment, including the self-assignment in
                // RefreshLoadCombinationComboBox, redraws the equations.
                SetEquations();
            }
        }

        #endregion Dropdown properties

        #region Model - Result

        DaldaVoModel? _model;
        DaldaVoConcreteResult? _result;

        /// <summary>
        /// The dropdown can only list combinations once a model is set; the license message gets
        /// the model alone here and the result later through SetResult.
        /// </summary>
        internal void SetModel(DaldaVoModel model)
        {
            this._model = model;
            RefreshLoadCombinationComboBox();
            this.licenseErrorMessage.SetModel(model);
        }

        /// <summary>
        /// A null result makes SetEquations pass an empty equation list to the view, while the
        /// error banner still follows the model.
        /// </summary>
        internal void SetResult(DaldaVoConcreteResult? result)
        {
            this._result = result;
            SetEquations();

            if (_model != null) this.licenseErrorMessage.SetModel(_model, _result);
        }

        #endregion Model - Result

        #region Methods

        private void RefreshLoadCombinationComboBox()
        {
            // The item list is pulled from its binding before the selected item, so the selection
            // is matched against the new model's entries.
            LoadCombinationBox.GetBindingExpression(ItemsControl.ItemsSourceProperty).UpdateTarget();
            LoadCombinationBox.GetBindingExpression(Selector.SelectedItemProperty).UpdateTarget();

            if (LoadCombinationBox.SelectedIndex < 0 && LoadCombinationBox.Items.Count > 0)
            {
                LoadCombinationBox.SelectedIndex = 0;
            }
            else
            {
                // Reassigning the property to itself looks up the same name in the new model,
                // replacing the old combination object and redrawing; the setter's First() throws
                // if the new model no longer has that name.
                SelectedLoadCombination = SelectedLoadCombination;
            }
        }

        private void SetEquations()
        {
            IEnumerable<(IConcreteCalculation, LoadCombination)>? designEquations = GetLoadCombinationDesignEquations();
            // Sorted by EquationNo and materialized so the sequence is not evaluated again by the
            // view.
            designEquations = designEquations.OrderBy(d => d.Item1.EquationNo).ToList();

            // The banner is updated on every redraw, so it follows model changes even when the
            // result is unchanged.
            SetErrorLoadCombinationsVisibility();

            // The ! only silences the nullable warning; each combination is cast from the concrete
            // library's type to the base library type the views take.
            ShowEquations(designEquations.Select(d => (d.Item1, (BelveZa.Library.Models.LoadCombination)d.Item2!)));
        }
        private void SetErrorLoadCombinationsVisibility()
        {
            // The warning shows when no model is set or when the model reports this limit state's
            // combinations as wanting.
            if (this._model == null || GetModelLoadCombinations(_model).ShowWarning)
            {
                LoadCombinationsError.Visibility = Visibility.Visible;
            }
            else
            {
                LoadCombinationsError.Visibility = Visibility.Collapsed;
            }
        }

        private List<(IConcreteCalculation, LoadCombination)> GetLoadCombinationDesignEquations()
        {
            // An empty list rather than null, so SetEquations can sort it without a check.
            if (_result == null) return new List<(IConcreteCalculation, LoadCombination)>();

            // A null selection means the governing equations across all combinations of this tab.
            if (SelectedLoadCombination == null)
            {
                return GetGoverningEquations(_result).ToList();
            }

            // Throws when the result holds no combination with the selected name.
            var resultItem = GetLoadCombinationEquations(_result, SelectedLoadCombination)
                ?? throw new Exception($"Could not find the {_combinationType} concrete load combination result");

            var output = new List<(IConcreteCalculation, LoadCombination)>();
            foreach (var x in resultItem)
            {
                // Per-combination equations carry no combination of their own, so each is paired
                // with a new combination holding only the selected name.
                output.Add((x, new LoadCombination() { Name = SelectedLoadCombination }));
            }

            return output;
        }
        private void LoadCombinationsButton_Click(object sender, RoutedEventArgs e)
        {
            // The dialog edits a clone, so cancelling leaves _model untouched; _model must already
            // be set here, or the dereference throws.
            var modelClone = (DaldaVoModel)_model!.Clone();

            var dlg = new LoadCombinationsWindow(modelClone, _combinationType)
            {
                Owner = Window.GetWindow(this),
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };

            // ShowDialog returns true only when the dialog sets DialogResult to true; a false or
            // null result raises nothing.
            if (dlg.ShowDialog() == true)
            {
                LoadCombinationsEvent?.Invoke(dlg.Model, e);
            }
        }

        #endregion Methods
    }
}

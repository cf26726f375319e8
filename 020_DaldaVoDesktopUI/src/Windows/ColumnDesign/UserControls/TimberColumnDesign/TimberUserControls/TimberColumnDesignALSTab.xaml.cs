/*
 * Shows the design equations of a timber column for either the ALS or the fire load combinations,
 * a choice fixed in the constructor and kept in _fire. SetModel fills the combination box from the
 * matching model list, and SetResult stores the result. Both paths end in SetEquations, which gets
 * the equations for the selected combination, or the governing set when none is selected, sorts
 * them and hands them to whichever sub-control is visible. The load combinations button edits a
 * clone of the model in a dialog and raises LoadCombinationsEvent with the edited model only when
 * the dialog is accepted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DaldaVo.DesktopUI.Enums;
using DaldaVo.DesktopUI.Extensions;
using DaldaVo.DesktopUI.Windows.LoadCombinations;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.Results;
using BelveZa.Library.Models;
using BelveZa.Timber.Library.Models;
using ColumnLoadCombination = DaldaVo.Library.Models.LoadCombinations.LoadCombination;

namespace DaldaVo.DesktopUI.Windows.ColumnDesign.UserControls.TimberColumnDesign.TimberUserControls
{
    public partial class TimberColumnDesignALSTab : UserControl
    {
        /// <summary>
        /// The sender passed is the edited clone of the model, not this control.
        /// </summary>
        public event EventHandler<EventArgs> LoadCombinationsEvent;

        /// <summary>
        /// Set only by the typed constructor; the parameterless constructor leaves it false, so the
        /// tab then works on ALS combinations.
        /// </summary>
        private readonly bool _fire;

        /// <summary>
        /// This tab on the fire load combinations (LoadCombinationType.Fire), their results and
        /// 011's fire result tab with the reduced section.
        /// </summary>
        internal TimberColumnDesignALSTab(LoadCombinationType combinationType) : this()
        {
            _fire = combinationType == LoadCombinationType.Fire;
            TimberBeamDesignALSTabUC.Visibility = _fire ? Visibility.Collapsed : Visibility.Visible;
            TimberBeamDesignFireTabUC.Visibility = _fire ? Visibility.Visible : Visibility.Collapsed;
            // Only the fire case replaces the message; ALS keeps its existing text.
            if (_fire) LoadCombinationsError.Text = "Fire load combinations are missing or invalid.";
        }

        private LoadCombinationType CombinationType => _fire ? LoadCombinationType.Fire : LoadCombinationType.ALS;

        private IEnumerable<ColumnLoadCombination> GetModelLoadCombinations(DaldaVoModel model) => _fire ? model.FireLoadCombinations : model.ALSLoadCombinations;

        public List<string> LoadCombinationOptions
        {
            get
            {
                List<string> optionList = new List<string>();
                if (_model != null)
                {
                    List<ColumnLoadCombination> loadCombinations = GetModelLoadCombinations(_model).ToList();
                    // The governing entry is added only when there are at least two combinations.
                    // With a single combination, index 0 holds that combination, and the setter
                    // below still maps index 0 to no selection.
                    if (loadCombinations.Count() > 1)
                        optionList.Add("Governing Load Combinations");
                    foreach (ColumnLoadCombination item in loadCombinations)
                    {
                        optionList.Add(item.Name);
                    }
                }
                return optionList;
            }
        }
        public string SelectedLoadCombination
        {
            get => _SelectedLoadCombination?.Name; set
            {
                // First throws when no combination of this tab carries the chosen name, so the
                // option list must stay in step with the model.
                if (LoadCombinationBox.SelectedIndex != 0 && value != null)
                    _SelectedLoadCombination = _model == null ? null : GetModelLoadCombinations(_model).Where(item => item.Name == value).First();
                else
                {
                    // A null selection makes GetLoadCombinationDesignEquations return the
                    // governing equations.
                    _SelectedLoadCombination = null;
                }
                // Every assignment, including the self-assignment in
                // RefreshLoadCombinationComboBox, rebuilds the shown equations.
                SetEquations();
            }
        }

        ColumnLoadCombination? _SelectedLoadCombination;
        /// <summary>
        /// Null until SetModel is called; LoadCombinationsButton_Click relies on it being set.
        /// </summary>
        DaldaVoModel? _model;
        DaldaVoTimberResult? _result;

        public TimberColumnDesignALSTab()
        {
            InitializeComponent();
        }

        internal void SetModel(DaldaVoModel model)
        {
            _model = model;
            RefreshLoadCombinationComboBox();
            // No result exists yet at this point; SetResult passes it to the license message once
            // it arrives.
            licenseErrorMessage.SetModel(model, null);
        }

        internal void SetResult(DaldaVoTimberResult result)
        {
            _result = result;
            SetEquations();
            // Without a model, the license message keeps its previous state.
            if (_model != null)
                licenseErrorMessage.SetModel(_model, _result);

        }

        private void RefreshLoadCombinationComboBox()
        {
            // Pushes the rebuilt option list into the box before SelectedIndex is read below.
            LoadCombinationBox.GetBindingExpression(ItemsControl.ItemsSourceProperty).UpdateTarget();
            LoadCombinationBox.GetBindingExpression(Selector.SelectedItemProperty).UpdateTarget();
            if (LoadCombinationBox.SelectedIndex < 0 && LoadCombinationBox.Items.Count > 0)
            {
                LoadCombinationBox.SelectedIndex = 0;
            }
            else
            {
                // Reassigning the current name makes the setter look it up again in the new model
                // list and redraw the equations.
                var t = SelectedLoadCombination;
                SelectedLoadCombination = t;
            }
        }

        private void SetEquations()
        {
            var equations = GetLoadCombinationDesignEquations();
            // Ascending by equation number, so for example equations 3, 1, 2 are shown as 1, 2, 3.
            equations = equations.OrderBy(d => d.Item1.EquationNo).ToList();
            SetErrorLoadCombinationsVisibility();
            if (_fire)
                TimberBeamDesignFireTabUC.SetModel(equations, _result?.GetSectionFireProperties());
            else
                TimberBeamDesignALSTabUC.SetModel(equations);
        }

        private void SetErrorLoadCombinationsVisibility()
        {

            // The warning shows when there is no model or when the model reports a warning for
            // this tab's combination type.
            if (_model == null || (_fire ? _model.ShowFireLoadCombinationsWarning() : _model.ShowALSLoadCombinationsWarning()))
            {
                LoadCombinationsError.Visibility = Visibility.Visible;
            }
            else
            {
                LoadCombinationsError.Visibility = Visibility.Collapsed;
            }
        }


        /// <summary>
        /// There are three cases: no result gives an empty list; no selection gives the governing
        /// equations; otherwise each equation of the named combination is paired with a new
        /// combination carrying only that name.
        /// </summary>
        private List<(ITimberCalculation, LoadCombination)> GetLoadCombinationDesignEquations()
        {
            if (_result == null)
                return new List<(ITimberCalculation, LoadCombination)>();
            else if (SelectedLoadCombination == null)
                return (_fire ? _result.GetFireDesignEquations() : _result.GetALSDesignEquations()).ToList();
            else
            {
                // Throws when no result matches the selected name, or when the matched result
                // returns null equations.
                var loadCombinationResult = (_fire
                    ? _result.FireLoadCombinationResults.FirstOrDefault(item => item.LoadCombination.Name == SelectedLoadCombination)?.GetDesignEquations()
                    : _result.ALSLoadCombinationResults.FirstOrDefault(item => item.LoadCombination.Name == SelectedLoadCombination)?.GetDesignEquations())
                    ?? throw new Exception($"Could not find the {CombinationType} timber load combination result");
                var resultList = new List<(ITimberCalculation, LoadCombination)>();
                foreach (var equation in loadCombinationResult)
                {
                    resultList.Add((equation, new LoadCombination() { Name = SelectedLoadCombination }));
                }
                return resultList;
            }
        }

        private void LoadCombinationsButton_Click(object sender, RoutedEventArgs e)
        {
            // Clones the model so that the dialog's edits reach the live model only through the
            // event, and only after the dialog is accepted.
            DaldaVoModel clonedmodel = (DaldaVoModel)_model!.Clone();
            var loadCombinationsWindow = new LoadCombinationsWindow(clonedmodel, CombinationType)
            {
                Owner = Window.GetWindow(this),
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };

            if (loadCombinationsWindow.ShowDialog() == true)
            {
                LoadCombinationsEvent?.Invoke(loadCombinationsWindow.Model, e);
            }
        }
    }
}

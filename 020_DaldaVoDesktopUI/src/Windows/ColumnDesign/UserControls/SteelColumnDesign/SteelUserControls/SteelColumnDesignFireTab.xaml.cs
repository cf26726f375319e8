/*
 * Shows the steel design equations for the model's Fire load combinations, together with a panel
 * of fire properties taken from the result. The combo box, SetModel, SetResult and
 * SelectedLoadCombination work together as on the ALS tab, and all of them end in SetEquations.
 * SetEquations first clears the properties panel, fetches and sorts the equations, and updates the
 * warning. When fire results exist, it adds one FirePropertiesUC built from the matching
 * per-combination result, or from result-wide values when no match is found. Combination edits run
 * on a model clone and reach the owner through LoadCombinationsEvent.
 */
using DaldaVo.DesktopUI.Enums;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.LoadCombinations;
using DaldaVo.Library.Models.Results;
using DaldaVo.Library.Models.Results.LoadCombinationResults.Steel;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DaldaVo.DesktopUI.Windows.LoadCombinations;
using DaldaVo.DesktopUI.Extensions;

namespace DaldaVo.DesktopUI.Windows.ColumnDesign.UserControls.SteelColumnDesign.SteelUserControls
{
    /// <summary>
    /// Interaction logic for SteelColumnDesignFireTab.xaml
    /// </summary>
    public partial class SteelColumnDesignFireTab : UserControl
    {
        /// <summary>
        /// Raised only after the combinations dialog returns true; the sender is the dialog's
        /// edited model.
        /// </summary>
        public event EventHandler<EventArgs> LoadCombinationsEvent;

        /// <summary>
        /// Null stands for the governing entry or for no selection, and the getter then returns
        /// null as the name.
        /// </summary>
        LoadCombination selectedLoadCombination;
        DaldaVoModel _model;
        DaldaVoSteelResult _result;

        public SteelColumnDesignFireTab()
        {
            InitializeComponent();
        }

        public List<string> LoadCombinationOptions
        {
            get
            {
                // The list is built from FireLoadCombinations on each read. A Governing entry is
                // put first only when there are at least two combinations, and the list is empty
                // without a model.
                List<string> items = new List<string>();
                if (_model != null)
                {
                    var combinations = _model.FireLoadCombinations.ToList();
                    if (combinations.Count() > 1)
                    {
                        items.Add("Governing Load Combinations");
                    }

                    foreach (LoadCombination combination in combinations)
                    {
                        items.Add(combination.Name);
                    }
                }

                return items;
            }
        }

        public string SelectedLoadCombination
        {
            get
            {
                return selectedLoadCombination?.Name;
            }
            set
            {

                // Index 0 maps to null, which is the governing entry when there are several
                // combinations. With only one combination, its own entry at index 0 also maps to
                // null.
                if (LoadCombinationBox.SelectedIndex != 0 && value != null)
                {
                    selectedLoadCombination = _model?.FireLoadCombinations.Where(item => item.Name == value).First();
                }
                else
                {
                    selectedLoadCombination = null;
                }

                // Redraws both the equations and the fire properties panel for the new choice.
                SetEquations();
            }
        }

        internal void SetModel(DaldaVoModel model)
        {
            _model = model;
            RefreshLoadCombinationComboBox();
            licenseErrorMessage.SetModel(model);
        }

        internal void SetResult(DaldaVoSteelResult result)
        {
            _result = result;
            SetEquations();
            if (_model != null)
                licenseErrorMessage.SetModel(_model, result);
        }

        void RefreshLoadCombinationComboBox()
        {
            // Because the options are rebuilt only on read, both binding targets are refreshed so
            // the combo box shows the new model's list and selection.
            LoadCombinationBox.GetBindingExpression(ItemsControl.ItemsSourceProperty).UpdateTarget();
            LoadCombinationBox.GetBindingExpression(Selector.SelectedItemProperty).UpdateTarget();

            // Selects the first entry when nothing is selected. Otherwise the current name is
            // assigned to itself, which looks it up again in the new model and redraws.
            if (LoadCombinationBox.SelectedIndex < 0 && LoadCombinationBox.Items.Count > 0)
            {
                LoadCombinationBox.SelectedIndex = 0;
            }
            else
            {
                SelectedLoadCombination = SelectedLoadCombination;
            }
        }

        void SetEquations()
        {
            // Cleared first so that repeated calls leave at most one properties panel.
            PropertiesStack.Children.Clear();
            IEnumerable<(ISteelCalculation calc, BelveZa.Library.Models.LoadCombination lc)> list = GetLoadCombinationDesignEquations();
            list = list.OrderBy(d => d.calc.EquationNo).ToList();
            SetErrorLoadCombinationsVisibility();
            // The properties panel is added only when there is at least one fire combination
            // result; the null-conditional also skips it when there is no result.
            if (_result?.FireLoadCombinationResults.Count > 0)
            {
                var flcResult = GetFireSteelLoadCombinationResult();
                // Per-combination values are preferred. Each falls back to the result-wide value
                // when GetFireSteelLoadCombinationResult finds no match.
                var temperatureProperties = flcResult?.GetSectionFireProperties() ?? _result.GetSectionFireProperties();

                var criticalTemperature = flcResult?.GetCriticalSteelTemperature() ?? _result.GetCriticalSteelTemperature();
                // Deflection comes as a pair whose two items are passed to the panel as separate
                // arguments.
                var deflection = flcResult?.GetFireDeflection() ?? _result.GetFireDeflection();

                PropertiesStack.Children.Add(new BelveZa.Steel.DesktopUI.Library.Equations.Fire.FirePropertiesUC(
                    temperatureProperties,
                    criticalTemperature,
                    deflection.Item1,
                    deflection.Item2));
            }

            CalsculationStack.SetEquationList(list);
        }

        void SetErrorLoadCombinationsVisibility()
        {
            // Visible when there is no model or when the model asks for the fire combinations
            // warning. Hidden keeps the space in the layout.
            if (_model == null || _model.ShowFireLoadCombinationsWarning())
            {
                LoadCombinationsError.Visibility = Visibility.Visible;
            }
            else
            {
                LoadCombinationsError.Visibility = Visibility.Hidden;
            }
        }

        List<(ISteelCalculation calc, BelveZa.Library.Models.LoadCombination lc)> GetLoadCombinationDesignEquations()
        {
            if (_result == null)
                return new List<(ISteelCalculation calc, BelveZa.Library.Models.LoadCombination lc)>();

            // A null selection shows the result's governing fire equations as they are.
            if (SelectedLoadCombination == null)
                return _result
                    .GetFireDesignEquations()
                    .ToList();

            // The same lookup also feeds the properties panel in SetEquations.
            var loadCombination = GetFireSteelLoadCombinationResult();

            if (loadCombination == null)
                throw new Exception("Could not find FireSteelLoadCombinationResult");

            var list = new List<(ISteelCalculation calc, BelveZa.Library.Models.LoadCombination lc)>();

            foreach (ISteelCalculation calc in loadCombination.GetDesignEquations())
            {
                // Each entry is tagged with a new LoadCombination that holds only the selected
                // name, so both branches return the same tuple type.
                list.Add((calc, new BelveZa.Library.Models.LoadCombination
                {
                    Name = SelectedLoadCombination,
                }));
            }

            return list;
        }

        FireSteelLoadCombinationResult GetFireSteelLoadCombinationResult()
        {
            // Matches on the combination name and returns null when there is no result or no
            // match.
            return _result?.FireLoadCombinationResults.FirstOrDefault(item => item.LoadCombination.Name == SelectedLoadCombination);
        }

        void LoadCombinationsButton_Click(object sender, RoutedEventArgs e)
        {
            // The dialog edits a clone, so nothing changes in the current model unless the dialog
            // is confirmed and the owner handles the event.
            var modelClone = (DaldaVoModel)_model.Clone();
            var lcWindow = new LoadCombinationsWindow(modelClone, LoadCombinationType.Fire)
            {
                Owner = Window.GetWindow(this),
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            if (lcWindow.ShowDialog().GetValueOrDefault())
            {
                LoadCombinationsEvent?.Invoke(lcWindow.Model, e);
            }
        }
    }
}

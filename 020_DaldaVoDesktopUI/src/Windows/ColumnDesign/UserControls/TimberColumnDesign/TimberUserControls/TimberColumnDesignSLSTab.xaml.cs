/*
 * Displays the serviceability (SLS) design-check equations of a timber column result and lets the
 * user filter them by one load combination. SetModel stores the model and refreshes the
 * combination combo box. The SelectedLoadCombination setter resolves the chosen name against the
 * model and rebuilds the equation list. SetResult stores the result and rebuilds the same list,
 * which is sorted by equation number and handed to the child equations control. SetModel must run
 * before the combinations button is used, because the click handler dereferences the model without
 * a null check.
 */
using DaldaVo.DesktopUI.Extensions;
using DaldaVo.DesktopUI.Windows.LoadCombinations;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.Results;
using BelveZa.Library.Models;
using BelveZa.Timber.Library.Models;
using GarveZa;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;

namespace DaldaVo.DesktopUI.Windows.ColumnDesign.UserControls.TimberColumnDesign.TimberUserControls
{
    /// <summary>
    /// Interaction logic for TimberColumnDesignSLSTab.xaml
    /// </summary>
    public partial class TimberColumnDesignSLSTab : UserControl
    {
        /// <summary>
        /// Raised only when the load-combinations dialog is accepted, with the dialog's edited
        /// model as the sender.
        /// </summary>
        public event EventHandler<EventArgs> LoadCombinationsEvent;

        /// <summary>
        /// Null means no single combination is selected, so the governing equations from the whole
        /// result are shown.
        /// </summary>
        private DaldaVo.Library.Models.LoadCombinations.LoadCombination? _SelectedLoadCombination;
        private DaldaVoModel? _model;
        private DaldaVoTimberResult? _result;

        /// <summary>
        /// The list is rebuilt on every read from the model's SLS combinations. With two or more
        /// combinations a governing entry is placed first, so index 0 means "governing"; with
        /// exactly one, index 0 is that combination itself.
        /// </summary>
        public List<string> LoadCombinationOptions
        {
            get
            {
                List<string> options = new List<string>();
                if (_model != null)
                {
                    var loadCombinations = _model.SLSLoadCombinations.ToList();
                    if (loadCombinations.Count() > 1)
                    {
                        options.Add("Governing Load Combinations");
                    }
                    foreach (var item in loadCombinations)
                    {
                        options.Add(item.Name);
                    }
                }
                return options;
            }
        }
        public string? SelectedLoadCombination
        {
            get { return _SelectedLoadCombination?.Name; }
            set
            {
                // Index 0 always maps to null, so with a single combination its name also falls
                // through to the governing equations. First throws if no SLS combination has the
                // given name, and a null model leaves the field null.
                if (LoadCombinationBox.SelectedIndex != 0 && value != null)
                {
                    _SelectedLoadCombination = _model?.SLSLoadCombinations.Where(item => item.Name == value).First();
                }
                else
                {
                    _SelectedLoadCombination = null;
                }
                SetEquations();
            }
        }

        public TimberColumnDesignSLSTab()
        {
            InitializeComponent();
        }

        internal void SetModel(DaldaVoModel model)
        {
            _model = model;
            RefreshLoadCombinationComboBox();
            licenseErrorMessage.SetModel(model, null);
        }

        internal void SetResult(DaldaVoTimberResult result)
        {
            _result = result;
            SetEquations();
            if (_model != null)
                licenseErrorMessage.SetModel(_model, _result);
        }

        private void RefreshLoadCombinationComboBox()
        {
            // Re-reads LoadCombinationOptions into the combo box before the selected item is
            // refreshed, so the selection is matched against the new list.
            BindingOperations.GetBindingExpression(LoadCombinationBox, ItemsControl.ItemsSourceProperty).UpdateTarget();
            BindingOperations.GetBindingExpression(LoadCombinationBox, Selector.SelectedItemProperty).UpdateTarget();

            // An empty selection on a non-empty list defaults to the first entry. Otherwise the
            // current name is reassigned so that the setter runs again and recomputes the
            // equations and the warning.
            if (LoadCombinationBox.SelectedIndex < 0 && LoadCombinationBox.Items.Count > 0)
            {
                LoadCombinationBox.SelectedIndex = 0;
            }
            else
            {
                // Update the error message
                SelectedLoadCombination = SelectedLoadCombination;
            }
        }

        private void SetEquations()
        {
            var items = GetLoadCombinationDesignEquations();
            // Orders by EquationNo, so equations numbered 3, 1, 2 are shown as 1, 2, 3.
            items = items.OrderBy(d => d.equation.EquationNo).ToList();

            SetErrorLoadCombinationsVisibility();

            TimberBeamDesignSLSTabUC.SetModel(items);
        }

        private void SetErrorLoadCombinationsVisibility()
        {
            // The warning also shows while no model is set yet.
            if (_model == null || _model.ShowSLSLoadCombinationsWarning())
            {
                LoadCombinationsError.Visibility= Visibility.Visible;
            }
            else
            {
                LoadCombinationsError.Visibility = Visibility.Collapsed;
            }
        }

        private List<(ITimberCalculation equation, LoadCombination loadCombination)> GetLoadCombinationDesignEquations()
        {
            // Before any result arrives, an empty list clears the equations view.
            if (_result == null)
                return new List<(ITimberCalculation equation, LoadCombination loadCombination)>();

            if (SelectedLoadCombination == null)
                return _result.GetSLSDesignEquations().ToList();

            // The result is looked up by name, so a combination in the model with no matching
            // result entry throws.
            var loadCombinationResult = _result.SLSLoadCombinationResults.FirstOrDefault(item => item.LoadCombination.Name == SelectedLoadCombination);
            if (loadCombinationResult == null)
                throw new Exception("Could not find SLSTimberLoadCombinationResult");

            var tupleList = new List<(ITimberCalculation equation, LoadCombination loadCombination)>();
            foreach (var eq in loadCombinationResult.GetDesignEquations())
            {
                // Each equation is paired with a new LoadCombination that carries only the
                // selected name.
                tupleList.Add((eq, new LoadCombination { Name = SelectedLoadCombination }));
            }

            return tupleList;
        }

        private void LoadCombinationsButton_Click(object sender, RoutedEventArgs e)
        {
            // The dialog receives the object returned by Clone, and _model itself is not assigned
            // here. The owner applies the accepted model through the event.
            var model = (DaldaVoModel)_model!.Clone();
            var window = new LoadCombinationsWindow(model, Enums.LoadCombinationType.ServiceabilityLimitState);
            window.Owner = Window.GetWindow(this);
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var result = window.ShowDialog();

            if (result == true)
            {
                // Changes were accepted
                LoadCombinationsEvent?.Invoke(window.Model, e);
            }
        }
    }
}

/*
 * Does the same job as the SLS tab, but for ultimate limit state (ULS) combinations and equations.
 * The model's ULS combinations feed the combo box, and a selected name narrows the shown equations
 * to that combination's result. An empty selection shows the result's overall ULS equations.
 * Setting either the model, the result or the selection reruns SetEquations, which sorts by
 * equation number and pushes the list to the child ULS control.
 */
using DaldaVo.DesktopUI.Extensions;
using DaldaVo.DesktopUI.Windows.LoadCombinations;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.Results;
using BelveZa.Library.Models;
using BelveZa.Timber.Library.Models;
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
    /// Interaction logic for TimberColumnDesignULSTab.xaml
    /// </summary>
    public partial class TimberColumnDesignULSTab : UserControl
    {
        /// <summary>
        /// Fires after the dialog returns true, and passes the dialog's Model as the sender.
        /// </summary>
        public event EventHandler<EventArgs> LoadCombinationsEvent;

        private DaldaVo.Library.Models.LoadCombinations.LoadCombination? _SelectedLoadCombination;
        private DaldaVoModel? _model;
        private DaldaVoTimberResult? _result;

        /// <summary>
        /// A "Governing Load Combinations" entry is inserted at index 0 only when more than one ULS
        /// combination exists.
        /// </summary>
        public List<string> LoadCombinationOptions
        {
            get
            {
                List<string> options = new List<string>();
                if (_model != null)
                {
                    var loadCombinations = _model.ULSLoadCombinations.ToList();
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
                // When the selection is at index 0 or the value is null, the field is cleared and
                // the governing equations are shown. Any other name must exist among the model's
                // ULS combinations, or First throws.
                if (LoadCombinationBox.SelectedIndex != 0 && value != null)
                {
                    _SelectedLoadCombination = _model?.ULSLoadCombinations.Where(item => item.Name == value).First();
                }
                else
                {
                    _SelectedLoadCombination = null;
                }
                SetEquations();
            }
        }

        public TimberColumnDesignULSTab()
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
            // Both bindings are re-read so that the options and the selected item reflect the
            // newly set model.
            BindingOperations.GetBindingExpression(LoadCombinationBox, ItemsControl.ItemsSourceProperty).UpdateTarget();
            BindingOperations.GetBindingExpression(LoadCombinationBox, Selector.SelectedItemProperty).UpdateTarget();

            // When there is a selection or the list is empty, the current value is reassigned so
            // the setter recomputes the equations.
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
            // Sorting happens here for both the governing path and the single-combination path.
            items = items.OrderBy(d => d.equation.EquationNo).ToList();

            SetErrorLoadCombinationsVisibility();

            TimberBeamDesignULSTabUC.SetModel(items);
        }

        private void SetErrorLoadCombinationsVisibility()
        {
            // The warning stays visible until a model exists and reports no ULS warning.
            if (_model == null || _model.ShowULSLoadCombinationsWarning())
            {
                LoadCombinationsError.Visibility = Visibility.Visible;
            }
            else
            {
                LoadCombinationsError.Visibility = Visibility.Collapsed;
            }
        }

        private List<(ITimberCalculation equation, LoadCombination loadCombination)> GetLoadCombinationDesignEquations()
        {
            if (_result == null)
                return new List<(ITimberCalculation equation, LoadCombination loadCombination)>();

            // With no combination selected, the result's own governing ULS equations are used
            // unchanged apart from the later sort.
            if (SelectedLoadCombination == null)
                return _result.GetULSDesignEquations().ToList();

            // A selected name with no matching ULS result entry throws instead of returning an
            // empty list.
            var loadCombinationResult = _result.ULSLoadCombinationResults.FirstOrDefault(item => item.LoadCombination.Name == SelectedLoadCombination);
            if (loadCombinationResult == null)
                throw new Exception("Could not find ULSTimberLoadCombinationResult");

            var tupleList = new List<(ITimberCalculation equation, LoadCombination loadCombination)>();
            foreach (var eq in loadCombinationResult.GetDesignEquations())
            {
                // The paired LoadCombination is built fresh and holds only the name.
                tupleList.Add((eq, new LoadCombination { Name = SelectedLoadCombination }));
            }

            return tupleList;
        }

        private void LoadCombinationsButton_Click(object sender, RoutedEventArgs e)
        {
            // The null-forgiving operator assumes SetModel has already been called.
            var model = (DaldaVoModel)_model!.Clone();
            var window = new LoadCombinationsWindow(model, Enums.LoadCombinationType.UltimateLimitState);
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
